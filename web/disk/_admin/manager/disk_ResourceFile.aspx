<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_ResourceFile" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>资源管理</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="js/manager.js"></script>
</head>
<body class="easyui-layout">
<div data-options="region:'west',title:'目录',split:true" style="width:200px"><ul id="tree"></ul></div>
<div data-options="region:'center'">
<div>学期 <select id="df_term"><%= bindTerm() %></select> 文件名 <input id="df_name" /> <input id="catalog" type="hidden" />
    <a href="javascript:search('catalog,df_term,df_name')" class="easyui-linkbutton">查询</a></div>
<table id="grid"></table>
</div>
<script>
    var add = <%= add %>, edit = <%= edit %>, remove = <%= remove %>;
    // a folder filters the grid to it and its subfolders (the root "-1" to all); built once the layout is (sized on ready)
    $(function () {
        $('#tree').tree({ url: 'disk_Catalog/disk_Catalog_Tree.aspx', method: 'get', onSelect: function (node) {
            var ids = node.id == '-1' ? [] : [node.id].concat($.map($(this).tree('getChildren', node.target), function (n) { return n.id; }));
            $('#catalog').val(ids.join(','));
            search('catalog,df_term,df_name');
        } });
        function deleteFile() {
            var r = $('#grid').datagrid('getSelected');
            if (!r) { $.messager.alert('提示', '请选择资源！'); return; }
            $.messager.confirm('确认', '只删除[' + r.df_name + ']的资源文件，保留记录？', function (ok) {
                if (ok) $.post('disk_ResourceFile/disk_ResourceFile_Delete.aspx', { deleteFile: r.id }, function (d) { $.messager.alert('提示', d.data); reload(); }, 'json');
            });
        }
        var buttons = [];
        if (add) buttons.push({ text: '上传', handler: function () { var n = $('#tree').tree('getSelected'); location.href = 'disk_ResourceFile/disk_ResourceFile_Insert.aspx' + (n && n.id != '-1' ? '?id=' + n.id : ''); } });
        if (edit) buttons.push({ text: '修改', handler: function () { editRow('disk_ResourceFile/disk_ResourceFile_Edit.aspx?id='); } });
        if (remove) buttons.push({ text: '删除', handler: function () { removeRows('disk_ResourceFile/disk_ResourceFile_Delete.aspx'); } });
        if (remove) buttons.push({ text: '删除文件', handler: deleteFile });
        grid('disk_ResourceFile/disk_ResourceFile_dataview.aspx', [
            { field: 'df_name', title: '文件名', width: 250, formatter: function (v, r) { return '<a href="javascript:void(0)" onclick="openWin(\'disk_ResourceFile/disk_Down.aspx?id=' + r.id + '\')">' + $('<i/>').text(v).html() + '</a>'; } },
            { field: 'dc_name', title: '目录', width: 120 },
            { field: 't_name', title: '学期', width: 100 },
            { field: 'ur_name', title: '上传者', width: 80 },
            { field: 'df_size', title: '大小', width: 80 },
            { field: 'df_path', title: '文件', width: 50, formatter: function (v) { return v ? '<a href="' + encodeURI(v) + '" target="_blank">下载</a>' : '无'; } },
            { field: 'df_cdate', title: '上传时间', width: 140 },
            { field: 'df_Recommend', title: '推荐', width: 50, formatter: edit ? toggle('disk_ResourceFile/disk_ResourceFile_SetShow.aspx', 'df_Recommend') : null }
        ], buttons);
    });
</script>
</body>
</html>
