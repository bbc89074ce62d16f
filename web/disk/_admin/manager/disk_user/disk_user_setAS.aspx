<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_user_disk_user_setAS" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<meta charset="utf-8" />
<title>用户权限</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="../js/manager.js"></script>
</head>
<body>
<ul id="tree"></ul>
<a href="javascript:save()" class="easyui-linkbutton">保存</a>
<script>
    var id = '<%= id %>';
    $('#tree').tree({ url: 'disk_user_setAS.aspx?setID=' + id, method: 'get', checkbox: true });
    function save() { saveTree('disk_user_setAS.aspx', { list: checkedList(), key: id }, function () { window.close(); }); }
</script>
</body>
</html>
