<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Catalog" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>目录管理</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="js/manager.js"></script>
</head>
<body>
<table id="grid"></table>
<script>
    var add = <%= add %>, edit = <%= edit %>, remove = <%= remove %>;
    // the grid here is a tree grid: reload it (the Insert/Edit windows call window.opener.reload())
    function reload() { $('#grid').treegrid('reload'); }
    function selected() {
        var r = $('#grid').treegrid('getSelected');
        if (!r) $.messager.alert('提示', '请选择目录！');
        return r;
    }
    var buttons = [];
    // a new folder goes under the selected one, or under the root
    if (add) buttons.push({ text: '添加', handler: function () { var r = $('#grid').treegrid('getSelected'); openWin('disk_Catalog/disk_Catalog_Insert.aspx' + (r ? '?parent=' + r.id : '')); } });
    if (edit) buttons.push({ text: '修改', handler: function () { var r = selected(); if (r) openWin('disk_Catalog/disk_Catalog_Edit.aspx?id=' + r.id); } });
    if (remove) buttons.push({ text: '删除', handler: function () {
        var r = selected();
        if (r) $.messager.confirm('确认', '确定删除目录[' + r.name + ']？', function (ok) {
            if (ok) $.post('disk_Catalog/disk_Catalog_Delete.aspx', { deleteKey: r.id }, function (d) {
                $.messager.alert('提示', d.data); if (d.state == 1) reload();
            }, 'json');
        });
    } });
    $('#grid').treegrid({ url: 'disk_Catalog/disk_Catalog_Nav.aspx', idField: 'id', treeField: 'name', rownumbers: true, fitColumns: true, toolbar: buttons,
        columns: [[
            { field: 'name', title: '目录', width: 300 },
            { field: 'dc_sort', title: '排序', width: 60 },
            { field: 'dc_show', title: '显示', width: 60, formatter: edit ? toggle('disk_Catalog/disk_Catalog_SetShow.aspx', 'dc_show') : null },
            { field: 'dc_cdate', title: '创建时间', width: 140 }
        ]] });
</script>
</body>
</html>
