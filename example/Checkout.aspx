<%-- The storefront's checkout, as the host runs it with the Santander payment option; Santander returns the customer here. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="System.Globalization" %>
<%@ Import Namespace="System.Threading" %>
<%@ Import Namespace="Mediachase.Commerce.Core" %>
<%@ Import Namespace="Mediachase.Commerce.Orders" %>
<%@ Import Namespace="Mediachase.Commerce.Orders.Managers" %>
<%@ Import Namespace="Mediachase.Commerce.Website" %>
<%@ Import Namespace="Mediachase.Commerce.Website.Helpers" %>
<%@ Import Namespace="Minovia.SantanderCommerce.Plugins" %>
<script runat="server">
    IPaymentOption santander;

    void Page_Init(object sender, EventArgs e)
    {
        var control = LoadControl("~/Santander/PaymentMethod.ascx");
        control.ID = "Santander";
        Holder.Controls.Add(control);
        santander = (IPaymentOption)control;
    }

    void CheckOut_Click(object sender, EventArgs e)
    {
        try
        {
            var form = new CartHelper(Cart.DefaultName).OrderForm;
            form.Total = decimal.Parse(Amount.Text, CultureInfo.InvariantCulture);
            if (!santander.ValidateData())
                return;
            var payment = santander.PreProcess(form);
            payment.PaymentMethodId = PaymentManager.GetPaymentMethodBySystemName("Santander", SiteContext.Current.LanguageName).PaymentMethod[0].PaymentMethodId;
            form.Payments.Clear();
            form.Payments.Add(payment);
            string message = null;
            new SantanderPaymentGateway().ProcessPayment(payment, ref message);
        }
        catch (ThreadAbortException)
        {
            throw;
        }
        catch (Exception error)
        {
            Message.Text = error.Message;
        }
    }
</script>
<html>
<body>
<form runat="server">
    <h1>Checkout</h1>
    <asp:PlaceHolder ID="Holder" runat="server" />
    <p>Amount <asp:TextBox ID="Amount" runat="server" /></p>
    <asp:Button ID="CheckOut" runat="server" Text="Pay with Santander" OnClick="CheckOut_Click" />
    <p><asp:Label ID="Message" runat="server" /></p>
</form>
</body>
</html>
