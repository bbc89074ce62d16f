/*
 * Generates a four-character captcha image on each request and stores its text in
 * Session["CheckCode"], where the login page compares it. The characters are drawn with random
 * fonts over two noise lines onto an 80x25 PNG. The image is sent with caching turned off. The
 * session value is set only after the image has been written.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Imaging;


public partial class ZENRIVEX_login_N93_validCode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        string checkCode = String.Empty;
        Color[] clrAry = { Color.FromArgb(67, 117, 33)};
        string[] fonts = { "Times New Roman", "MS Mincho", "Book Antiqua", "Gungsuh", "PMingLiU", "Impact" };
        char[] character = { '2','3','4', '5','6', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P','R', 'S', 'T', 'W', 'X', 'Y' };
        Random rnd = new Random();

        // Four picks from the 27-character alphabet give 27^4 = 531,441 possible codes, and
        // characters may repeat.
        for (int i = 0; i < 4; i++)
        {
            checkCode += character[rnd.Next(character.Length)];
        }

        Bitmap _bmp = new Bitmap(80, 25);
        Graphics _graphics = Graphics.FromImage(_bmp);
        _graphics.Clear(Color.FromArgb(226, 226, 226));

        for (int i = 0; i < 2; i++)
        {
            // Endpoints range up to 99 by 39, past the 80x25 bitmap, so parts of these lines fall
            // outside the image and are clipped.
            int _x1 = rnd.Next(100);
            int _y1 = rnd.Next(40);
            int _x2 = rnd.Next(100);
            int _y2 = rnd.Next(40);
            Color clr = clrAry[rnd.Next(clrAry.Length)];
            using (Pen pen = new Pen(clr)) _graphics.DrawLine(pen, _x1, _y1, _x2, _y2);
        }

        for (int int_index = 0; int_index < checkCode.Length; int_index++)
        {
            string fontName = fonts[rnd.Next(fonts.Length)];
            Font newfont = new Font(fontName, 11);

            Color clr = clrAry[rnd.Next(clrAry.Length)];
            // Glyphs sit 15 pixels apart from x=8, so the four characters start at x = 8, 23, 38
            // and 53, all at y=3.
            using (newfont) using (SolidBrush brush = new SolidBrush(clr)) _graphics.DrawString(checkCode[int_index].ToString(), newfont, brush, int_index * 15 + 8, 3);
        }
        Response.Buffer = true;
        // These headers make the browser fetch a new image on refresh instead of showing a cached
        // one whose code no longer matches the session.
        Response.ExpiresAbsolute = System.DateTime.Now.AddMilliseconds(0);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        Response.AppendHeader("Pragma", "No-Cache");
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        try
        {
            _bmp.Save(ms, ImageFormat.Png);
            Response.ClearContent();
            Response.ContentType = "image/Png";
            Response.BinaryWrite(ms.ToArray());
        }
        finally
        {
            _bmp.Dispose();
            _graphics.Dispose();
        }
        Session["CheckCode"] = checkCode;
    }
}
