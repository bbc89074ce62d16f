<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_passEdit" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<uc1:Header ID="Header" runat="server" />
<form id="form1" runat="server">
<table>
    <tr><td>原密码：</td><td><asp:TextBox ID="txt_oldpass" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="rfvold" runat="server" ControlToValidate="txt_oldpass" ErrorMessage="请输入原密码" /></td></tr>
    <tr><td>新密码：</td><td><asp:TextBox ID="txt_pass" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="rfv" runat="server" ControlToValidate="txt_pass" ErrorMessage="请输入新密码" /></td></tr>
    <tr><td>确认密码：</td><td><asp:TextBox ID="txt_confirm" runat="server" TextMode="Password" />
        <asp:CompareValidator ID="cv" runat="server" ControlToValidate="txt_confirm" ControlToCompare="txt_pass" ErrorMessage="两次密码不一致" />
        <asp:RequiredFieldValidator ID="rfvconfirm" runat="server" ControlToValidate="txt_confirm" ErrorMessage="请确认新密码" /></td></tr>
    <tr><td></td><td><asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
