<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_AuthoritySet_disk_AuthoritySet_Edit" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>修改权限集</title>
    <link rel="stylesheet" type="text/css" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script type="text/javascript">
        var asid = '<%= asid %>';
        $(function () { $('#tree').tree({ url: 'disk_AuthoritySet_Edit.aspx?setID=' + asid, method: 'get', checkbox: true }); });
        // 只提交勾选的权限（子节点）
        function save() {
            var ids = $.map($('#tree').tree('getChecked'), function (n) { return n.attributes.type == 'child' ? n.id : null; });
            if ($.trim($('#<%= txtas_name.ClientID %>').val()) == '') { alert('请填写权限集名称！'); return; }
            if (ids.length == 0) { alert('请选择权限！'); return; }
            $.getJSON('disk_AuthoritySet_Edit.aspx', { clist: ids.join(','), name: $('#<%= txtas_name.ClientID %>').val(), note: $('#<%= txtas_note.ClientID %>').val(), asKey: asid }, function (d) {
                alert(d.data);
                if (d.state == '1') location.href = 'disk_AuthoritySet_List.aspx';
            });
        }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <uc1:Header ID="Header1" runat="server" />
    <div>名称：<asp:TextBox ID="txtas_name" runat="server" MaxLength="50" /></div>
    <div>说明：<asp:TextBox ID="txtas_note" runat="server" MaxLength="255" /></div>
    <ul id="tree"></ul>
    <input type="button" value="保存" onclick="save()" />
</form>
</body>
</html>
