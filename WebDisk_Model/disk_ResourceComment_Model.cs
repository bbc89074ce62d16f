/*
 * Stores one comment on a resource: its Guid key, an integer index, the comment text, the keys of
 * the file and user it refers to, and its creation time, all as plain properties.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 资源评论实体类
    /// </summary>
    public class disk_ResourceComment_Model
    {
        #region 实体类属性

        private Guid _rc_id;
        /// <summary>
        /// 评论编号 
        /// </summary>
        public Guid rc_id
        {
            get { return _rc_id; }
            set { _rc_id = value; }
        }

        /// <summary>
        /// A second identifier alongside the Guid rc_id; nothing here assigns it or checks it.
        /// </summary>
        private int _rc_index;
        /// <summary>
        /// 评论索引 
        /// </summary>
        public int rc_index
        {
            get { return _rc_index; }
            set { _rc_index = value; }
        }

        /// <summary>
        /// Null until set, and no length limit is applied here.
        /// </summary>
        private string _rc_comment;
        /// <summary>
        /// 评论 
        /// </summary>
        public string rc_comment
        {
            get { return _rc_comment; }
            set { _rc_comment = value; }
        }

        /// <summary>
        /// This key and rc_urid are bare Guid references that hold Guid.Empty until set; no object
        /// is loaded from them.
        /// </summary>
        private Guid _rc_dfid;
        /// <summary>
        /// 文件编号 
        /// </summary>
        public Guid rc_dfid
        {
            get { return _rc_dfid; }
            set { _rc_dfid = value; }
        }

        private Guid _rc_urid;
        /// <summary>
        /// 用户编号 
        /// </summary>
        public Guid rc_urid
        {
            get { return _rc_urid; }
            set { _rc_urid = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue.
        /// </summary>
        private DateTime _rc_cdate;
        /// <summary>
        /// 创建时间 
        /// </summary>
        public DateTime rc_cdate
        {
            get { return _rc_cdate; }
            set { _rc_cdate = value; }
        }
        #endregion 实体类属性
    }

    
}
