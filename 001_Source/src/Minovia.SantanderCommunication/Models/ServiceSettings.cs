/*
 * Configuration passed to a service facade's constructor. The facades read StoreID, Currency,
 * MerchantNumber, UserId, UserPassword and CertificateName from it when building requests, SOAP
 * headers and the certificate lookup.
 */
namespace Minovia.SantanderCommunication.Models
{
    public class ServiceSettings
    {
        public string StoreID { set; get; }
        public string StoreIdentifier { set; get; }
        public string Currency { set; get; }
        public string MerchantNumber { set; get; }
        public string UserId { set; get; }
        public string UserPassword { set; get; }
        public string ECWebSiteUrl { set; get; }
        public bool IsTestService { set; get; }
        /// <summary>
        /// Must equal the certificate's FriendlyName exactly, or no client certificate and header
        /// are attached.
        /// </summary>
        public string CertificateName { set; get; }
    }
}
