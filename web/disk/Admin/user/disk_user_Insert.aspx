<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_user_disk_user_Insert" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加用户</title></head>
<body>
<uc1:Header ID="Header" runat="server" />
<form id="form1" runat="server">
<table>
    <tr><td>姓名：</td><td><asp:TextBox ID="txtname" runat="server" /></td></tr>
    <tr><td>用户名：</td><td><asp:TextBox ID="txtuser" runat="server" /></td></tr>
    <tr><td>密码：</td><td><asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /></td></tr>
    <tr><td></td><td><asp:CheckBox ID="chkur_isLogin" runat="server" Text="允许登录" /></td></tr>
    <tr><td>权限集：</td><td><asp:CheckBoxList ID="dllAuthority" runat="server" RepeatDirection="Horizontal" /></td></tr>
    <tr><td>备注：</td><td><asp:TextBox ID="txt_content" runat="server" TextMode="MultiLine" Rows="4" Width="400" /></td></tr>
    <tr><td></td><td><asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" /> <a href="disk_user_List.aspx">返回</a></td></tr>
</table>
</form>
</body>
</html>
