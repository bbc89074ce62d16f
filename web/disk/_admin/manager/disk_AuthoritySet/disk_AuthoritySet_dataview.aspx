<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_AuthoritySet_disk_AuthoritySet_dataview" %>
