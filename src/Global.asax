<%@ Application Inherits="elnevo.Global" Language="C#" %>
