<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_ResourceFile_disk_ResourceFile_Insert" %>
<%@ Register Assembly="Stubs" Namespace="Brettle.Web.NeatUpload" TagPrefix="up" %>
<%@ Register Assembly="Stubs" Namespace="CKEditor.NET" TagPrefix="CKEditor" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>上传资源</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>学期</td><td><asp:Label ID="labTerm" runat="server" /></td></tr>
<tr><td>上传目录</td><td><asp:TextBox ID="catalog" runat="server" CssClass="easyui-combotree" Width="300" data-options="url:'../disk_Catalog/disk_Catalog_Tree.aspx?hide=1',method:'get'" /></td></tr>
<tr><td>教案名称</td><td><asp:TextBox ID="txtName" runat="server" Width="300" MaxLength="255" /></td></tr>
<tr><td>资源文件</td><td><up:InputFile ID="InputFile" runat="server" /> (最大10M)</td></tr>
<tr><td>说明</td><td><CKEditor:CKEditorControl ID="CKEditorControl" runat="server" Width="600" Height="200" /></td></tr>
<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="上传" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
