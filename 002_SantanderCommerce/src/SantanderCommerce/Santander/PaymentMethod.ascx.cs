/*
 * Checkout control for the Santander option. During order placement, PreProcess first tests the
 * service connection with the cart id. It then requests a token for the cart total and returns a
 * SantanderPayment carrying the amount, the billing address and the token, which the gateway's
 * ProcessPayment uses for its redirect. When the shopper returns with a Token query parameter,
 * Page_Load hands that token to a new gateway to complete the order.
 */
using System;
using Minovia.SantanderCommerce.BL;
using Minovia.SantanderCommerce.Santander.Orders;
using Minovia.SantanderCommerce.Plugins;
using Minovia.SantanderCommunication.Models;
using EPiServer.Logging.Compatibility;
using Mediachase.Commerce.Core;
using Mediachase.Commerce.Orders;
using Mediachase.Commerce.Orders.Dto;
using Mediachase.Commerce.Orders.Exceptions;
using Mediachase.Commerce.Orders.Managers;
using Mediachase.Commerce.Website;
using Mediachase.Commerce.Website.BaseControls;
using Mediachase.Commerce.Website.Helpers;

namespace Minovia.SantanderCommerce.Santander
{
    public class PaymentMethod : BaseStoreUserControl, IPaymentOption

    {
        /// <summary>
        /// Uses the gateway's type as the logger category, so these entries appear under the
        /// gateway's logger.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(typeof(SantanderPaymentGateway));

        private void Page_Load(object sender, EventArgs e)
        {
            // Runs only on requests that carry a Token query parameter, that is, on the return
            // from the external site.
            if (!TokenIdIsEmpty)
            {
                var santanderGateway = new SantanderPaymentGateway();
                santanderGateway.ProcessSantanderPayment(TokenId);
            }
        }
        
        public string GetErrorMessage()
        {
            return "Please fix your error please.";
        }

        public string TokenId
        {
            get
            {
                // A missing parameter yields null; TokenIdIsEmpty treats null and "" alike.
                return Convert.ToString(Page.Request.QueryString["Token"]);
            }
        }
        public bool TokenIdIsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(TokenId);
            }
        }

        private static decimal GetCartAmount(CartHelper cart)
        {
            return cart.OrderForm.Total;
        }

        public bool ValidateData()
        {
            // Validates only the controls in the validation group named by this control's ID.
            Page.Validate(ID);
            return Page.IsValid;
        }

        public Payment PreProcess(OrderForm form)
        {
            var service = Helper.GetService();
            var cartHelper = new CartHelper(Cart.DefaultName);
            _logger.InfoFormat("Preprocess - TestConnection");
            var testResult = service.TestConnection(cartHelper.Cart.Id.ToString());
            // Any nonzero code reports the error and throws, so no payment is created.
            if (testResult.ResultCode != 0)
            {
                ErrorManager.GenerateError("Test connection failed. " + testResult.ResultMessage);
                throw new OrderException("Test connection failed. " + testResult.ResultMessage);
            }

            _logger.InfoFormat("Preprocess");
            var payment = new SantanderPayment();
            // The token is requested for the cart total and tied to the cart id; the same total is
            // stored as the payment amount below.
            var tokenId = service.GetToken(GetCartAmount(cartHelper), cartHelper.Cart.Id.ToString());
            if (string.IsNullOrEmpty(tokenId))
            {
                ErrorManager.GenerateError("Payment initialization error.");
                throw new OrderException("Token cannot be retrieved!");
            }
            payment.BillingAddressId = form.BillingAddressId;
            payment.Amount = GetCartAmount(cartHelper);
            payment.SantanderTokenId = tokenId;

            return payment;
        }

        /// <summary>
        /// Nothing remains to do here; completion happens on the return request through Page_Load.
        /// </summary>
        public bool PostProcess(OrderForm orderForm)
        {
            _logger.InfoFormat("PostProcess");
            return true;
        }
    }
}
