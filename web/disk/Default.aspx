<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>网盘</title></head>
<body>
<form id="form1" runat="server">
<h3>网盘</h3>
<p><a href="Admin/AdminLogin.aspx">后台登录</a> <a href="login/disk_SysLogin.aspx">管理登录</a></p>
<asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" />
</form>
</body>
</html>
