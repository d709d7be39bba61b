// Stand-in for Santander's OFS web service and its EC website (the bank's side): the web service
// and the applications that the EC page (EC.aspx) decides, kept in memory for the app domain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;
using Minovia.SantanderCommunication.OFS;

namespace Minovia.SantanderStandIn
{
    public static class Bank
    {
        private static readonly Dictionary<string, GetResultResponse> applications = new Dictionary<string, GetResultResponse>();

        public static string Setting(string name)
        {
            return WebConfigurationManager.AppSettings[name];
        }

        public static string NewToken(GetTokenRequest request)
        {
            var token = Guid.NewGuid().ToString("N");
            lock (applications)
            {
                applications[token] = new GetResultResponse { ResultCode = 200, PurchaseAmount = request.PurchaseAmount, Currency = request.Currency, CampaignCode = request.CampaignCode };
            }
            return token;
        }

        public static GetResultResponse Find(string token)
        {
            lock (applications)
            {
                GetResultResponse application;
                return token != null && applications.TryGetValue(token, out application) ? application : null;
            }
        }

        // Sign: approved within the credit limit, else denied; Cancel: user abort.
        public static void Decide(GetResultResponse result, bool sign, string ssn, string firstName, string lastName, string address, string postCode, string city)
        {
            var creditLimit = decimal.Parse(Setting("CreditLimit"));
            result.ResultCode = !sign ? 207 : result.PurchaseAmount <= creditLimit ? 0 : 211;
            if (result.ResultCode == 207)
                return;
            result.SSN = ssn;
            result.FirstName = firstName;
            result.LastName = lastName;
            result.Address = address;
            result.PostCode = postCode;
            result.City = city;
            if (result.ResultCode == 0)
            {
                result.AuthorizationCode = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                result.CreditLimit = creditLimit;
            }
        }
    }

    [WebService(Namespace = "http://ofs.gemoneybank.se/")]
    public class OFSStandIn : WebService
    {
        public SecureIntegrationTransaction SecureIntegrationTransactionValue;

        private bool Authorized
        {
            get
            {
                var header = SecureIntegrationTransactionValue;
                return header != null && header.Authentication != null && header.Authentication.Any(l => l.Identity == Bank.Setting("UserId") && l.Password == Bank.Setting("UserPassword"));
            }
        }

        [WebMethod, SoapHeader("SecureIntegrationTransactionValue")]
        public int TestConnection(TestConnectionRequest request)
        {
            return Authorized && request.StoreId == Bank.Setting("StoreId") ? 0 : 300;
        }

        [WebMethod, SoapHeader("SecureIntegrationTransactionValue")]
        public GetTokenResponse GetToken(GetTokenRequest request)
        {
            return new GetTokenResponse { Token = Authorized && request.StoreId == Bank.Setting("StoreId") ? Bank.NewToken(request) : string.Empty };
        }

        [WebMethod, SoapHeader("SecureIntegrationTransactionValue")]
        public GetResultResponse GetResult(GetResultRequest request)
        {
            if (!Authorized)
                return new GetResultResponse { ResultCode = 300 };
            var application = Bank.Find(request.Token);
            return application ?? new GetResultResponse { ResultCode = 110 };
        }
    }
}
