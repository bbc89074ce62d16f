<%@ Page Language="C#" AutoEventWireup="true" Inherits="Project25175.Register" %>
<%@ Register Src="~/regsiter/head.ascx" TagName="RHead" TagPrefix="uc1" %>
<%@ Register Src="~/regsiter/footer.ascx" TagName="RFooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>授权注册</title></head>
<body>
<form id="from1" runat="server">
<uc1:RHead ID="RHead" runat="server" />
<h3>授权注册</h3>
<table>
<tr><td>单位名称：</td><td><asp:TextBox ID="TxtCustName" runat="server" MaxLength="50" />
<asp:RequiredFieldValidator ID="rfvCustName" runat="server" ControlToValidate="TxtCustName" ErrorMessage="请填写单位名称" /></td></tr>
<tr><td>联系人：</td><td><asp:TextBox ID="TxtContacts" runat="server" MaxLength="50" />
<asp:RequiredFieldValidator ID="rfvTxtContacts" runat="server" ControlToValidate="TxtContacts" ErrorMessage="请填写联系人" /></td></tr>
<tr><td>QQ：</td><td><asp:TextBox ID="TxtQQ" runat="server" MaxLength="20" />
<asp:RequiredFieldValidator ID="rfvQQ" runat="server" ControlToValidate="TxtQQ" ErrorMessage="请填写QQ" /></td></tr>
<tr><td>手机号码：</td><td><asp:TextBox ID="TxtTelePhone" runat="server" MaxLength="50" />
<asp:RequiredFieldValidator ID="rfvTxtTelePhone" runat="server" ControlToValidate="TxtTelePhone" ErrorMessage="请填写手机号码（找回密码时用）" /></td></tr>
<tr><td>电子邮件：</td><td><asp:TextBox ID="TxtEmail" runat="server" MaxLength="50" />
<asp:RequiredFieldValidator ID="rfvTxtEmail" runat="server" ControlToValidate="TxtEmail" ErrorMessage="请填写电子邮件" /></td></tr>
<tr><td>管理员账号：</td><td><asp:TextBox ID="txtt_user" runat="server" MaxLength="16" />
<asp:RequiredFieldValidator ID="rfvt_user" runat="server" ControlToValidate="txtt_user" ErrorMessage="请填写账号" Display="Dynamic" />
<asp:RegularExpressionValidator ID="revtxtu_user" runat="server" ControlToValidate="txtt_user" ValidationExpression="[A-Za-z0-9_]{2,16}" ErrorMessage="账号为2-16位字母、数字或下划线" Display="Dynamic" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="txtt_pass" runat="server" TextMode="Password" MaxLength="16" />
<asp:RequiredFieldValidator ID="rfvt_pass" runat="server" ControlToValidate="txtt_pass" ErrorMessage="请填写密码" /></td></tr>
<tr><td>确认密码：</td><td><asp:TextBox ID="txtt_pass2" runat="server" TextMode="Password" MaxLength="16" />
<asp:CompareValidator ID="cbpass" runat="server" ControlToValidate="txtt_pass2" ControlToCompare="txtt_pass" ErrorMessage="两次密码输入不一致" /></td></tr>
<tr><td>密码提问：</td><td><asp:TextBox ID="txtNewQuestion" runat="server" MaxLength="100" />
<asp:RequiredFieldValidator ID="rfvNewQuestion" runat="server" ControlToValidate="txtNewQuestion" ErrorMessage="请填写密码提问" /></td></tr>
<tr><td>提问答案：</td><td><asp:TextBox ID="txtNewAnswer" runat="server" MaxLength="100" />
<asp:RequiredFieldValidator ID="rfvNewAnswer" runat="server" ControlToValidate="txtNewAnswer" ErrorMessage="请填写提问答案" /></td></tr>
<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="提交注册" OnClick="btnSubmit_Click" /></td></tr>
</table>
<uc1:RFooter ID="RFooter" runat="server" />
</form>
</body>
</html>
