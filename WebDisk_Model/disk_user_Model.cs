/*
 * Describes one person on the virtual disk: a Guid key, an integer index, a display name, login
 * name, password, login and admin flags, creation time, password hint and answer, a note and a
 * phone number. Each property simply returns or stores its private field, so any hashing,
 * uniqueness or format rule for these values lies outside this class.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 虚拟网盘的人员实体类
    /// </summary>
    public class disk_user_Model
    {
        #region 实体类属性

        private Guid _ur_id;
        /// <summary>
        /// 人员的唯一键索引 
        /// </summary>
        public Guid ur_id
        {
            get { return _ur_id; }
            set { _ur_id = value; }
        }

        /// <summary>
        /// An Int32 separate from the Guid ur_id; nothing here assigns it.
        /// </summary>
        private Int32 _ur_index;
        /// <summary>
        /// 人员索引编号 ASC 
        /// </summary>
        public Int32 ur_index
        {
            get { return _ur_index; }
            set { _ur_index = value; }
        }

        private string _ur_name;
        /// <summary>
        /// 姓名 
        /// </summary>
        public string ur_name
        {
            get { return _ur_name; }
            set { _ur_name = value; }
        }

        private string _ur_user;
        /// <summary>
        /// 登陆名 
        /// </summary>
        public string ur_user
        {
            get { return _ur_user; }
            set { _ur_user = value; }
        }

        /// <summary>
        /// Stored exactly as assigned; this class neither transforms the value nor compares it.
        /// </summary>
        private string _ur_pass;
        /// <summary>
        /// 登陆密码 
        /// </summary>
        public string ur_pass
        {
            get { return _ur_pass; }
            set { _ur_pass = value; }
        }

        /// <summary>
        /// This flag and ur_isAdmin both default to false, so a user built without setting them can
        /// neither log in nor act as an administrator.
        /// </summary>
        private bool _ur_islogin;
        /// <summary>
        /// 是否能登陆 
        /// </summary>
        public bool ur_isLogin
        {
            get { return _ur_islogin; }
            set { _ur_islogin = value; }
        }

        private bool _ur_isadmin;
        /// <summary>
        /// 是否是管理员 
        /// </summary>
        public bool ur_isAdmin
        {
            get { return _ur_isadmin; }
            set { _ur_isadmin = value; }
        }

        private DateTime _ur_cdate;
        /// <summary>
        /// 创建时间 
        /// </summary>
        public DateTime ur_cdate
        {
            get { return _ur_cdate; }
            set { _ur_cdate = value; }
        }

        private string _ur_tip;
        /// <summary>
        /// 密码提示 
        /// </summary>
        public string ur_tip
        {
            get { return _ur_tip; }
            set { _ur_tip = value; }
        }
 
        /// <summary>
        /// Kept as a plain string beside ur_tip, with no comparison logic in this class.
        /// </summary>
        private string _ur_answer;
        /// <summary>
        /// 密码提示回答 
        /// </summary>
        public string ur_Answer
        {
            get { return _ur_answer; }
            set { _ur_answer = value; }
        } 

        private string _ur_note;
        /// <summary>
        /// 备注... 
        /// </summary>
        public string ur_note
        {
            get { return _ur_note; }
            set { _ur_note = value; }
        }

        /// <summary>
        /// A free-form string; no digit check or length check is applied when it is set.
        /// </summary>
        private string _ur_phone;
        /// <summary>
        /// 手机号码（注册时填写，找回密码时按它查找账号）
        /// </summary>
        public string ur_phone
        {
            get { return _ur_phone; }
            set { _ur_phone = value; }
        }

        #endregion 实体类属性
    }
}
