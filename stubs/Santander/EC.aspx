<%-- Stand-in for Santander's EC website (ECWebSiteUrl): the customer applies for the credit and signs, or cancels. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="Minovia.SantanderStandIn" %>
<script runat="server">
    Minovia.SantanderCommunication.OFS.GetResultResponse application;

    void Page_Load(object sender, EventArgs e)
    {
        application = Bank.Find(Request.QueryString["Token"]);
        Purchase.Text = application == null ? "Unknown token." : "Purchase: " + application.PurchaseAmount + " " + application.Currency;
        ApplicantForm.Visible = application != null && application.ResultCode == 200;
    }

    void Decide(bool sign)
    {
        if (sign && SSN.Text.Trim() == string.Empty)
        {
            Message.Text = "Enter your SSN to sign.";
            return;
        }
        Bank.Decide(application, sign, SSN.Text, FirstName.Text, LastName.Text, Address.Text, PostCode.Text, City.Text);
        Response.Redirect(Bank.Setting("ReturnUrl") + "?Token=" + Request.QueryString["Token"]);
    }

    void Sign_Click(object sender, EventArgs e) { Decide(true); }

    void Cancel_Click(object sender, EventArgs e) { Decide(false); }
</script>
<html>
<body>
<form runat="server">
    <h1>Santander credit application</h1>
    <p><asp:Label ID="Purchase" runat="server" /></p>
    <asp:Panel ID="ApplicantForm" runat="server">
        <p>SSN <asp:TextBox ID="SSN" runat="server" /></p>
        <p>First name <asp:TextBox ID="FirstName" runat="server" /></p>
        <p>Last name <asp:TextBox ID="LastName" runat="server" /></p>
        <p>Address <asp:TextBox ID="Address" runat="server" /></p>
        <p>Postcode <asp:TextBox ID="PostCode" runat="server" /></p>
        <p>City <asp:TextBox ID="City" runat="server" /></p>
        <asp:Button ID="Sign" runat="server" Text="Sign" OnClick="Sign_Click" />
        <asp:Button ID="Cancel" runat="server" Text="Cancel" OnClick="Cancel_Click" />
        <p><asp:Label ID="Message" runat="server" /></p>
    </asp:Panel>
</form>
</body>
</html>
