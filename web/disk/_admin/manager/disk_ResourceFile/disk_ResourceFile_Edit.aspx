<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_ResourceFile_disk_ResourceFile_Edit" %>
<%@ Register Assembly="Stubs" Namespace="Brettle.Web.NeatUpload" TagPrefix="up" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>修改资源</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>文件名称</td><td><asp:TextBox ID="txtdf_name" runat="server" Width="300" /></td></tr>
<tr><td>目录</td><td><asp:TextBox ID="ddldf_dcid" runat="server" CssClass="easyui-combotree" Width="300" data-options="url:'../disk_Catalog/disk_Catalog_Tree.aspx',method:'get'" /></td></tr>
<tr><td>学期</td><td><asp:DropDownList ID="ddlTerm" runat="server" /></td></tr>
<tr><td>提取码</td><td><asp:TextBox ID="txtdf_code" runat="server" Width="300" /></td></tr>
<tr><td>说明</td><td><asp:TextBox ID="txtdf_note" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
<tr><td>替换文件</td><td><up:InputFile ID="InputFile" runat="server" /> (最大10M)</td></tr>
<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
