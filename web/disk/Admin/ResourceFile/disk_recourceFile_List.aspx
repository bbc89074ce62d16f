<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk_Admin_ResourceFile_disk_recourceFile_List" %>
<%@ Register Src="~/disk/Admin/config/Header.ascx" TagName="Header" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>资源管理</title>
    <link rel="stylesheet" type="text/css" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script type="text/javascript" src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script type="text/javascript">
        function done(d) { alert(d.data); location.reload(); }
        function del(id) { if (confirm('确定删除该资源及其文件？')) $.getJSON('disk_recourceFile_List.aspx', { deleteid: id }, done); }
        function delFile(id) { if (confirm('确定只删除该资源的文件？')) $.getJSON('disk_recourceFile_List.aspx', { deleteFile: id }, done); }
        function delSelect() {
            var ids = $('input[name=chk]:checked').map(function () { return this.value; }).get();
            if (ids.length == 0) { alert('请选择要删除的资源！'); return; }
            if (confirm('确定删除选中的资源？')) $.getJSON('disk_recourceFile_List.aspx', { deleteselect: ids.join(',') }, function (d) { alert('已删除' + d.data + '项！'); location.reload(); });
        }
        function doSearch() {
            location.href = 'disk_recourceFile_List.aspx?' + $.param({ df_name: $('#df_name').val(), df_user: $('#df_user').val(), df_code: $('#df_code').val(),
                catalog: $('#catalog').combotree('getValues').join(','), df_Recommend: $('#df_Recommend').prop('checked') });
        }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <uc1:Header ID="Header1" runat="server" />
    <div>
        名称：<input id="df_name" type="text" value="<%= Server.HtmlEncode(Request["df_name"] ?? "") %>" />
        上传人：<input id="df_user" type="text" value="<%= Server.HtmlEncode(Request["df_user"] ?? "") %>" />
        编号：<input id="df_code" type="text" value="<%= Server.HtmlEncode(Request["df_code"] ?? "") %>" />
        目录：<input id="catalog" class="easyui-combotree" style="width:200px" value="<%= Server.HtmlEncode(Request["catalog"] ?? "") %>"
            data-options="url:'/disk/_admin/manager/disk_Catalog/disk_Catalog_Tree.aspx',method:'get',multiple:true,separator:','" />
        <label><input id="df_Recommend" type="checkbox" <%= Request["df_Recommend"] == "true" ? "checked=\"checked\"" : "" %> />推荐</label>
        <input type="button" value="查询" onclick="doSearch()" />
        <asp:Literal ID="litrfInsert" runat="server" Visible="false"><a href="disk_recourceFile_Insert.aspx">上传资源</a></asp:Literal>
        <asp:Literal ID="litrfDeleteList" runat="server" Visible="false"><input type="button" value="删除选中" onclick="delSelect()" /></asp:Literal>
    </div>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th></th><th>序号</th><th>资源名称</th><th>目录</th><th>上传人</th><th>大小(字节)</th><th>编号</th><th>上传时间</th><th>推荐</th><th>操作</th></tr>
        <asp:Repeater ID="rpt_index" runat="server" EnableViewState="false"><ItemTemplate>
        <tr><td><input type="checkbox" name="chk" value="<%# Eval("df_id") %>" /></td><td><%# Eval("df_index") %></td>
            <td><a href="disk_Down.aspx?id=<%# Eval("df_id") %>"><%# Eval("df_name") %></a></td>
            <td><%# Eval("dc_name") %></td><td><%# Eval("ur_name") %></td><td><%# Eval("df_size") %></td><td><%# Eval("df_code") %></td>
            <td><%# Eval("df_cdate") %></td><td><%# Eval("df_Recommend").Equals(true) ? "是" : "否" %></td>
            <td><%# Eval("df_path").ToString() != "" ? "<a href=\"" + Eval("df_path") + "\">下载</a>" : "" %>
                <%# rfEdit ? "<a href=\"disk_recourceFile_Edit.aspx?id=" + Eval("df_id") + "\">修改</a>" : "" %>
                <%# rfDelete ? "<a href=\"javascript:del('" + Eval("df_id") + "')\">删除</a> <a href=\"javascript:delFile('" + Eval("df_id") + "')\">删除文件</a>" : "" %></td></tr>
        </ItemTemplate></asp:Repeater>
    </table>
    <asp:Literal ID="LitPageNav" runat="server" />
</form>
</body>
</html>
