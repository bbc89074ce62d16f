/*
 * Serves the PNG image code for the admin login. Page_Load picks four characters with a
 * cryptographic generator and draws them over noise lines on an 80 by 25 bitmap. It sends the
 * image with no-cache headers, then stores the code in Session["CheckCode"], where AdminLogin
 * reads it once and clears it.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Web.SessionState;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public partial class disk_Admin_ValidCode : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string checkCode = String.Empty;

        //颜色列表，用于验证码、噪线、噪点 
        Color[] color = { Color.FromArgb(124, 181, 236), Color.FromArgb(67, 67, 72) };
        //字体列表，用于验证码 
        string[] font = { "Times New Roman", "MS Mincho", "Book Antiqua", "Gungsuh", "PMingLiU", "Impact" };
        //验证码的字符集，去掉了一些容易混淆的字符 
        char[] character = { '2', '3', '4', '5', '6', '8', '9',
                             'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'R', 'S', 'T', 'W', 'X', 'Y'
                           };

        // rnd only varies the drawing (line ends, fonts, colours); the characters come from rng.
        Random rnd = new Random();
        //生成验证码字符串 
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            byte[] buffer = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                rng.GetBytes(buffer);
                // Four random bytes become an unsigned int taken modulo the 27 characters; for
                // example 100 % 27 = 19 picks 'N'.
                checkCode += character[BitConverter.ToUInt32(buffer, 0) % (uint)character.Length];
            }
        }

        //创建画布
        Bitmap image = new Bitmap(80, 25);
        Graphics g = Graphics.FromImage(image);
        //背景色
        g.Clear(Color.FromArgb(226, 226, 226));
        //画噪线 
        for (int i = 0; i < 5; i++)
        {
            //起始点坐标
            int x = rnd.Next(100);
            // Line ends range over 0–99 by 0–39, wider than the 80 by 25 bitmap, so parts of lines
            // fall outside and are clipped.
            int y = rnd.Next(40);
            //结束点坐标
            int x2 = rnd.Next(100);
            int y2 = rnd.Next(40);
            //颜色
            Color clr = color[rnd.Next(color.Length)];

            //设置单色
            using (Pen pen = new Pen(clr)) g.DrawLine(pen, x, y, x2, y2);
        }

        //验证码绘制
        for (int i = 0; i < checkCode.Length; i++)
        {
            //随机字体
            string fnt = font[rnd.Next(font.Length)];
            Font ft = new Font(fnt, 14);
            //随机颜色
            Color clr = color[rnd.Next(color.Length)];

            //横坐标位置
            using (ft) using (SolidBrush brush = new SolidBrush(clr)) g.DrawString(checkCode[i].ToString(), ft, brush, i * 15 + 8, 3);
        }

        //输出内容
        Response.Buffer = true;
        Response.ExpiresAbsolute = System.DateTime.Now.AddMilliseconds(0);
        Response.Expires = 0;
        // Caching is switched off so every load fetches a fresh image and resets the session code.
        Response.CacheControl = "no-cache";
        Response.AppendHeader("Pragma", "No-Cache");
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        try
        {
            image.Save(stream, ImageFormat.Png);
            // ClearContent drops anything already buffered, so the body holds only the PNG bytes.
            Response.ClearContent();
            Response.ContentType = "image/Png";
            Response.BinaryWrite(stream.ToArray());
        }
        finally
        {
            image.Dispose();
            g.Dispose();
        }
        //用Session保存验证码以验证
        Session["CheckCode"] = checkCode;
    }
}
