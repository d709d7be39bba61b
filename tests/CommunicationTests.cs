/*
 * Calls TestService and ProdService directly against the OFS.asmx service at Web.StandIn and
 * checks the CreditInformation they return. Settings redirects the web references before building
 * the ServiceSettings, so each test gets its service through it. The facts trace a signed
 * application through Web.Apply, a token whose application was never started, a wrong password and
 * a token that was never issued.
 */
using Minovia.SantanderCommunication.Facade;
using Minovia.SantanderCommunication.Models;
using Xunit;

namespace Minovia.Tests
{
    // The communication library against the Santander stand-in; Mono's store certificates have an empty friendly name.
    public class CommunicationTests
    {
        internal static ServiceSettings Settings(string password = "secret")
        {
            Web.UseStandIn();
            return new ServiceSettings { StoreID = "1234", MerchantNumber = "42", Currency = "SEK", UserId = "shop", UserPassword = password, CertificateName = "" };
        }

        [Fact]
        public void TestServiceGivesTheSignedApplication()
        {
            var service = new TestService(Settings());
            var token = service.GetToken(1234.50m, "order-1");
            Assert.False(string.IsNullOrEmpty(token));

            // Signs at the EC page between GetToken and GetResult. Without this step GetResult
            // reports 200, as the next fact shows for ProdService.
            Web.Apply(Web.StandIn + "EC.aspx?Token=" + token, "Sign");

            var result = service.GetResult(token);
            Assert.Equal(0, result.ResultCode);
            Assert.Equal(new[] { "198001011234", "Anna", "Svensson", "Storgatan 1", "11122", "Stockholm" }, new[] { result.SSN, result.FirstName, result.LastName, result.Address, result.PostCode, result.City });
            Assert.False(string.IsNullOrEmpty(result.AuthorizationCode));
            Assert.Equal(50000m, result.CreditLimit);
            Assert.Equal(1234.50m, result.PurchaseAmount);
        }

        [Fact]
        public void ProdServiceConnectsAndReportsAnApplicationNotStarted()
        {
            var service = new ProdService(Settings());
            Assert.Equal(0, service.TestConnection("order-2").ResultCode);

            var result = service.GetResult(service.GetToken(100m, "order-2"));
            Assert.Equal(200, result.ResultCode);
            Assert.Equal("User Abort before first page is shown", result.ResultMessage);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var service = new ProdService(Settings("wrong"));
            var result = service.TestConnection("order-3");
            Assert.Equal(300, result.ResultCode);
            Assert.Equal("Authorization failed", result.ResultMessage);
            // A refused token request yields an empty or null token instead of an exception.
            Assert.True(string.IsNullOrEmpty(service.GetToken(100m, "order-3")));
        }

        [Fact]
        public void UnknownTokenIsAnErrorInRequestData()
        {
            // "unknown" was never issued, so GetResult reports 110 rather than throwing.
            var result = new TestService(Settings()).GetResult("unknown");
            Assert.Equal(110, result.ResultCode);
            Assert.Equal("Error in request data", result.ResultMessage);
        }
    }
}
