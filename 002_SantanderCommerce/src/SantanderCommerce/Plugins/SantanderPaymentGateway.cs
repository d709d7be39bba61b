/*
 * Drives a redirect-based payment. ProcessPayment sends the browser to the configured external
 * site URL, carrying the payment's token. When the shopper comes back, ProcessSantanderPayment
 * asks the service for that token's result. On result code 0 it finds the cart's Santander
 * payment, records the authorization code and calls ProcessSuccessfulTransaction. That method
 * works inside one transaction scope: it marks the payment processed, runs the CartCheckout
 * workflow, saves a purchase order, updates the contact and deletes the cart, then redirects to
 * the confirmation page. Other outcomes are logged and passed to ErrorManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minovia.SantanderCommerce.BL;
using Minovia.SantanderCommerce.Santander.Orders;
using EPiServer;
using EPiServer.Logging.Compatibility;
using Mediachase.Commerce.Core;
using Mediachase.Commerce.Customers;
using Mediachase.Commerce.Orders;
using Mediachase.Commerce.Orders.Dto;
using Mediachase.Commerce.Orders.Managers;
using Mediachase.Commerce.Plugins.Payment;
using Mediachase.Commerce.Website;
using Mediachase.Commerce.Website.Helpers;
using Mediachase.Data.Provider;
using System.Web;

namespace Minovia.SantanderCommerce.Plugins
{
    public class SantanderPaymentGateway : AbstractPaymentGateway
    {
        [NonSerialized]
        private readonly ILog _logger = LogManager.GetLogger(typeof(SantanderPaymentGateway));
        /// <summary>
        /// Holds the default cart for the lifetime of this gateway object, so every step of one
        /// completion works on the same Cart instance.
        /// </summary>
        private Cart _currentCart = null;
        private Cart CurrentCart
        {
            get
            {
                if (_currentCart == null)
                {
                    _currentCart = new CartHelper(Cart.DefaultName).Cart;
                }
                return _currentCart;
            }
        }

        public override bool ProcessPayment(Payment payment, ref string message)
        {
            // Builds the target as ECWebSiteUrl + "?Token=" + the token stored by PreProcess.
            // Redirect with true ends the response, so the return below is normally not reached.
            HttpContext.Current.Response.Redirect(Helper.GetGEBaseConfig().ECWebSiteUrl + "?Token=" + ((payment as SantanderPayment).SantanderTokenId), true);
            return true;
        }

        public void ProcessSantanderPayment(string returnTokenId)
        {
            // App-relative confirmation page; ProcessSuccessfulTransaction appends success=true to
            // it.
            var acceptUrl = "~/Templates/Sample/Pages/CheckoutConfirmationStep.aspx";
            var service = Helper.GetService();
            var result = service.GetResult(returnTokenId);
            // Result code 0 is the only success value; any other code goes to the failure path
            // with the service's own message.
            if (result.ResultCode == 0)
            {
                // A cart with no order form or no payments returns quietly, with no error
                // reported.
                if (CurrentCart.OrderForms.Count == 0 || CurrentCart.OrderForms[0].Payments.Count == 0)
                {
                    return;
                }

                var payments = CurrentCart.OrderForms[0].Payments.ToArray();

                var santanderPaymentMethod = PaymentManager.GetPaymentMethodBySystemName(Helper.SantanderName, SiteContext.Current.LanguageName);

                // Matches on the PaymentMethodId in the first row of the method's PaymentMethod
                // table; only the first matching payment is used.
                var payment = payments.Where(c => c.PaymentMethodId.Equals(santanderPaymentMethod.PaymentMethod.Rows[0]["PaymentMethodId"])).FirstOrDefault();

                var santanderPayment = payment as SantanderPayment;

                if (santanderPayment == null)
                {
                    return;
                }

                // The returned token must equal the one stored on the cart's payment, so a result
                // is applied only to the payment it was issued for.
                if (santanderPayment.SantanderTokenId == returnTokenId)
                {
                    santanderPayment.AuthorizationCode = result.AuthorizationCode;
                    // The same code goes into both the standard AuthorizationCode field and the
                    // Santander meta field.
                    santanderPayment.SantanderAuthorizationCode = result.AuthorizationCode;
                    santanderPayment.TransactionType = TransactionType.Authorization.ToString();
                    santanderPayment.AcceptChanges();
                    ProcessSuccessfulTransaction(acceptUrl,null,santanderPayment);
                }
                // Reached when the tokens differ; on a match, the redirect at the end of
                // ProcessSuccessfulTransaction ends the response before this line runs.
                ProcessUnSuccessfulTransaction("TokenId was not found!");
            }
            else
            {
                ProcessUnSuccessfulTransaction(result.ResultMessage);
            }
        }

        public void ProcessSuccessfulTransaction(string acceptUrl, string cancelUrl,SantanderPayment santanderPayment)
        {
            var currentCart = CurrentCart;

            //transaction wrapper
            using (TransactionScope tScope = new TransactionScope())
            {
                // The status is set before the workflow and the purchase order save, so both see
                // it.
                currentCart.Status = "Payment completed";

                //mark payment as processed
                PaymentStatusManager.ProcessPayment(santanderPayment);

                // Run the checkout workflow without processing the payment again
                var param = new Dictionary<string, object>();
                param.Add("IsIgnoreProcessPayment", true);
                OrderGroupWorkflowManager.RunWorkflow(currentCart, "CartCheckout", true, param);
          
                // The purchase order's Created time is what becomes the contact's LastOrder below.
                var po = currentCart.SaveAsPurchaseOrder();
                po.AcceptChanges();


                UpdateLastOrderOfCurrentContact(CustomerContext.Current.CurrentContact, po.Created);

                //delete the cart
                currentCart.Delete();
                currentCart.AcceptChanges();

                //accept all data changes
                tScope.Complete();

                //redirect to success page
                acceptUrl = EPiServer.UriSupport.AddQueryString(acceptUrl, "success", "true");
                
            }
            // Issued after the using block has closed the scope, so the redirect follows the
            // commit; acceptUrl now carries success=true.
            HttpContext.Current.Response.Redirect(acceptUrl);
        }


        private void UpdateLastOrderOfCurrentContact(CustomerContact contact, DateTime datetime)
        {
            // An anonymous shopper has no current contact, and then nothing is updated.
            if (contact != null)
            {
                contact.LastOrder = datetime;
                contact.SaveChanges();
            }
        }




        public void ProcessUnSuccessfulTransaction(string errorMessage)
        {
            // Outside an HTTP request the failure is neither logged nor reported.
            if (HttpContext.Current != null)
            {
                _logger.ErrorFormat("Santander transaction failed [{0}]", errorMessage);
                // Display the failure page with the error message
                ErrorManager.GenerateError("Santander transaction failed.");
            }
        }
    }
}
