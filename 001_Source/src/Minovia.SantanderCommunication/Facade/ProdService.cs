/*
 * Production IService that talks to the generated OFS SOAP proxy for three operations: a
 * connection test, getting a purchase token, and fetching the credit result for that token. Each
 * operation fills a request from the ServiceSettings given at construction, then calls
 * CreateSoapHeader before invoking the proxy. CreateSoapHeader finds a signing certificate in the
 * machine store and attaches it, together with a login header, to the single proxy instance held
 * in a field. State set on that proxy therefore stays between calls. Exceptions are caught and
 * reported as ResultCode -1 with the exception text, or as an empty token.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Minovia.SantanderCommunication.BL;
using Minovia.SantanderCommunication.Interface;
using Minovia.SantanderCommunication.Models;
using Minovia.SantanderCommunication.OFS;

namespace Minovia.SantanderCommunication.Facade
{
    public class ProdService : IService
    {
        #region Private variables

        /// <summary>
        /// Set by the constructor and read on every request for store identity, currency,
        /// credentials and the certificate name.
        /// </summary>
        private ServiceSettings settings;

        //Prod
        private OFS.OFS objOFS = new OFS.OFS();

        #endregion

        #region Service methods

        public ProdService(ServiceSettings serviceSettings)
        {
            settings = serviceSettings;
        }

        /// <summary>
        /// Sends the store ID, with the order number as campaign ID, and translates the returned
        /// int through CommunicationError. On any exception ResultCode is -1 and ResultMessage is
        /// the exception text; the other fields keep their defaults.
        /// </summary>
        public CreditInformation TestConnection(string orderNumber)
        {
            TestConnectionRequest request = new TestConnectionRequest();

            try
            {
                request.StoreId = settings.StoreID;
                request.CampaignId = orderNumber;

                // Must run before the proxy call so the header and client certificate are in
                // place; when no matching certificate is found, the call goes out without them.
                CreateSoapHeader();

                int resultResponse = objOFS.TestConnection(request);
                CommunicationError connectionError = new CommunicationError(resultResponse);

                CreditInformation response = new CreditInformation();
                response.ResultCode = resultResponse;
                response.ResultMessage = connectionError.GetErrorText();
                return response;
            }
            catch (Exception error)
            {
                CreditInformation response = new CreditInformation();
                response.ResultCode = -1;
                response.ResultMessage = error.Message;
                return response;
            }
        }

        /// <summary>
        /// Returns the service token, or an empty string when anything throws, so callers must
        /// treat an empty result as failure; the exception is discarded.
        /// </summary>
        public string GetToken(decimal purchaseAmount, string orderNumber)
        {
            GetTokenRequest request = new GetTokenRequest();
            GetTokenResponse response = new GetTokenResponse();
            try
            {
                request.StoreId = settings.StoreID;
                request.StoreIdentifier = orderNumber;
                // Math.Round's default rounds midpoints to even, e.g. 10.005 becomes 10.00 while
                // 10.015 becomes 10.02.
                request.PurchaseAmount = Math.Round(purchaseAmount, 2);
                request.Currency = settings.Currency;
                request.CampaignCode = string.Empty;
                request.MerchantNumber = settings.MerchantNumber;

                CreateSoapHeader();
                response = objOFS.GetToken(request);

                return response.Token;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Fetches the credit decision for a token obtained from GetToken; failures, including any
        /// raised while mapping the response, become ResultCode -1 with the exception message.
        /// </summary>
        public CreditInformation GetResult(string tokenId)
        {
            GetResultRequest request = new GetResultRequest();
            try
            {
                request.Token = tokenId;

                CreateSoapHeader();
                return CreateResultObject(objOFS.GetResult(request));
            }
            catch (Exception err)
            {
                CreditInformation response = new CreditInformation();
                response.ResultCode = -1;
                response.ResultMessage = err.Message;
                return response;
            }
        }

        /// <summary>
        /// Copies the response fields one to one and adds the CommunicationError text for
        /// ResultCode; CreditLimit is assigned directly here, while TestService parses it from a
        /// string.
        /// </summary>
        private CreditInformation CreateResultObject(GetResultResponse resultResponse)
        {
            CommunicationError errorMessage = new CommunicationError(resultResponse.ResultCode);
            return new CreditInformation
            {
                ResultCode = resultResponse.ResultCode,
                ResultMessage = errorMessage.GetErrorText(),
                SSN = resultResponse.SSN,
                FirstName = resultResponse.FirstName,
                LastName = resultResponse.LastName,
                Address = resultResponse.Address,
                PostCode = resultResponse.PostCode,
                City = resultResponse.City,
                AuthorizationCode = resultResponse.AuthorizationCode,
                CampaignCode = resultResponse.CampaignCode,
                CreditLimit = resultResponse.CreditLimit,
                PurchaseAmount = resultResponse.PurchaseAmount,
                Currency = resultResponse.Currency
            };
        }

        /// <summary>
        /// The sender is the store named by the certificate's friendly name, each call gets a fresh
        /// GUID as transaction ID, and the login carries the user and password from settings. The
        /// *Specified flags must be true, or the XML serializer leaves out the matching enum
        /// values.
        /// </summary>
        private void CreateSoapHeader()
        {
            var selectedCertificate = GetSelectedCertificate();
            // With no matching certificate the method returns before touching the proxy, so any
            // header set by an earlier call stays in place.
            if (selectedCertificate == null)
                return;

            SenderId senderId = new SenderId();
            senderId.TypeSpecified = true;
            senderId.Type = IdType.Store;
            senderId.Value = selectedCertificate.FriendlyName;

            SecureIntegrationTransaction transaction = new SecureIntegrationTransaction();
            transaction.BaseTransactionId = Guid.NewGuid().ToString();
            transaction.SenderId = senderId;
            transaction.Country = Country.SE;

            Login login = new Login();
            login.Identity = settings.UserId;
            login.Password = settings.UserPassword;
            login.IdentificationType = IdentificationType.UserAndPassword;
            login.IdentificationTypeSpecified = true;
            login.AuthorizationType = AuthorizationType.Store;
            login.AuthorizationTypeSpecified = true;

            transaction.Authentication = new Login[] {login};

            // Replaces the process-wide policy, which then applies to every
            // ServicePointManager-based request in the application domain, not just this proxy.
            ServicePointManager.CertificatePolicy = new AcceptAllCertificatesPolicy();

            objOFS.SecureIntegrationTransactionValue = transaction;
            // Runs on every request that finds a certificate, adding another entry to the same
            // proxy's collection each time.
            objOFS.ClientCertificates.Add(selectedCertificate);
            objOFS.PreAuthenticate = true;
        }

        /// <summary>
        /// Returns the first certificate from the LocalMachine Personal store that is currently
        /// time-valid, has non-repudiation key usage and has a FriendlyName exactly equal
        /// (case-sensitive) to settings.CertificateName; otherwise returns null.
        /// </summary>
        private X509Certificate2 GetSelectedCertificate()
        {
            string selectedCertFriendlyName = settings.CertificateName;

            X509Store storeMy = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            // OpenExistingOnly makes Open throw rather than create the store; that exception
            // reaches the catch block of the calling operation.
            storeMy.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection col = storeMy.Certificates; // Contains all certificates in the local machine's Personal store
            // With validOnly false, both Find calls filter only on the given criterion and do not
            // build or verify a chain.
            X509Certificate2Collection storeCertificates = col.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
            X509Certificate2Collection signingCerts = storeCertificates.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.NonRepudiation, false);
            storeMy.Close();

            foreach (var cert in signingCerts)
            {
                if (cert.FriendlyName == selectedCertFriendlyName)
                    return cert;
            }

            return null;
        }

        #endregion
    }
}
