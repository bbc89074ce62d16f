<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_ResourceComment_disk_ResourceComment_dataview" %>
