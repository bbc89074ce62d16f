<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_AdminLogin" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>网盘后台登录</title></head>
<body>
<form id="form1" runat="server">
<h3>网盘后台登录</h3>
<table>
<tr><td>用户名：</td><td><asp:TextBox ID="txtUser" runat="server" MaxLength="16" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="txtPass" runat="server" TextMode="Password" MaxLength="16" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="txtCode" runat="server" MaxLength="4" Width="60" />
<img src="ValidCode.aspx" alt="验证码" title="看不清？换一张" style="cursor:pointer" onclick="this.src='ValidCode.aspx?'+Math.random()" /></td></tr>
<tr><td></td><td><asp:Button ID="BtnLogin" runat="server" Text="登录" OnClick="BtnLogin_Click" />
<a href="../../regsiter/RPUser.aspx">找回密码</a> <a href="../../regsiter/Register.aspx">授权注册</a></td></tr>
</table>
</form>
</body>
</html>
