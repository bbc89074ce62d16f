<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Catalog_disk_Catalog_Edit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>修改目录</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>上级目录</td><td><asp:TextBox ID="txt_parent" runat="server" CssClass="easyui-combotree" Width="300" data-options="url:'disk_Catalog_Tree.aspx',method:'get'" /></td></tr>
<tr><td>目录名称</td><td><asp:TextBox ID="txtdc_name" runat="server" Width="300" /></td></tr>
<tr><td>排序</td><td><asp:TextBox ID="txtdc_sort" runat="server" Text="0" Width="60" /></td></tr>
<tr><td>显示</td><td><asp:CheckBox ID="chkdc_show" runat="server" Checked="true" /></td></tr>
<tr><td></td><td><asp:Button ID="btnClose" runat="server" Text="保存" OnClick="btnClose_Click" /></td></tr>
</table>
</form>
</body>
</html>
