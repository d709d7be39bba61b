// Web-service proxy for Santander's OFS service (test), written as wsdl.exe writes one,
// with only the members that TestService uses.
namespace Minovia.SantanderCommunication.OFSTest {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.Web.Services.WebServiceBindingAttribute(Name="OFSSoap", Namespace="http://ofs.gemoneybank.se/")]
    public partial class OFS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Header sent with both calls through each method's SoapHeaderAttribute. It is a separate
        /// type from the production proxy's header even though the members match, so a header built
        /// for one proxy cannot be assigned to the other.
        /// </summary>
        public SecureIntegrationTransaction SecureIntegrationTransactionValue;
        
        public OFS() {
            // The setting key keeps the GECommunication name. Web.UseStandIn in the tests writes
            // this key as well as the production one, so both proxies reach the same service.
            this.Url = global::Minovia.SantanderCommunication.Properties.Settings.Default.Minovia_GECommunication_OFSTest_OFS;
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecureIntegrationTransactionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ofs.gemoneybank.se/GetToken", RequestNamespace="http://ofs.gemoneybank.se/", ResponseNamespace="http://ofs.gemoneybank.se/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetTokenResponse GetToken(GetTokenRequest request) {
            // Invoke posts the wrapped GetToken element to Url and returns the outputs in order;
            // results[0] is the response object.
            object[] results = this.Invoke("GetToken", new object[] {
                        request});
            return ((GetTokenResponse)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecureIntegrationTransactionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ofs.gemoneybank.se/GetResult", RequestNamespace="http://ofs.gemoneybank.se/", ResponseNamespace="http://ofs.gemoneybank.se/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetResultResponse GetResult(GetResultRequest request) {
            object[] results = this.Invoke("GetResult", new object[] {
                        request});
            return ((GetResultResponse)(results[0]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://ofs.gemoneybank.se/", IsNullable=false)]
    public partial class SecureIntegrationTransaction : System.Web.Services.Protocols.SoapHeader {
        public string BaseTransactionId;
        public SenderId SenderId;
        public Country Country;
        /// <summary>
        /// Wrapped as an Authentication element with one Login child per entry.
        /// </summary>
        public Login[] Authentication;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public partial class SenderId {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IdType Type;
        /// <summary>
        /// Type is written only when this is true, so with the default false even the Store value
        /// is dropped.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified;
        /// <summary>
        /// Value is the element's text, not a child element.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public partial class Login {
        public string Identity;
        public string Password;
        public IdentificationType IdentificationType;
        /// <summary>
        /// IdentificationType is serialized only when this is set, and AuthorizationType only when
        /// its own flag is set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdentificationTypeSpecified;
        public AuthorizationType AuthorizationType;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AuthorizationTypeSpecified;
    }
    
    /// <summary>
    /// Each enum here has one member, so the zero default is already the only value.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public enum IdType {
        Store,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public enum Country {
        SE,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public enum IdentificationType {
        UserAndPassword,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public enum AuthorizationType {
        Store,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public partial class GetTokenRequest {
        /// <summary>
        /// Unlike the production request, this one has no CampaignCode, so no campaign can be sent
        /// through this proxy.
        /// </summary>
        public string StoreId;
        public string StoreIdentifier;
        /// <summary>
        /// Written with invariant formatting by XmlSerializer, for example 1234.50.
        /// </summary>
        public decimal PurchaseAmount;
        public string Currency;
        public string MerchantNumber;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public partial class GetTokenResponse {
        public string Token;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public partial class GetResultRequest {
        public string Token;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ofs.gemoneybank.se/")]
    public partial class GetResultResponse {
        /// <summary>
        /// A ResultCode element absent from the response leaves 0, the code the tests read as a
        /// signed application.
        /// </summary>
        public int ResultCode;
        public string SSN;
        public string FirstName;
        public string LastName;
        public string Address;
        public string PostCode;
        public string City;
        public string AuthorizationCode;
        public string CampaignCode;
        /// <summary>
        /// Here a string, so the limit arrives as text rather than a number, while the production
        /// proxy declares it decimal.
        /// </summary>
        public string CreditLimit;
        public decimal PurchaseAmount;
        public string Currency;
    }
}
