<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PaymentMethod.ascx.cs" Inherits="Minovia.SantanderCommerce.Santander.PaymentMethod" %>
