<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Notice_disk_Notice_dataview" %>
