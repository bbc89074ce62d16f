<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_ResourceFile_disk_recourceFile_Insert" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<%@ Register Assembly="Stubs" Namespace="Brettle.Web.NeatUpload" TagPrefix="up" %>
<%@ Register Assembly="Stubs" Namespace="CKEditor.NET" TagPrefix="ck" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>上传资源</title>
    <link rel="stylesheet" type="text/css" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <uc1:Header ID="Header1" runat="server" />
    <table>
        <tr><td>上传目录：</td><td><input id="catalog" name="catalog" class="easyui-combotree" style="width:200px" value="-1"
            data-options="url:'/disk/_admin/manager/disk_Catalog/disk_Catalog_Tree.aspx?hide=1',method:'get'" /></td></tr>
        <tr><td>资源名称：</td><td><asp:TextBox ID="txtName" runat="server" MaxLength="255" /></td></tr>
        <tr><td>资源文件：</td><td><up:InputFile ID="InputFile" runat="server" /> (最大10M)</td></tr>
        <tr><td>说明：</td><td><ck:CKEditorControl ID="CKEditorControl" runat="server" Rows="6" Columns="60" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="上传" OnClick="btnSubmit_Click" /></td></tr>
    </table>
</form>
</body>
</html>
