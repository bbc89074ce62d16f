<%@ Page Language="C#" AutoEventWireup="true" Inherits="regsiter_RetrievePass" %>
<%@ Register Src="~/regsiter/head.ascx" TagName="RHead" TagPrefix="uc1" %>
<%@ Register Src="~/regsiter/footer.ascx" TagName="RFooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>找回密码：设置新账号和密码</title></head>
<body>
<form id="form1" runat="server">
<uc1:RHead ID="RHead" runat="server" />
<h3>找回密码：设置新账号和密码</h3>
<p>账号：<asp:TextBox ID="txtt_user" runat="server" MaxLength="16" /></p>
<p>新密码：<asp:TextBox ID="txtt_pass" runat="server" TextMode="Password" MaxLength="16" /></p>
<p><asp:Button ID="btnUpdate" runat="server" Text="保存" OnClick="btnUpdate_Click" /></p>
<uc1:RFooter ID="RFooter" runat="server" />
</form>
</body>
</html>
