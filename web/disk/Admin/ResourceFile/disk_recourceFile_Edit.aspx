<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_ResourceFile_disk_recourceFile_Edit" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<%@ Register Assembly="Stubs" Namespace="Brettle.Web.NeatUpload" TagPrefix="up" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>修改资源</title>
    <link rel="stylesheet" type="text/css" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <uc1:Header ID="Header1" runat="server" />
    <table>
        <tr><td>资源名称：</td><td><asp:TextBox ID="txtdf_name" runat="server" MaxLength="255" /></td></tr>
        <tr><td>目录：</td><td><asp:TextBox ID="ddldf_dcid" runat="server" CssClass="easyui-combotree" Width="200"
            data-options="url:'/disk/_admin/manager/disk_Catalog/disk_Catalog_Tree.aspx?hide=1',method:'get'" /></td></tr>
        <tr><td>编号：</td><td><asp:TextBox ID="txtdf_code" runat="server" MaxLength="50" /></td></tr>
        <tr><td>替换文件：</td><td><up:InputFile ID="InputFile" runat="server" /> (最大10M)</td></tr>
        <tr><td>说明：</td><td><asp:TextBox ID="txtdf_note" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></td></tr>
    </table>
</form>
</body>
</html>
