<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Notice_disk_Notice_Look" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>查看公告</title></head>
<body><asp:Literal ID="litContent" runat="server" /></body>
</html>
