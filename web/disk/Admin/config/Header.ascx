<%@ Control Language="C#" AutoEventWireup="true" Inherits="disk_Admin_config_Header" %>
<div style="background:#e8eef7;border-bottom:1px solid #99bbe8;padding:6px;margin-bottom:8px">
    <b>教学资源网盘</b>
    <a href="/disk/Admin/web/index.aspx">首页</a>
    <asp:Literal ID="litAuthoritySet" runat="server" Visible="false"> | <a href="/disk/Admin/AuthoritySet/disk_AuthoritySet_List.aspx">权限集管理</a></asp:Literal>
    <asp:Literal ID="litUser" runat="server" Visible="false"> | <a href="/disk/Admin/user/disk_user_List.aspx">用户管理</a></asp:Literal>
    <asp:Literal ID="litCatalog" runat="server" Visible="false"> | <a href="/disk/Admin/Catalog/disk_Catalog_List.aspx">目录管理</a></asp:Literal>
    <asp:Literal ID="litResourceFileInsert" runat="server" Visible="false"> | <a href="/disk/Admin/ResourceFile/disk_recourceFile_Insert.aspx">上传资源</a></asp:Literal>
    <asp:Literal ID="litResourceFile" runat="server" Visible="false"> | <a href="/disk/Admin/ResourceFile/disk_recourceFile_List.aspx">资源管理</a></asp:Literal>
    <asp:Literal ID="litResourceScore" runat="server" Visible="false"> | <a href="/disk/Admin/ResourceScore/disk_rescourceScore_List.aspx">评分管理</a></asp:Literal>
    <asp:Literal ID="litResourceComment" runat="server" Visible="false"> | <a href="/disk/Admin/ResourceComment/disk_resourceComment_List.aspx">评论管理</a></asp:Literal>
    <asp:Literal ID="litNotice" runat="server" Visible="false"> | <a href="/disk/Admin/notice/disk_notice_List.aspx">公告管理</a></asp:Literal>
    <asp:Literal ID="litBackUp" runat="server" Visible="false"> | <a href="/disk/Admin/web/backup.aspx">数据备份</a></asp:Literal>
    <span style="float:right">当前用户：<asp:Label ID="labName" runat="server" />
        <a href="/disk/Admin/passEdit.aspx">修改密码</a> <a href="/disk/Admin/Exit.aspx">退出</a></span>
</div>
