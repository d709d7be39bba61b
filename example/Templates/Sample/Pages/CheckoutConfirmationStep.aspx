<%-- The storefront's confirmation page: the order just placed. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="Mediachase.Commerce.Customers" %>
<%@ Import Namespace="Mediachase.Commerce.Orders" %>
<%@ Import Namespace="Minovia.SantanderCommerce.Santander.Orders" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        var order = OrderContext.Current.GetMostRecentPurchaseOrder(CustomerContext.Current.CurrentContactId);
        if (order == null)
        {
            Summary.Text = "No order has been placed.";
            return;
        }
        var payment = (SantanderPayment)order.OrderForms[0].Payments[0];
        Summary.Text = string.Format("Order of {0}: total {1}, payment {2}, Santander authorization code {3}.",
            order.Created, order.Total, payment.Status, payment.SantanderAuthorizationCode);
    }
</script>
<html>
<body>
    <h1><%= Request.QueryString["success"] == "true" ? "Thank you for your order" : "Your order" %></h1>
    <p><asp:Label ID="Summary" runat="server" /></p>
</body>
</html>
