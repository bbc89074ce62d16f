<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_web_backup" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>数据备份</title></head>
<body>
<uc1:Header ID="Header" runat="server" />
<form id="form1" runat="server">
<p><asp:Button ID="btnBack" runat="server" Text="备份数据库" OnClick="btnBack_Click" /></p>
<p>备份文件：<br /><asp:ListBox ID="ListBox" runat="server" Rows="10" Width="420px" /></p>
<p>
    <asp:Button ID="btnhy" runat="server" Text="还原" OnClick="btnhy_Click" OnClientClick="return confirm('确定用此备份还原数据库？');" />
    <asp:Button ID="btnGetBack" runat="server" Text="下载" OnClick="btnGetBack_Click" />
    <asp:Button ID="removeFile" runat="server" Text="删除" OnClick="removeFile_Click" OnClientClick="return confirm('确定删除此备份？');" />
</p>
</form>
</body>
</html>
