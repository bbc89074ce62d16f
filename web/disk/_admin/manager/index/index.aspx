<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>网络资源管理</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body class="easyui-layout">
<div data-options="region:'west',title:'菜单',split:true" style="width:160px;padding:6px">
    <ul id="menu" style="list-style:none;padding:0;line-height:2em">
        <li><a href="../disk_main.aspx" target="main">资源浏览</a></li>
        <li><a href="../disk_ResourceFile.aspx" target="main">资源管理</a></li>
        <li><a href="../disk_Catalog.aspx" target="main">目录管理</a></li>
        <li><a href="../disk_ResourceComment.aspx" target="main">评论管理</a></li>
        <li><a href="../disk_ResourceScore.aspx" target="main">评分管理</a></li>
        <li><a href="../disk_Notice.aspx" target="main">公告管理</a></li>
        <li><a href="../disk_Term.aspx" target="main">学期管理</a></li>
        <li><a href="../disk_user.aspx" target="main">用户管理</a></li>
        <li><a href="../disk_AuthoritySet.aspx" target="main">权限集管理</a></li>
    </ul>
</div>
<div data-options="region:'center'"><iframe name="main" src="../disk_main.aspx" style="width:100%;height:100%;border:0"></iframe></div>
</body>
</html>
