namespace Minovia.SantanderCommerce.Santander
{
    public partial class ConfigurePayment
    {
        protected global::System.Web.UI.WebControls.RadioButton TestFlagYes;

        protected global::System.Web.UI.WebControls.RadioButton TestFlagNo;

        protected global::System.Web.UI.WebControls.TextBox CertificateName;

        protected global::System.Web.UI.WebControls.TextBox ECWebSiteText;

        protected global::System.Web.UI.WebControls.TextBox StoreIdText;

        protected global::System.Web.UI.WebControls.TextBox MerchantNumberText;

        protected global::System.Web.UI.WebControls.TextBox CurrencyText;

        protected global::System.Web.UI.WebControls.TextBox UserIdText;

        protected global::System.Web.UI.WebControls.TextBox UserPasswordText;
    }
}
