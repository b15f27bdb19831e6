<%@ Application Codebehind="Global.asax.cs" Inherits="GarbeRel.MvcApplication" Language="C#" %>
