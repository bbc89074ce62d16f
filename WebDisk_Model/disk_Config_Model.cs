/*
 * Holds one system parameter as a numeric id plus a string value and a note, with no parsing, so
 * any typed use of c_value is up to the caller.
 */
namespace WebDisk_Model
{
    /// <summary>
    /// 系统参数实体类
    /// </summary>
    public class disk_Config_Model
    {
        #region 实体类属性

        /// <summary>
        /// Explicitly starts at 0, which is the same as the int default.
        /// </summary>
        private int _c_id=0;
        /// <summary>
        /// 参数编号 
        /// </summary>
        public int c_id
        {
            get { return _c_id; }
            set { _c_id = value; }
        }

        private string _c_value;
        /// <summary>
        /// 参数值 
        /// </summary>
        public string c_value
        {
            get { return _c_value; }
            set { _c_value = value; }
        }

        private string _c_note;
        /// <summary>
        /// 参数含义 
        /// </summary>
        public string c_note
        {
            get { return _c_note; }
            set { _c_note = value; }
        }
        #endregion 实体类属性
    }
}
