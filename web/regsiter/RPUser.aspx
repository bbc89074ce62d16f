<%@ Page Language="C#" AutoEventWireup="true" Inherits="RetrievePass_RPUser" %>
<%@ Register Src="~/regsiter/head.ascx" TagName="RHead" TagPrefix="uc1" %>
<%@ Register Src="~/regsiter/footer.ascx" TagName="RFooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>找回密码：输入手机号码</title></head>
<body>
<form id="form1" runat="server">
<uc1:RHead ID="RHead" runat="server" />
<h3>找回密码：输入手机号码</h3>
<p>手机号码：<asp:TextBox ID="txtPhone" runat="server" MaxLength="50" />
<asp:Button ID="btnSubmit" runat="server" Text="下一步" OnClick="btnSubmit_Click" /></p>
<uc1:RFooter ID="RFooter" runat="server" />
</form>
</body>
</html>
