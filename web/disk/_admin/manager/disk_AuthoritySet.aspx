<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_AuthoritySet" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>权限集管理</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="js/manager.js"></script>
</head>
<body>
<div>名称 <input id="as_name" /> <a href="javascript:search('as_name')" class="easyui-linkbutton">查询</a></div>
<table id="grid"></table>
<script>
    var add = <%= add %>, edit = <%= edit %>, remove = <%= remove %>;
    var buttons = [];
    if (add) buttons.push({ text: '添加', handler: function () { openWin('disk_AuthoritySet/disk_AuthorityTree.aspx'); } });
    if (edit) buttons.push({ text: '修改', handler: function () { editRow('disk_AuthoritySet/disk_AuthorityTree_Edit.aspx?asid='); } });
    // the Manager has no delete page of its own for permission sets: the Admin list deletes them (?deleteselect=)
    if (remove) buttons.push({ text: '删除', handler: function () { removeRows('/disk/Admin/AuthoritySet/disk_AuthoritySet_List.aspx', 'deleteselect'); } });
    grid('disk_AuthoritySet/disk_AuthoritySet_dataview.aspx', [
        { field: 'as_name', title: '名称', width: 150 },
        { field: 'as_note', title: '说明', width: 300 },
        { field: 'as_cdate', title: '创建时间', width: 140 }
    ], buttons);
</script>
</body>
</html>
