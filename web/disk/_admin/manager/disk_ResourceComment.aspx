<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>评论管理</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="js/manager.js"></script>
</head>
<body>
<div>评论人 <input id="ur_name" /> 资源名称 <input id="df_name" /> <a href="javascript:search('ur_name,df_name')" class="easyui-linkbutton">查询</a></div>
<table id="grid"></table>
<script>
    grid('disk_ResourceComment/disk_ResourceComment_dataview.aspx', [
        { field: 'rc_index', title: '序号', width: 50 },
        { field: 'df_name', title: '资源名称', width: 200 },
        { field: 'ur_name', title: '评论人', width: 80 },
        { field: 'rc_comment', title: '评论', width: 300 },
        { field: 'rc_cdate', title: '评论时间', width: 140 }
    ], null);
</script>
</body>
</html>
