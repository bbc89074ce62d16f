<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.disk__admin_manager_disk_ResourceScore_disk_ResourceScore_dataview" %>
