<%-- Commerce Manager's payment method page, as the host shows it: the Santander configuration control. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="Mediachase.Commerce.Core" %>
<%@ Import Namespace="Mediachase.Commerce.Orders.Dto" %>
<%@ Import Namespace="Mediachase.Commerce.Orders.Managers" %>
<%@ Import Namespace="Mediachase.Web.Console.Interfaces" %>
<script runat="server">
    IGatewayControl configuration;

    static PaymentMethodDto SantanderPaymentMethod()
    {
        var dto = PaymentManager.GetPaymentMethodBySystemName("Santander", SiteContext.Current.LanguageName);
        if (dto == null)
        {
            dto = new PaymentMethodDto();
            dto.PaymentMethod.AddPaymentMethodRow(Guid.NewGuid(), "Santander");
        }
        return dto;
    }

    void Page_Init(object sender, EventArgs e)
    {
        var control = LoadControl("~/Santander/ConfigurePayment.ascx");
        control.ID = "Santander";
        Holder.Controls.Add(control);
        configuration = (IGatewayControl)control;
        if (!IsPostBack)
            configuration.LoadObject(SantanderPaymentMethod());
    }

    void Save_Click(object sender, EventArgs e)
    {
        var dto = SantanderPaymentMethod();
        configuration.SaveChanges(dto);
        PaymentManager.SavePayment(dto);
        Message.Text = "Saved.";
    }
</script>
<html>
<body>
<form runat="server">
    <h1>Payment method: Santander</h1>
    <asp:PlaceHolder ID="Holder" runat="server" />
    <asp:Button ID="Save" runat="server" Text="Save" OnClick="Save_Click" />
    <asp:Label ID="Message" runat="server" />
</form>
</body>
</html>
