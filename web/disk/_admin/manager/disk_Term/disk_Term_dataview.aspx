<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Term_disk_Term_dataview" %>
