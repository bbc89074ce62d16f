<%@ Page Language="C#" AutoEventWireup="true" Inherits="regsiter_RPReply" %>
<%@ Register Src="~/regsiter/head.ascx" TagName="RHead" TagPrefix="uc1" %>
<%@ Register Src="~/regsiter/footer.ascx" TagName="RFooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>找回密码：回答密码提问</title></head>
<body>
<form id="form1" runat="server">
<uc1:RHead ID="RHead" runat="server" />
<h3>找回密码：回答密码提问</h3>
<p>密码提问：<asp:Literal ID="litOldQuestion" runat="server" /></p>
<p>提问答案：<asp:TextBox ID="txtOldAnswer" runat="server" MaxLength="100" />
<asp:Button ID="btnSubmit" runat="server" Text="下一步" OnClick="btnSubmit_Click" /></p>
<p>或连同答案直接设置：新账号 <asp:TextBox ID="txtt_user" runat="server" MaxLength="16" />
新密码 <asp:TextBox ID="txtt_pass" runat="server" TextMode="Password" MaxLength="16" />
<asp:Button ID="btnUpdate" runat="server" Text="保存" OnClick="btnUpdate_Click" /></p>
<uc1:RFooter ID="RFooter" runat="server" />
</form>
</body>
</html>
