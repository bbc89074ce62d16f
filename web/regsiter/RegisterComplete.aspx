<%@ Page Language="C#" AutoEventWireup="true" Inherits="regsiter_RegisterComplete" %>
<%@ Register Src="~/regsiter/head.ascx" TagName="RHead" TagPrefix="uc1" %>
<%@ Register Src="~/regsiter/footer.ascx" TagName="RFooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>注册完成</title></head>
<body>
<form id="form1" runat="server">
<uc1:RHead ID="RHead" runat="server" />
<h3>注册完成</h3>
<p>授权注册已完成，请用注册的管理员账号登录。</p>
<uc1:RFooter ID="RFooter" runat="server" />
</form>
</body>
</html>
