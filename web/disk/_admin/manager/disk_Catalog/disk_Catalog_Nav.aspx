<%@ Page Language="C#" AutoEventWireup="true" Inherits="disk__admin_manager_disk_Catalog_disk_Catalog_Nav" %>
