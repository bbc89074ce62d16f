<%@ Control Language="C#" AutoEventWireup="true" Inherits="regsiter_RFooter" %>
<hr />
<p><a href="../disk/Admin/AdminLogin.aspx">返回登录</a></p>
