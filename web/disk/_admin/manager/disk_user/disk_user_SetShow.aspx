<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_user_disk_user_SetShow" %>
