/*
 * Records one rating of a file by a user: a Guid key, an integer index, the score, the file and
 * user keys, and the rating time, each as an unchecked get/set property.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 资源评分实体类
    /// </summary>
    public class disk_ResourceScore_Model
    {
        #region 实体类属性

        private Guid _rs_id;
        /// <summary>
        /// 评分编号 
        /// </summary>
        public Guid rs_id
        {
            get { return _rs_id; }
            set { _rs_id = value; }
        }

        private int _rs_index;
        /// <summary>
        /// 评分索引 
        /// </summary>
        public int rs_index
        {
            get { return _rs_index; }
            set { _rs_index = value; }
        }

        /// <summary>
        /// An int with no range check, so any value, including a negative one, is stored as given.
        /// </summary>
        private int _rs_score;
        /// <summary>
        /// 评分 
        /// </summary>
        public int rs_score
        {
            get { return _rs_score; }
            set { _rs_score = value; }
        }

        /// <summary>
        /// A Guid file key that is Guid.Empty until set; this key and rs_urid are plain values, not
        /// loaded objects.
        /// </summary>
        private Guid _rs_rfid;
        /// <summary>
        /// 文件编号  
        /// </summary>
        public Guid rs_rfid
        {
            get { return _rs_rfid; }
            set { _rs_rfid = value; }
        }

        private Guid _rs_urid;
        /// <summary>
        /// 用户编号 
        /// </summary>
        public Guid rs_urid
        {
            get { return _rs_urid; }
            set { _rs_urid = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue, because the class does not record the time itself.
        /// </summary>
        private DateTime _rs_date;
        /// <summary>
        /// 评分时间 
        /// </summary>
        public DateTime rs_date
        {
            get { return _rs_date; }
            set { _rs_date = value; }
        }

        #endregion 实体类属性
    }
}
