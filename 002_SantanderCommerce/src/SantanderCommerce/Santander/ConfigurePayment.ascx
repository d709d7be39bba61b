<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ConfigurePayment.ascx.cs" Inherits="Minovia.SantanderCommerce.Santander.ConfigurePayment" %>
<table>
    <tr>
        <td>Test mode</td>
        <td>
            <asp:RadioButton ID="TestFlagYes" runat="server" GroupName="TestFlag" Text="Yes" />
            <asp:RadioButton ID="TestFlagNo" runat="server" GroupName="TestFlag" Text="No" />
        </td>
    </tr>
    <tr>
        <td><asp:Label runat="server" AssociatedControlID="StoreIdText" Text="Store id" /></td>
        <td><asp:TextBox ID="StoreIdText" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label runat="server" AssociatedControlID="MerchantNumberText" Text="Merchant number" /></td>
        <td><asp:TextBox ID="MerchantNumberText" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label runat="server" AssociatedControlID="CurrencyText" Text="Currency" /></td>
        <td><asp:TextBox ID="CurrencyText" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label runat="server" AssociatedControlID="UserIdText" Text="User id" /></td>
        <td><asp:TextBox ID="UserIdText" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label runat="server" AssociatedControlID="UserPasswordText" Text="User password" /></td>
        <td><asp:TextBox ID="UserPasswordText" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label runat="server" AssociatedControlID="ECWebSiteText" Text="EC website URL" /></td>
        <td><asp:TextBox ID="ECWebSiteText" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label runat="server" AssociatedControlID="CertificateName" Text="Certificate name" /></td>
        <td><asp:TextBox ID="CertificateName" runat="server" /></td>
    </tr>
</table>
