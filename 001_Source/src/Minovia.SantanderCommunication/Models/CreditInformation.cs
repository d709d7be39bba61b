/*
 * Result object handed back by both service facades. ResultCode is the service code, or -1 when
 * the facade caught an exception. ResultMessage is the matching text. The remaining properties
 * carry applicant and credit details copied from the service's result response.
 */
namespace Minovia.SantanderCommunication.Models
{
    public class CreditInformation
    {
        public int ResultCode { set; get; }
        public string ResultMessage { set; get; }
        public string SSN { set; get; }
        public string FirstName { set; get; }
        public string LastName { set; get; }
        public string Address { set; get; }
        public string PostCode { set; get; }
        public string City { set; get; }
        public string AuthorizationCode { set; get; }
        public string CampaignCode { set; get; }
        public decimal CreditLimit { set; get; }
        public decimal PurchaseAmount { set; get; }
        public string Currency { set; get; }
    }
}
