/*
 * Drives the example shop over HTTP as a browser would: posting the configuration page, checking
 * out, applying at the EC page and following the redirect back. Configure must run before a
 * checkout so the shop holds settings with TestFlagNo and the EC page on Web.StandIn.
 * PayWithSantander returns the Checkout URL carrying the Token, and each fact then fetches it to
 * see whether an order was placed.
 */
using Xunit;

namespace Minovia.Tests
{
    // Configuring, checking out, applying at Santander and coming back, over HTTP: the example shop as the host, with the Santander stand-in.
    public class ShopTests
    {
        private const string Config = Web.Shop + "Config.aspx";
        private const string Checkout = Web.Shop + "Checkout.aspx";
        /// <summary>
        /// The confirmation page lists the placed order; the cancel fact compares it before and
        /// after paying.
        /// </summary>
        private const string Confirmation = Web.Shop + "Templates/Sample/Pages/CheckoutConfirmationStep.aspx?success=true";

        private static Reply Configure()
        {
            return Web.PostBack(Config, "Santander$TestFlag", "TestFlagNo", "Santander$StoreIdText", "1234", "Santander$MerchantNumberText", "42",
                "Santander$CurrencyText", "SEK", "Santander$UserIdText", "shop", "Santander$UserPasswordText", "secret",
                "Santander$ECWebSiteText", Web.StandIn + "EC.aspx", "Santander$CertificateName", "", "Save", "Save");
        }

        // Checks out the amount and applies at the EC page; returns where the stand-in sends the customer back.
        private static string PayWithSantander(string amount, string button)
        {
            var toSantander = Web.PostBack(Checkout, "Amount", amount, "CheckOut", "Pay with Santander");
            // Checking out must redirect to the EC page with a Token in the query, not render a
            // page.
            Assert.StartsWith(Web.StandIn + "EC.aspx?Token=", toSantander.Location);
            var back = Web.Apply(toSantander.Location, button).Location;
            Assert.StartsWith(Checkout + "?Token=", back);
            return back;
        }

        [Fact]
        public void SavedConfigurationIsShownAgain()
        {
            Assert.Contains("Saved.", Configure().Body);

            var page = Web.Get(Config).Body;
            Assert.Contains("value=\"TestFlagNo\" checked", page);
            Assert.Contains("value=\"1234\" name=\"Santander$StoreIdText\"", page);
            Assert.Contains("value=\"" + Web.StandIn + "EC.aspx\" name=\"Santander$ECWebSiteText\"", page);
        }

        [Fact]
        public void SignedApplicationPlacesTheOrder()
        {
            Configure();
            var back = Web.Get(PayWithSantander("1234.50", "Sign"));
            Assert.Equal(302, back.Status);
            Assert.EndsWith("/Templates/Sample/Pages/CheckoutConfirmationStep.aspx?success=true", back.Location);

            var order = Web.Get(Confirmation).Body;
            Assert.Contains("total 1234.50, payment Processed", order);
            Assert.Matches("Santander authorization code [0-9A-F]{8}", order);
        }

        [Fact]
        public void CancelledApplicationPlacesNoOrder()
        {
            Configure();
            // Read before paying, so that the cancelled checkout can be shown to leave this page
            // unchanged.
            var before = Web.Get(Confirmation).Body;
            var back = Web.Get(PayWithSantander("99", "Cancel"));
            Assert.Contains("Santander transaction failed.", back.Body);
            Assert.Equal(before, Web.Get(Confirmation).Body);
        }
    }
}
