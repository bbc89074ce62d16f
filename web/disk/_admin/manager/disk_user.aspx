<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_user" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>用户管理</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="js/manager.js"></script>
</head>
<body>
<div>姓名 <input id="ur_name" /> 用户名 <input id="ur_user" /> <a href="javascript:search('ur_name,ur_user')" class="easyui-linkbutton">查询</a></div>
<table id="grid"></table>
<script>
    var add = <%= add %>, edit = <%= edit %>, remove = <%= remove %>;
    var buttons = [];
    if (add) buttons.push({ text: '添加', handler: function () { openWin('disk_user/disk_user_insert.aspx'); } });
    if (edit) buttons.push({ text: '修改', handler: function () { editRow('disk_user/disk_user_edit.aspx?id='); } });
    if (edit) buttons.push({ text: '权限', handler: function () { editRow('disk_user/disk_user_setAS.aspx?id='); } });
    if (remove) buttons.push({ text: '删除', handler: function () { removeRows('disk_user/disk_user_Delete.aspx'); } });
    grid('disk_user/disk_user_dataview.aspx', [
        { field: 'ur_name', title: '姓名', width: 120 },
        { field: 'ur_user', title: '用户名', width: 120 },
        { field: 'ur_isLogin', title: '允许登录', width: 70, formatter: edit ? toggle('disk_user/disk_user_SetShow.aspx', 'ur_isLogin') : null },
        { field: 'ur_cdate', title: '创建时间', width: 140 },
        { field: 'ur_note', title: '备注', width: 200 }
    ], buttons);
</script>
</body>
</html>
