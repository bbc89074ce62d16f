<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_user_disk_user_insert" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加用户</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>姓名</td><td><asp:TextBox ID="txtur_name" runat="server" />
    <asp:RequiredFieldValidator ID="rfvur_name" runat="server" ControlToValidate="txtur_name" ErrorMessage="请填写姓名" /></td></tr>
<tr><td>用户名</td><td><asp:TextBox ID="txtur_user" runat="server" />
    <asp:RequiredFieldValidator ID="rfvur_user" runat="server" ControlToValidate="txtur_user" ErrorMessage="请填写用户名" /></td></tr>
<tr><td>密码</td><td><asp:TextBox ID="txtur_pass" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="rfvur_pass" runat="server" ControlToValidate="txtur_pass" ErrorMessage="请填写密码" />
    <asp:RegularExpressionValidator ID="rvfur_pass" runat="server" ControlToValidate="txtur_pass" ValidationExpression="^.{0,16}$" ErrorMessage="密码最多16个字符" /></td></tr>
<tr><td>权限集</td><td><asp:CheckBoxList ID="dllAuthority" runat="server" RepeatDirection="Horizontal" /></td></tr>
<tr><td>允许登录</td><td><asp:CheckBox ID="chkur_isLogin" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox ID="txtur_note" runat="server" TextMode="MultiLine" Columns="40" /></td></tr>
<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /> <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></td></tr>
</table>
</form>
</body>
</html>
