<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_web_index" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>首页</title>
<link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
<script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
<script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body>
<uc1:Header ID="Header" runat="server" />
<form method="get" action="index.aspx">
    名称 <input name="df_name" value="<%: Request["df_name"] %>" />
    上传者 <input name="df_user" value="<%: Request["df_user"] %>" />
    编码 <input name="df_code" value="<%: Request["df_code"] %>" />
    目录 <input name="catalog" class="easyui-combotree" style="width:200px" value="<%: Request["catalog"] %>"
        data-options="url:'/disk/_admin/manager/disk_Catalog/disk_Catalog_Tree.aspx',multiple:true" />
    <label><input type="checkbox" name="df_Recommend" value="true" <%= Request["df_Recommend"] == "true" ? "checked" : "" %> />推荐</label>
    <input type="submit" value="查询" />
</form>
<table border="1" cellspacing="0" cellpadding="3">
    <tr><th>名称</th><th>目录</th><th>上传者</th><th>大小</th><th>上传时间</th><th>编码</th><th>推荐</th></tr>
    <asp:Repeater ID="rpt_index" runat="server"><ItemTemplate>
    <tr><td><a href="/disk/Admin/ResourceFile/disk_Down.aspx?id=<%# Eval("df_id") %>"><%# Eval("df_name") %></a></td>
        <td><%# Eval("dc_name") %></td><td><%# Eval("ur_name") %></td><td><%# Eval("df_size") %></td>
        <td><%# Eval("df_cdate") %></td><td><%# Eval("df_code") %></td><td><%# Eval("df_Recommend").Equals(true) ? "推荐" : "" %></td></tr>
    </ItemTemplate></asp:Repeater>
</table>
<asp:Literal ID="LitPageNav" runat="server" />
</body>
</html>
