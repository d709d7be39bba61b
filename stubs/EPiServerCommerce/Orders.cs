// Stand-in for EPiServer Commerce's order system (the host program): carts, order forms, payments, purchase orders
// and their managers, in memory for the app domain; the checkout workflow engine is a plain one that runs nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Mediachase.Commerce.Customers;
using Mediachase.Commerce.Orders;
using Mediachase.MetaDataPlus;
using Mediachase.MetaDataPlus.Configurator;

namespace Mediachase.Commerce.Orders
{
    public enum PaymentType
    {
        Other
    }

    public enum TransactionType
    {
        Authorization
    }

    public class Payment
    {
        private readonly Dictionary<string, object> metaFields = new Dictionary<string, object>();

        /// <summary>
        /// The meta class is ignored here, so the indexer takes any field name; EPiServer Commerce
        /// builds the payment's meta fields from it.
        /// </summary>
        public Payment(MetaClass metaClass)
        {
        }

        public Payment(SerializationInfo info, StreamingContext context)
        {
        }

        public Guid PaymentMethodId { set; get; }
        public decimal Amount { set; get; }
        public string BillingAddressId { set; get; }
        public string AuthorizationCode { set; get; }
        public string TransactionType { set; get; }
        public string Status { set; get; }
        public PaymentType PaymentType { set; get; }
        public string ImplementationClass { set; get; }

        public object this[string name]
        {
            get
            {
                object value;
                return metaFields.TryGetValue(name, out value) ? value : null;
            }
            set
            {
                metaFields[name] = value;
            }
        }

        public string GetString(string name)
        {
            return this[name] as string;
        }

        /// <summary>
        /// Nothing is written in this stub, while EPiServer Commerce saves the payment to its
        /// database here.
        /// </summary>
        public void AcceptChanges()
        {
        }
    }

    public class OrderForm
    {
        public decimal Total { set; get; }
        public string BillingAddressId { set; get; }
        public List<Payment> Payments { get; } = new List<Payment>();
    }

    public abstract class OrderGroup
    {
        public Guid CustomerId { set; get; }
        public string Status { set; get; }
        public List<OrderForm> OrderForms { get; } = new List<OrderForm>();

        public decimal Total
        {
            get
            {
                return OrderForms.Sum(form => form.Total);
            }
        }
    }

    public class Cart : OrderGroup
    {
        public const string DefaultName = "Default";

        internal static readonly Dictionary<string, Cart> Carts = new Dictionary<string, Cart>();
        private static int lastId;
        private readonly string name;
        private bool deleted;

        internal Cart(string name)
        {
            this.name = name;
            Id = Interlocked.Increment(ref lastId);
            CustomerId = CustomerContext.Current.CurrentContactId;
        }

        public int Id { private set; get; }

        public PurchaseOrder SaveAsPurchaseOrder()
        {
            var purchaseOrder = new PurchaseOrder { CustomerId = CustomerId, Status = Status, Created = DateTime.Now };
            purchaseOrder.OrderForms.AddRange(OrderForms);
            return purchaseOrder;
        }

        public void Delete()
        {
            deleted = true;
        }

        public void AcceptChanges()
        {
            lock (Carts)
            {
                if (deleted && Carts.ContainsKey(name) && Carts[name] == this)
                    Carts.Remove(name);
            }
        }
    }

    public class PurchaseOrder : OrderGroup
    {
        public DateTime Created { set; get; }

        public void AcceptChanges()
        {
            OrderContext.Current.Save(this);
        }
    }

    public class OrderContext
    {
        private readonly List<PurchaseOrder> purchaseOrders = new List<PurchaseOrder>();

        public static OrderContext Current { get; } = new OrderContext();

        public static MetaDataContext MetaDataContext { get; } = new MetaDataContext();

        public PurchaseOrder GetMostRecentPurchaseOrder(Guid customerId)
        {
            lock (purchaseOrders)
            {
                return purchaseOrders.LastOrDefault(order => order.CustomerId == customerId);
            }
        }

        internal void Save(PurchaseOrder purchaseOrder)
        {
            lock (purchaseOrders)
            {
                if (!purchaseOrders.Contains(purchaseOrder))
                    purchaseOrders.Add(purchaseOrder);
            }
        }
    }

    public static class OrderGroupWorkflowManager
    {
        public static void RunWorkflow(OrderGroup orderGroup, string workflowName, bool throwException, Dictionary<string, object> parameters)
        {
        }
    }
}

namespace Mediachase.Commerce.Orders.Managers
{
    public static class PaymentStatusManager
    {
        public static void ProcessPayment(Payment payment)
        {
            payment.Status = "Processed";
        }
    }
}

namespace Mediachase.Commerce.Orders.Exceptions
{
    public class OrderException : Exception
    {
        public OrderException(string message) : base(message)
        {
        }
    }
}

namespace Mediachase.Commerce.Website.Helpers
{
    public class CartHelper
    {
        public CartHelper(string name)
        {
            lock (Cart.Carts)
            {
                if (!Cart.Carts.ContainsKey(name))
                    Cart.Carts[name] = new Cart(name);
                Cart = Cart.Carts[name];
            }
        }

        public Cart Cart { private set; get; }

        public OrderForm OrderForm
        {
            get
            {
                if (Cart.OrderForms.Count == 0)
                    Cart.OrderForms.Add(new OrderForm());
                return Cart.OrderForms[0];
            }
        }
    }
}

namespace Mediachase.MetaDataPlus
{
    public class MetaDataContext
    {
    }
}

namespace Mediachase.MetaDataPlus.Configurator
{
    public class MetaClass
    {
        /// <summary>
        /// Context and name are ignored and a blank class is returned, while EPiServer Commerce
        /// loads the named meta class from its metadata store.
        /// </summary>
        public static MetaClass Load(MetaDataContext context, string name)
        {
            return new MetaClass();
        }
    }
}

namespace Mediachase.Data.Provider
{
    // The host's database transaction; in memory there is nothing to roll back.
    public class TransactionScope : IDisposable
    {
        public void Complete()
        {
        }

        public void Dispose()
        {
        }
    }
}
