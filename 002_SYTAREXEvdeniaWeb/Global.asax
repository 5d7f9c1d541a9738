<%@ Application Inherits="SYTAREX.Evdenia.Web.MvcApplication" Language="C#" %>
