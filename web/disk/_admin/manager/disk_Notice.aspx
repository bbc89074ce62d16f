<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Notice" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>公告管理</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="js/manager.js"></script>
</head>
<body>
<div>标题 <input id="n_title" /> <a href="javascript:search('n_title')" class="easyui-linkbutton">查询</a></div>
<table id="grid"></table>
<script>
    var add = <%= add %>, edit = <%= edit %>, remove = <%= remove %>;
    var buttons = [];
    if (add) buttons.push({ text: '添加', handler: function () { openWin('disk_Notice/disk_Notice_Insert.aspx'); } });
    if (edit) buttons.push({ text: '修改', handler: function () { editRow('disk_Notice/disk_Notice_Edit.aspx?id='); } });
    if (remove) buttons.push({ text: '删除', handler: function () { removeRows('disk_Notice/disk_Notice_Delete.aspx'); } });
    var setShowUrl = 'disk_Notice/disk_Notice_SetShow.aspx';
    grid('disk_Notice/disk_Notice_dataview.aspx', [
        { field: 'n_title', title: '标题', width: 300, formatter: function (v, r) { return '<a href="javascript:void(0)" onclick="openWin(\'disk_Notice/disk_Notice_Look.aspx?id=' + r.id + '\')">' + $('<i/>').text(v).html() + '</a>'; } },
        { field: 'n_top', title: '置顶', width: 60, formatter: edit ? toggle(setShowUrl, 'n_top') : null },
        { field: 'n_open', title: '公开', width: 60, formatter: edit ? toggle(setShowUrl, 'n_open') : null },
        { field: 'n_cdate', title: '发布时间', width: 140 }
    ], buttons);
</script>
</body>
</html>
