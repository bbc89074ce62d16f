<%@ Page Language="C#" AutoEventWireup="true" Inherits="regsiter_RPComplete" %>
<%@ Register Src="~/regsiter/head.ascx" TagName="RHead" TagPrefix="uc1" %>
<%@ Register Src="~/regsiter/footer.ascx" TagName="RFooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>密码已修改</title></head>
<body>
<form id="form1" runat="server">
<uc1:RHead ID="RHead" runat="server" />
<h3>密码已修改</h3>
<p>账号和密码已修改，请用新密码登录。</p>
<uc1:RFooter ID="RFooter" runat="server" />
</form>
</body>
</html>
