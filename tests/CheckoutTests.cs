/*
 * Runs the checkout's PreProcess against payment-method settings saved to the commerce payment
 * tables, then checks the resulting payment or error. SaveAndFillCart must run first in each test:
 * it points the web references at Web.StandIn, saves the parameters and returns the cart form with
 * a fixed total and billing address. The three facts cover test mode, production mode with a wrong
 * password, and a payment method saved under a different keyword.
 */
using System;
using Mediachase.Commerce.Orders;
using Mediachase.Commerce.Orders.Dto;
using Mediachase.Commerce.Orders.Managers;
using Mediachase.Commerce.Website.Helpers;
using Minovia.SantanderCommerce.Santander;
using Minovia.SantanderCommerce.Santander.Orders;
using Minovia.SantanderCommunication.Facade;
using Xunit;

namespace Minovia.Tests
{
    // The checkout's PreProcess, with the payment method saved as ConfigurePayment writes it.
    public class CheckoutTests
    {
        /// <summary>
        /// One id shared by every test, so each save writes its rows under the same payment method.
        /// </summary>
        private static readonly Guid PaymentMethodId = Guid.NewGuid();

        private static OrderForm SaveAndFillCart(string systemKeyword, bool testMode, string password)
        {
            Web.UseStandIn();
            var dto = new PaymentMethodDto();
            dto.PaymentMethod.AddPaymentMethodRow(PaymentMethodId, systemKeyword);
            // Flat name and value pairs that the loop below reads two at a time. ServiceMode
            // carries testMode as the text bool.ToString gives, "True" or "False".
            var parameters = new[] { "ServiceMode", testMode.ToString(), "StoreId", "1234", "MerchantNumber", "42", "Currency", "SEK", "UserId", "shop", "UserPassword", password, "ECWebSiteUrl", Web.StandIn + "EC.aspx", "CertName", "" };
            for (var i = 0; i < parameters.Length; i += 2)
            {
                var row = dto.PaymentMethodParameter.NewPaymentMethodParameterRow();
                row.PaymentMethodId = PaymentMethodId;
                row.Parameter = parameters[i];
                row.Value = parameters[i + 1];
                dto.PaymentMethodParameter.Rows.Add(row);
            }
            PaymentManager.SavePayment(dto);

            var form = new CartHelper(Cart.DefaultName).OrderForm;
            // 250.75 is what the first fact expects back as the payment Amount.
            form.Total = 250.75m;
            form.BillingAddressId = "Home";
            return form;
        }

        [Fact]
        public void PreProcessInTestModeGetsATokenForTheCartTotal()
        {
            var payment = (SantanderPayment)new PaymentMethod().PreProcess(SaveAndFillCart("Santander", true, "secret"));

            Assert.Equal(250.75m, payment.Amount);
            Assert.Equal("Home", payment.BillingAddressId);
            // 200 is the code CommunicationTests reads as an application that was never started,
            // which shows the token PreProcess stored is a live one.
            Assert.Equal(200, new TestService(CommunicationTests.Settings()).GetResult(payment.SantanderTokenId).ResultCode);
        }

        [Fact]
        public void PreProcessInProdModeFailsOnTheTestConnection()
        {
            var form = SaveAndFillCart("Santander", false, "wrong");
            var error = Assert.ThrowsAny<Exception>(() => new PaymentMethod().PreProcess(form));
            Assert.Equal("Test connection failed. Authorization failed", error.Message);
        }

        [Fact]
        public void PreProcessWithoutTheSantanderPaymentMethodFails()
        {
            var form = SaveAndFillCart("Other", true, "secret");
            var error = Assert.ThrowsAny<Exception>(() => new PaymentMethod().PreProcess(form));
            Assert.StartsWith("Can't get payment method Dto", error.Message);
        }
    }
}
