/*
 * Carries one link between a permission set and a permission as four public properties, each a
 * plain get/set over a private field with no validation, so callers read and write the values
 * freely and nothing is checked or computed here.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 权限集与权限的关系(权限集包含那些权限)实体类
    /// </summary>
    public class disk_AS_Authority_Model
    {
        #region 实体类属性
        /// <summary>
        /// Defaults to Guid.Empty until assigned, because the class generates no key itself.
        /// </summary>
        private Guid _asa_id;
        /// <summary>
        /// 权限集与权限关系的唯一键 
        /// </summary>
        public Guid asa_id
        {
            get { return _asa_id; }
            set { _asa_id = value; }
        }
 
        private Guid _asa_asid;
        /// <summary>
        /// 权限集唯一键 
        /// </summary>
        public Guid asa_asid
        {
            get { return _asa_asid; }
            set { _asa_asid = value; }
        }

        private Guid _asa_faid;
        /// <summary>
        /// 权限唯一键编号 
        /// </summary>
        public Guid asa_faid
        {
            get { return _asa_faid; }
            set { _asa_faid = value; }
        }

        private DateTime _asa_cdate;
        /// <summary>
        /// 录入时间 
        /// </summary>
        public DateTime asa_cdate
        {
            get { return _asa_cdate; }
            set { _asa_cdate = value; }
        }
        #endregion 实体类属性
    }
}
