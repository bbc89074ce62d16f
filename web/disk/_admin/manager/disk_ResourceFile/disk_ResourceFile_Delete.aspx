<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_ResourceFile_disk_ResourceFile_Delete" %>
