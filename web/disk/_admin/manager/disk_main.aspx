<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_main" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>资源浏览</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="js/manager.js"></script>
</head>
<body>
<div>学期 <select id="df_term"><%= bindTerm() %></select> 文件名 <input id="df_name" />
    <a href="javascript:search('df_term,df_name', { all: 1 })" class="easyui-linkbutton">查询</a></div>
<table id="grid"></table>
<script>
    grid('disk_ResourceFile/disk_ResourceFile_dataview.aspx', [
        { field: 'df_name', title: '文件名', width: 250, formatter: function (v, r) { return '<a href="javascript:void(0)" onclick="openWin(\'disk_ResourceFile/disk_Down.aspx?id=' + r.id + '\')">' + $('<i/>').text(v).html() + '</a>'; } },
        { field: 'dc_name', title: '目录', width: 120 },
        { field: 't_name', title: '学期', width: 100 },
        { field: 'ur_name', title: '上传者', width: 80 },
        { field: 'df_size', title: '大小', width: 80 },
        { field: 'df_cdate', title: '上传时间', width: 140 }
    ], null, { pageSize: <%= pagesize %>, queryParams: { all: 1, df_term: '<%= CurrentTerm %>' }, singleSelect: true });
</script>
</body>
</html>
