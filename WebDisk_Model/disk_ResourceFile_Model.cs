/*
 * Describes one uploaded file of the virtual disk: keys for the file itself, its directory, its
 * uploader and its term, plus an integer number, name, size, extension, storage path, upload time,
 * an MD5 string, a note and a recommended flag. Every property is a direct get/set over a private
 * field, so the size, extension and hash are whatever the caller stores and are not derived from
 * the file.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 虚拟网盘的文件资源实体类
    /// </summary>
    public class disk_ResourceFile_Model
    {
        #region 实体类属性

        private Guid _df_id;
        /// <summary>
        /// 文件的唯一键索引 
        /// </summary>
        public Guid df_id
        {
            get { return _df_id; }
            set { _df_id = value; }
        }

        private Guid _df_dcid;
        /// <summary>
        /// 文件所属目录 
        /// </summary>
        public Guid df_dcid
        {
            get { return _df_dcid; }
            set { _df_dcid = value; }
        }

        private Guid _df_urid;
        /// <summary>
        /// 文件提交者的编号 
        /// </summary>
        public Guid df_urid
        {
            get { return _df_urid; }
            set { _df_urid = value; }
        }

        /// <summary>
        /// Holds the term's Guid key, not the term's name; it is Guid.Empty when unassigned.
        /// </summary>
        private Guid _df_term;
        /// <summary>
        /// 学年度-学期 
        /// </summary>
        public Guid df_term
        {
            get { return _df_term; }
            set { _df_term = value; }
        }

        private Int32 _df_index;
        /// <summary>
        /// 文件编号 
        /// </summary>
        public Int32 df_index
        {
            get { return _df_index; }
            set { _df_index = value; }
        }

        private string _df_name;
        /// <summary>
        /// 文件名称 
        /// </summary>
        public string df_name
        {
            get { return _df_name; }
            set { _df_name = value; }
        }

        /// <summary>
        /// Typed as long, so sizes beyond the roughly 2 GB range of an int still fit; this class
        /// does not fix the unit.
        /// </summary>
        private long _df_size;
        /// <summary>
        /// 文件大小 
        /// </summary>
        public long df_size
        {
            get { return _df_size; }
            set { _df_size = value; }
        }

        /// <summary>
        /// Stored separately from df_name, so the two can disagree unless the caller keeps them in
        /// step.
        /// </summary>
        private string _df_ext;
        /// <summary>
        /// 文件扩展名 
        /// </summary>
        public string df_ext
        {
            get { return _df_ext; }
            set { _df_ext = value; }
        }

        private string _df_path;
        /// <summary>
        /// 文件存放路径 
        /// </summary>
        public string df_path
        {
            get { return _df_path; }
            set { _df_path = value; }
        }

        private DateTime _df_cdate;
        /// <summary>
        /// 文件上传时间 
        /// </summary>
        public DateTime df_cdate
        {
            get { return _df_cdate; }
            set { _df_cdate = value; }
        }

        /// <summary>
        /// Stored as a string, so whatever format the caller sets is kept unchanged; a hex MD5
        /// digest is normally 32 characters long.
        /// </summary>
        private string _df_code;
        /// <summary>
        /// 文件的MD5值 
        /// </summary>
        public string df_code
        {
            get { return _df_code; }
            set { _df_code = value; }
        }

        private string _df_note;
        /// <summary>
        /// 备注 
        /// </summary>
        public string df_note
        {
            get { return _df_note; }
            set { _df_note = value; }
        }

        /// <summary>
        /// Defaults to false, so a file is not recommended unless this is set.
        /// </summary>
        private bool _df_Recommend;
        /// <summary>
        /// 是否推荐 
        /// </summary>
        public bool df_Recommend
        {
            get { return _df_Recommend; }
            set { _df_Recommend = value; }
        }

        #endregion 实体类属性
    }
}
