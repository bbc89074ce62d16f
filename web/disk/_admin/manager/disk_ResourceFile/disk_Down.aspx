<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_ResourceFile_disk_Down" %>
<%@ Register Assembly="Stubs" Namespace="Stubs" TagPrefix="stub" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>资源详细</title>
<style type="text/css">.star { cursor: pointer; color: #ccc; font-size: 20px; } .star.on { color: #f90; }</style>
<script type="text/javascript">
    // 星级：显示平均分，点击后把分数写入 hfScore
    function stars(n) {
        var s = document.getElementById('stars').getElementsByTagName('span');
        for (var i = 0; i < s.length; i++) s[i].className = i < n ? 'star on' : 'star';
    }
    function rate(n) { document.getElementById('<%= hfScore.ClientID %>').value = n; stars(n); }
    window.onload = function () {
        var avg = document.getElementById('<%= hfAvgScore.ClientID %>').value;
        document.getElementById('avg').innerHTML = avg;
        stars(Math.round(parseFloat(avg) || 0));
    };
</script>
</head>
<body>
<form id="form1" runat="server">
    <asp:HiddenField ID="hfAvgScore" runat="server" />
    <asp:HiddenField ID="hfDid" runat="server" />
    <asp:HiddenField ID="hfScore" runat="server" />
    <h3><asp:Label ID="labName" runat="server" /></h3>
    <div>目录：<asp:Label ID="labPath" runat="server" /></div>
    <div><asp:Literal ID="litNote" runat="server" /></div>
    <% if (did != string.Empty) { %><div><a href="<%= did %>">下载</a></div><% } %>
    <div>平均评分：<span id="avg"></span>
        <span id="stars"><span class="star" onclick="rate(1)">★</span><span class="star" onclick="rate(2)">★</span><span class="star" onclick="rate(3)">★</span><span class="star" onclick="rate(4)">★</span><span class="star" onclick="rate(5)">★</span></span></div>
    <div>评论：<br /><asp:TextBox ID="txtPj" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></div>
    <asp:Button ID="btnSubmit" runat="server" Text="提交评分与评论" OnClick="btnSubmit_Click" />
    <h4>评论列表</h4>
    <asp:Repeater ID="rptList" runat="server"><ItemTemplate>
        <div><b><%# Eval("ur_name") %></b> <%# Eval("rc_cdate") %><br /><%# Eval("rc_comment") %></div>
    </ItemTemplate></asp:Repeater>
    <stub:Pager ID="PagerButtom" runat="server" PageSize="10" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>
