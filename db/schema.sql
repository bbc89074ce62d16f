-- WebDisk database schema (jaltalor_Networkdisk), SQL Server T-SQL.
-- The 14 tables of WebDisk_DAL, columns typed and sized as the DAL's SqlParameters; tables in dependency order.
-- Columns not marked NOT NULL allow NULL (the DAL sends Guid.Empty and DateTime.MinValue as NULL). Links cascade only where
-- the pages delete a parent without clearing its rows; catalog, term and uploader links refuse the delete.
-- Statements end with ';' (no GO). The SQL Server stand-in loads this file, then seed.sql, into a new database.
CREATE TABLE disk_Config (
  c_id int NOT NULL PRIMARY KEY,
  c_value text,
  c_note text);

CREATE TABLE disk_Function (
  f_id uniqueidentifier NOT NULL PRIMARY KEY,
  f_name nvarchar(50),
  f_sort int);

CREATE TABLE disk_FunAuthority (
  fa_id uniqueidentifier NOT NULL PRIMARY KEY,
  fa_fid uniqueidentifier,
  fa_name nvarchar(50),
  fa_sort int,
  FOREIGN KEY (fa_fid) REFERENCES disk_Function(f_id));

CREATE TABLE disk_AuthoritySet (
  as_id uniqueidentifier NOT NULL PRIMARY KEY,
  as_name nvarchar(50),
  as_note nvarchar(255),
  as_cdate datetime);

CREATE TABLE disk_AS_Authority (
  asa_id uniqueidentifier NOT NULL PRIMARY KEY,
  asa_asid uniqueidentifier,
  asa_faid uniqueidentifier,
  asa_cdate datetime,
  FOREIGN KEY (asa_asid) REFERENCES disk_AuthoritySet(as_id) ON DELETE CASCADE,
  FOREIGN KEY (asa_faid) REFERENCES disk_FunAuthority(fa_id));

CREATE TABLE disk_user (
  ur_id uniqueidentifier NOT NULL PRIMARY KEY,
  ur_index int IDENTITY(1,1) NOT NULL,
  ur_name nvarchar(50),
  ur_user nvarchar(50),
  ur_pass nvarchar(50),
  ur_isLogin bit,
  ur_isAdmin bit,
  ur_cdate datetime,
  ur_note nvarchar(255),
  ur_tip nvarchar(100),
  ur_Answer nvarchar(500),
  ur_phone nvarchar(50));

CREATE TABLE disk_UserAs (
  uas_id uniqueidentifier NOT NULL PRIMARY KEY,
  uas_uid uniqueidentifier,
  uas_asid uniqueidentifier,
  uas_cdate datetime,
  FOREIGN KEY (uas_uid) REFERENCES disk_user(ur_id) ON DELETE CASCADE,
  FOREIGN KEY (uas_asid) REFERENCES disk_AuthoritySet(as_id) ON DELETE CASCADE);

CREATE TABLE disk_UserAuthority (
  ua_id uniqueidentifier NOT NULL PRIMARY KEY,
  ua_uid uniqueidentifier,
  ua_faid uniqueidentifier,
  ua_cdate datetime,
  FOREIGN KEY (ua_uid) REFERENCES disk_user(ur_id) ON DELETE CASCADE,
  FOREIGN KEY (ua_faid) REFERENCES disk_FunAuthority(fa_id));

CREATE TABLE disk_Term (
  t_id uniqueidentifier NOT NULL PRIMARY KEY,
  t_name nvarchar(50),
  t_index int IDENTITY(1,1) NOT NULL,
  t_current bit);

CREATE TABLE disk_Catalog (
  dc_id uniqueidentifier NOT NULL PRIMARY KEY,
  dc_parent uniqueidentifier,
  dc_index int IDENTITY(1,1) NOT NULL,
  dc_name nvarchar(255),
  dc_sort int,
  dc_show bit,
  dc_cdate datetime);

CREATE TABLE disk_ResourceFile (
  df_id uniqueidentifier NOT NULL PRIMARY KEY,
  df_dcid uniqueidentifier,
  df_urid uniqueidentifier,
  df_term uniqueidentifier,
  df_index int IDENTITY(1,1) NOT NULL,
  df_name nvarchar(255),
  df_size bigint,
  df_ext nvarchar(50),
  df_path nvarchar(500),
  df_cdate datetime,
  df_code nvarchar(50),
  df_note text,
  df_Recommend bit NOT NULL DEFAULT 0,
  FOREIGN KEY (df_dcid) REFERENCES disk_Catalog(dc_id),
  FOREIGN KEY (df_urid) REFERENCES disk_user(ur_id),
  FOREIGN KEY (df_term) REFERENCES disk_Term(t_id));

CREATE TABLE disk_ResourceComment (
  rc_id uniqueidentifier NOT NULL PRIMARY KEY,
  rc_index int IDENTITY(1,1) NOT NULL,
  rc_comment nvarchar(500),
  rc_dfid uniqueidentifier,
  rc_urid uniqueidentifier,
  rc_cdate datetime,
  FOREIGN KEY (rc_dfid) REFERENCES disk_ResourceFile(df_id) ON DELETE CASCADE,
  FOREIGN KEY (rc_urid) REFERENCES disk_user(ur_id) ON DELETE CASCADE);

CREATE TABLE disk_ResourceScore (
  rs_id uniqueidentifier NOT NULL PRIMARY KEY,
  rs_index int IDENTITY(1,1) NOT NULL,
  rs_score int,
  rs_rfid uniqueidentifier,
  rs_urid uniqueidentifier,
  rs_date datetime,
  FOREIGN KEY (rs_rfid) REFERENCES disk_ResourceFile(df_id) ON DELETE CASCADE,
  FOREIGN KEY (rs_urid) REFERENCES disk_user(ur_id) ON DELETE CASCADE);

CREATE TABLE disk_Notice (
  n_id uniqueidentifier NOT NULL PRIMARY KEY,
  n_title nvarchar(100),
  n_message text,
  n_index int IDENTITY(1,1) NOT NULL,
  n_top bit,
  n_open bit,
  n_cdate datetime);
