<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Term" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>学期管理</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="js/manager.js"></script>
</head>
<body>
<div>学期 <input id="t_name" /> <a href="javascript:search('t_name')" class="easyui-linkbutton">查询</a></div>
<table id="grid"></table>
<script>
    grid('disk_Term/disk_Term_dataview.aspx', [
        { field: 't_name', title: '学期', width: 300 },
        { field: 't_current', title: '当前学期', width: 80, formatter: toggle('disk_Term/disk_Term_SetShow.aspx', 't_current') }
    ], [
        { text: '添加', handler: function () { openWin('disk_Term/disk_Term_Insert.aspx'); } },
        { text: '修改', handler: function () { editRow('disk_Term/disk_Term_Edit.aspx?id='); } },
        { text: '删除', handler: function () { removeRows('disk_Term/disk_Term_Delete.aspx'); } }
    ]);
</script>
</body>
</html>
