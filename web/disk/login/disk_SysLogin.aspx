<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_login_disk_SysLogin" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>网盘管理登录</title></head>
<body>
<form id="form1" runat="server">
<h3>网盘管理登录</h3>
<table>
<tr><td>用户名：</td><td><asp:TextBox ID="txtUsername" runat="server" MaxLength="16" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="16" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="txtValidCode" runat="server" MaxLength="4" Width="60" />
<img src="N93_validCode.aspx" alt="验证码" title="看不清？换一张" style="cursor:pointer" onclick="this.src='N93_validCode.aspx?'+Math.random()" />
<asp:Label ID="labTs" runat="server" ForeColor="Red" /></td></tr>
<tr><td></td><td><asp:ImageButton ID="btn_sumbit" runat="server" AlternateText="登录" OnClick="btn_sumbit_Click" />
<a href="enroll.aspx">注册</a> <a href="getPass.aspx">忘记密码</a></td></tr>
</table>
</form>
</body>
</html>
