<%@ Control Language="C#" AutoEventWireup="true" Inherits="regsiter_RHead" %>
<h2>云存储系统 · 授权注册与密码找回</h2>
<hr />
