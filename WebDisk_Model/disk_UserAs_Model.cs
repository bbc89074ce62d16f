/*
 * Carries one link between a user and a permission set: its own Guid key, the user key, the set
 * key and the entry time, held as plain get/set properties.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 用户与权限集的关系(一个用户有那些权限集)实体类
    /// </summary>
    public class disk_UserAs_Model
    {
        #region 实体类属性
        private Guid _uas_id;
        /// <summary>
        /// 用户-权限集 关系表的唯一键 
        /// </summary>
        public Guid uas_id
        {
            get { return _uas_id; }
            set { _uas_id = value; }
        }

        /// <summary>
        /// Both foreign keys are bare Guids that hold Guid.Empty until assigned; no lookup or
        /// existence check happens here.
        /// </summary>
        private Guid _uas_uid;
        /// <summary>
        /// 用户唯一键编号 
        /// </summary>
        public Guid uas_uid
        {
            get { return _uas_uid; }
            set { _uas_uid = value; }
        }

        private Guid _uas_asid;
        /// <summary>
        /// 权限集唯一键 
        /// </summary>
        public Guid uas_asid
        {
            get { return _uas_asid; }
            set { _uas_asid = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue when not set.
        /// </summary>
        private DateTime _uas_cdate;
        /// <summary>
        /// 录入时间 
        /// </summary>
        public DateTime uas_cdate
        {
            get { return _uas_cdate; }
            set { _uas_cdate = value; }
        }
        #endregion 实体类属性
    }
}
