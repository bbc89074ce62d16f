/*
 * Holds a permission set's key, name, note and entry time as plain properties, with no validation
 * and no computed state.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 权限集实体类
    /// </summary>
    public class disk_AuthoritySet_Model
    {
        #region 实体类属性
        private Guid _as_id;
        /// <summary>
        /// 权限集的唯一键 
        /// </summary>
        public Guid as_id
        {
            get { return _as_id; }
            set { _as_id = value; }
        }

        /// <summary>
        /// This string and as_note start as null, not empty, until they are set.
        /// </summary>
        private string _as_name;
        /// <summary>
        /// 权限集名称 
        /// </summary>
        public string as_name
        {
            get { return _as_name; }
            set { _as_name = value; }
        }

        private string _as_note;
        /// <summary>
        /// 权限集说明... 
        /// </summary>
        public string as_note
        {
            get { return _as_note; }
            set { _as_note = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue if never assigned, because the class does not stamp the
        /// time itself.
        /// </summary>
        private DateTime _as_cdate;
        /// <summary>
        /// 录入时间 
        /// </summary>
        public DateTime as_cdate
        {
            get { return _as_cdate; }
            set { _as_cdate = value; }
        }
        #endregion 实体类属性
    }
}
