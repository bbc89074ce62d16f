-- WebDisk seed data, SQL Server T-SQL, loaded after schema.sql into a new database; statements end with ';'.
-- Config row 3 is the grid page size; the 8 functions and 19 permissions (fa_id = the GUIDs of WebDisk_BLL.Authority)
-- group as the Header menu does. Administrator: admin / admin888 (ur_pass and ur_Answer are EncryptString.Encrypt values).
INSERT INTO disk_Config (c_id, c_value, c_note) VALUES (3, N'20', N'列表每页显示条数');

INSERT INTO disk_Function (f_id, f_name, f_sort) VALUES ('54A62F4B-11D0-4145-8D56-7EC215560874', N'权限集管理', 1);
INSERT INTO disk_Function (f_id, f_name, f_sort) VALUES ('7D0978E7-13B8-4ADC-B6CB-BCC085CCD6A1', N'用户管理', 2);
INSERT INTO disk_Function (f_id, f_name, f_sort) VALUES ('A84B1C19-8E94-4496-BB41-2CCC041C5ADC', N'目录管理', 3);
INSERT INTO disk_Function (f_id, f_name, f_sort) VALUES ('1C318A94-FBF5-4795-B5DD-9BE7001BFA1B', N'资源文件管理', 4);
INSERT INTO disk_Function (f_id, f_name, f_sort) VALUES ('454C8ADC-7083-4077-B1B9-CD35197CF694', N'评分管理', 5);
INSERT INTO disk_Function (f_id, f_name, f_sort) VALUES ('BA80EDA2-3EE3-4E49-8FBC-6701F7E37198', N'评论管理', 6);
INSERT INTO disk_Function (f_id, f_name, f_sort) VALUES ('423955C9-5793-4629-97EA-924FE2D2D59F', N'公告管理', 7);
INSERT INTO disk_Function (f_id, f_name, f_sort) VALUES ('3EB3E8A2-D769-4BA3-9578-E3496F985656', N'数据备份', 8);

INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('C116592B-7247-47FF-85D1-56B5DA646465', '54A62F4B-11D0-4145-8D56-7EC215560874', N'添加权限集', 1);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('D23D1D6C-475C-446D-8895-0A31A855A2FD', '54A62F4B-11D0-4145-8D56-7EC215560874', N'删除权限集', 2);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('84FF145D-58F7-4080-85DA-B378F2719071', '54A62F4B-11D0-4145-8D56-7EC215560874', N'修改权限集', 3);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('04F3E183-565B-46D2-BBA1-1295E389335B', '7D0978E7-13B8-4ADC-B6CB-BCC085CCD6A1', N'添加用户', 1);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('B06FFA6B-3E63-41DB-83B0-B6789DBAED97', '7D0978E7-13B8-4ADC-B6CB-BCC085CCD6A1', N'删除用户', 2);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('9A39C309-3BEC-4880-9CF5-FF69DF018CA3', '7D0978E7-13B8-4ADC-B6CB-BCC085CCD6A1', N'修改用户', 3);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('9C65C7DE-6A52-4873-B5D5-A0EBD54F2B95', 'A84B1C19-8E94-4496-BB41-2CCC041C5ADC', N'添加目录', 1);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('A0E1C030-EBB9-4265-AA2A-09902098A145', 'A84B1C19-8E94-4496-BB41-2CCC041C5ADC', N'删除目录', 2);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('658BD750-9A4F-42F3-B0E9-CDD79E925AD3', 'A84B1C19-8E94-4496-BB41-2CCC041C5ADC', N'修改目录', 3);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('C42A4052-F355-48E1-A8FB-652FB7C79472', '1C318A94-FBF5-4795-B5DD-9BE7001BFA1B', N'上传资源文件', 1);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('AB342703-E71D-47D3-8D05-081F5DFC283A', '1C318A94-FBF5-4795-B5DD-9BE7001BFA1B', N'删除资源文件', 2);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('751BBB33-D171-41CA-B978-246633C9C394', '1C318A94-FBF5-4795-B5DD-9BE7001BFA1B', N'修改资源文件', 3);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('D9420EA0-EAF5-4F41-A297-023A263336B4', '1C318A94-FBF5-4795-B5DD-9BE7001BFA1B', N'管理全部资源文件', 4);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('8D8693A7-4E35-4D57-8A3C-8F34DAD6E80D', '454C8ADC-7083-4077-B1B9-CD35197CF694', N'删除评分记录', 1);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('4A367C1E-293D-472C-B4BB-C5016688877D', 'BA80EDA2-3EE3-4E49-8FBC-6701F7E37198', N'删除评论消息', 1);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('15FF639D-D596-49FE-9A09-9BA70027A2A9', '423955C9-5793-4629-97EA-924FE2D2D59F', N'添加公告', 1);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('6E95003C-5AA0-4817-96C8-BEFA5FC73FC3', '423955C9-5793-4629-97EA-924FE2D2D59F', N'修改公告', 2);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('B255102E-6F8F-4CF3-A8A7-191DEDAD4C8C', '423955C9-5793-4629-97EA-924FE2D2D59F', N'删除公告', 3);
INSERT INTO disk_FunAuthority (fa_id, fa_fid, fa_name, fa_sort) VALUES ('6E6539FE-D6A1-414C-93B3-80AD5E5AF000', '3EB3E8A2-D769-4BA3-9578-E3496F985656', N'数据备份', 1);

INSERT INTO disk_user (ur_id, ur_name, ur_user, ur_pass, ur_isLogin, ur_isAdmin, ur_cdate, ur_note, ur_tip, ur_Answer)
  VALUES ('FDAC96D3-EF65-4A89-8AC0-73BFDD7D9C95', N'系统管理员', N'admin', N'kZh3Bt+Wb2nCAuc482o+SQ==', 1, 1, '2024-01-01 00:00:00', N'', N'我账号的用户名', N'0zuzCG5bM+Q=');
