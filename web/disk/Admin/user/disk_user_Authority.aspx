<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_user_disk_user_Authority" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户权限</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
<script>
    $(function () { $('#tree').tree({ url: 'disk_user_Authority.aspx?setID=<%= id %>', method: 'get', checkbox: true }); });
    function save() {
        var ids = [];
        $.each($('#tree').tree('getChecked'), function () { if (this.attributes.type == 'child') ids.push(this.id); });
        $.getJSON('disk_user_Authority.aspx', { list: ids.join(','), key: '<%= id %>' }, function (r) { alert(r.data); });
    }
</script>
</head>
<body>
<uc1:Header ID="Header" runat="server" />
<ul id="tree"></ul>
<input type="button" value="保存" onclick="save()" /> <a href="disk_user_List.aspx">返回</a>
</body>
</html>
