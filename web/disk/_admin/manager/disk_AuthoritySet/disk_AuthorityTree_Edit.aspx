<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_AuthoritySet_disk_AuthoritySet_Edit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<meta charset="utf-8" />
<title>修改权限集</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script src="/node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
<script src="../js/manager.js"></script>
</head>
<body>
<form id="form1" runat="server">
<div>名称 <asp:TextBox ID="txtas_name" runat="server" MaxLength="50" /> 说明 <asp:TextBox ID="txtas_note" runat="server" MaxLength="255" /></div>
</form>
<ul id="tree"></ul>
<a href="javascript:save()" class="easyui-linkbutton">保存</a>
<script>
    var asid = '<%= asid %>';
    $('#tree').tree({ url: 'disk_AuthorityTree_Edit.aspx?setID=' + asid, method: 'get', checkbox: true });
    function save() {
        saveTree('disk_AuthorityTree_Edit.aspx', { clist: checkedList(), name: $('#txtas_name').val(), note: $('#txtas_note').val(), asKey: asid },
            function () { window.opener.reload(); window.close(); });
    }
</script>
</body>
</html>
