<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_login_enroll" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>用户注册</title></head>
<body>
<form id="form1" runat="server">
<h3>用户注册</h3>
<table>
<tr><td>姓名：</td><td><asp:TextBox ID="txtur_name" runat="server" MaxLength="50" /></td></tr>
<tr><td>用户名：</td><td><asp:TextBox ID="txtur_user" runat="server" MaxLength="16" />
<asp:RequiredFieldValidator ID="rfvur_user" runat="server" ControlToValidate="txtur_user" ErrorMessage="请填写用户名" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="txtur_pass" runat="server" TextMode="Password" MaxLength="16" />
<asp:RequiredFieldValidator ID="rfvur_pass" runat="server" ControlToValidate="txtur_pass" ErrorMessage="请填写密码" /></td></tr>
<tr><td>确认密码：</td><td><asp:TextBox ID="txtPass2" runat="server" TextMode="Password" MaxLength="16" />
<asp:CompareValidator ID="cvPass2" runat="server" ControlToValidate="txtPass2" ControlToCompare="txtur_pass" ErrorMessage="两次密码输入不一致" /></td></tr>
<tr><td>密码提问：</td><td><asp:TextBox ID="txttw" runat="server" MaxLength="100" /></td></tr>
<tr><td>提问答案：</td><td><asp:TextBox ID="txthd" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="注册" OnClick="btnSubmit_Click" /> <a href="disk_SysLogin.aspx">返回登录</a></td></tr>
</table>
</form>
</body>
</html>
