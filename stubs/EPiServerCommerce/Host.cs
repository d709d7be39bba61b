// Stand-in for EPiServer Commerce (the host program): its site and customer context, logging, error page,
// storefront and Commerce Manager control bases, in memory for the app domain.
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using Mediachase.Commerce.Orders;

namespace EPiServer
{
    public static class UriSupport
    {
        public static string AddQueryString(string url, string name, string value)
        {
            return url + (url.Contains("?") ? "&" : "?") + name + "=" + HttpUtility.UrlEncode(value);
        }
    }
}

namespace EPiServer.Logging.Compatibility
{
    public interface ILog
    {
        void InfoFormat(string format, params object[] args);

        void ErrorFormat(string format, params object[] args);
    }

    public static class LogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new ConsoleLog { Name = type.FullName };
        }

        private class ConsoleLog : ILog
        {
            public string Name { set; get; }

            /// <summary>
            /// Lines go to standard error here, while EPiServer sends them through its configured
            /// logging provider.
            /// </summary>
            public void InfoFormat(string format, params object[] args)
            {
                Console.Error.WriteLine("INFO " + Name + ": " + string.Format(format, args));
            }

            public void ErrorFormat(string format, params object[] args)
            {
                Console.Error.WriteLine("ERROR " + Name + ": " + string.Format(format, args));
            }
        }
    }
}

namespace Mediachase.Commerce.Core
{
    public class SiteContext
    {
        public static SiteContext Current { get; } = new SiteContext();

        public string LanguageName
        {
            get
            {
                return CultureInfo.CurrentUICulture.Name;
            }
        }
    }
}

namespace Mediachase.Commerce.Customers
{
    public class CustomerContext
    {
        public static CustomerContext Current { get; } = new CustomerContext();

        /// <summary>
        /// One id is made per app domain and shared by every request here, while in EPiServer
        /// Commerce it follows the current visitor.
        /// </summary>
        public Guid CurrentContactId { get; } = Guid.NewGuid();

        public CustomerContact CurrentContact { get; } = new CustomerContact();
    }

    public class CustomerContact
    {
        public DateTime? LastOrder { set; get; }

        /// <summary>
        /// Nothing is stored in this stub, while EPiServer Commerce writes the contact's changes to
        /// its database.
        /// </summary>
        public void SaveChanges()
        {
        }
    }
}

namespace Mediachase.Commerce.Website
{
    public static class ErrorManager
    {
        // The host shows its failure page with the message.
        public static void GenerateError(string message)
        {
            throw new Exception(message);
        }
    }

    public interface IPaymentOption
    {
        bool ValidateData();

        Payment PreProcess(OrderForm form);

        bool PostProcess(OrderForm orderForm);
    }
}

namespace Mediachase.Commerce.Website.BaseControls
{
    public class BaseStoreUserControl : UserControl
    {
    }
}

namespace Mediachase.Commerce.Plugins.Payment
{
    public abstract class AbstractPaymentGateway
    {
        public abstract bool ProcessPayment(Orders.Payment payment, ref string message);
    }
}

namespace Mediachase.Web.Console.BaseClasses
{
    public class OrderBaseUserControl : UserControl
    {
    }
}

namespace Mediachase.Web.Console.Interfaces
{
    public interface IGatewayControl
    {
        string ValidationGroup { set; get; }

        void LoadObject(object dto);

        void SaveChanges(object dto);
    }
}
