<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_AuthoritySet_disk_AuthorityTree" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<meta charset="utf-8" />
<title>添加权限集</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="../js/manager.js"></script>
</head>
<body>
<div>名称 <input id="as_name" maxlength="50" /> 说明 <input id="as_note" maxlength="255" /></div>
<ul id="tree"></ul>
<a href="javascript:save()" class="easyui-linkbutton">保存</a>
<script>
    $('#tree').tree({ url: 'disk_AuthorityTree.aspx?fill=1', method: 'get', checkbox: true });
    function save() {
        saveTree('disk_AuthorityTree.aspx', { clist: checkedList(), name: $('#as_name').val(), note: $('#as_note').val() },
            function () { window.opener.reload('last'); window.close(); });
    }
</script>
</body>
</html>
