<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_login_getPass" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>找回密码</title></head>
<body>
<form id="form1" runat="server">
<h3>找回密码</h3>
<asp:Panel ID="namePanel" runat="server">
用户名：<asp:TextBox ID="txtUserName" runat="server" MaxLength="16" />
<asp:Button ID="btnOk" runat="server" Text="下一步" OnClick="btnOk_Click" />
</asp:Panel>
<asp:Panel ID="twPanel" runat="server" Visible="false">
密码提问：<asp:Literal ID="litContent" runat="server" /><br />
提问答案：<asp:TextBox ID="txthd" runat="server" />
<asp:Button ID="btnSubmit" runat="server" Text="下一步" OnClick="btnSubmit_Click" />
</asp:Panel>
<asp:Panel ID="updatePanel" runat="server" Visible="false">
新密码：<asp:TextBox ID="txtur_pass" runat="server" TextMode="Password" MaxLength="16" /><br />
确认密码：<asp:TextBox ID="txtPass2" runat="server" TextMode="Password" MaxLength="16" />
<asp:Button ID="btnUpdate" runat="server" Text="修改密码" OnClick="btnUpdate_Click" />
</asp:Panel>
<p><a href="disk_SysLogin.aspx">返回登录</a></p>
</form>
</body>
</html>
