<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_Catalog_disk_Catalog_Edit" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>修改目录</title>
    <link rel="stylesheet" type="text/css" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <uc1:Header ID="Header1" runat="server" />
    <table>
        <tr><td>父目录：</td><td><asp:TextBox ID="txt_parent" runat="server" CssClass="easyui-combotree" Width="200"
            data-options="url:'/disk/_admin/manager/disk_Catalog/disk_Catalog_Tree.aspx',method:'get'" /></td></tr>
        <tr><td>目录名称：</td><td><asp:TextBox ID="txtdc_name" runat="server" /></td></tr>
        <tr><td>排序：</td><td><asp:TextBox ID="txtdc_sort" runat="server" Text="0" /></td></tr>
        <tr><td>显示：</td><td><asp:CheckBox ID="chkdc_show" runat="server" Checked="true" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="submit_click" /></td></tr>
    </table>
</form>
</body>
</html>
