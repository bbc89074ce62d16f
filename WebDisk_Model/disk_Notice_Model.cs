/*
 * Carries one notice: its key, title, body text, an integer number, pinned and active flags, and
 * creation time, each kept in a private field behind an unchecked get/set property.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 通知的实体类
    /// </summary>
    public class disk_Notice_Model
    {
        #region 实体类属性

        private Guid _n_id;
        /// <summary>
        /// 通知的唯一键索引 
        /// </summary>
        public Guid n_id
        {
            get { return _n_id; }
            set { _n_id = value; }
        }

        /// <summary>
        /// The title and message are unbounded strings that default to null.
        /// </summary>
        private string _n_title;
        /// <summary>
        /// 通知标题 
        /// </summary>
        public string n_title
        {
            get { return _n_title; }
            set { _n_title = value; }
        }

        private string _n_message;
        /// <summary>
        /// 内容 
        /// </summary>
        public string n_message
        {
            get { return _n_message; }
            set { _n_message = value; }
        }

        /// <summary>
        /// An Int32 distinct from the Guid key n_id; the class assigns neither value.
        /// </summary>
        private Int32 _n_index;
        /// <summary>
        /// 编号 
        /// </summary>
        public Int32 n_index
        {
            get { return _n_index; }
            set { _n_index = value; }
        }

        /// <summary>
        /// This flag and n_open both default to false, so a newly built notice is neither pinned
        /// nor active until they are set.
        /// </summary>
        private bool _n_top;
        /// <summary>
        /// 是否置顶 
        /// </summary>
        public bool n_top
        {
            get { return _n_top; }
            set { _n_top = value; }
        }

        private bool _n_open;
        /// <summary>
        /// 是否有效 
        /// </summary>
        public bool n_open
        {
            get { return _n_open; }
            set { _n_open = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue if left unset.
        /// </summary>
        private DateTime _n_cdate;
        /// <summary>
        /// 创建时间 
        /// </summary>
        public DateTime n_cdate
        {
            get { return _n_cdate; }
            set { _n_cdate = value; }
        }

        #endregion 实体类属性
    }
}
