/*
 * Santander payment type backed by the "SantanderPayment" meta class. It stores the redirect token
 * and the authorization code as meta fields. Both constructors set the payment type to Other and
 * record the runtime type's assembly-qualified name as ImplementationClass.
 */
using Mediachase.Commerce.Orders;
using Mediachase.MetaDataPlus.Configurator;
using System;
using System.Runtime.Serialization;

namespace Minovia.SantanderCommerce.Santander.Orders
{
    [Serializable]
    public class SantanderPayment : Payment
    {
        /// <summary>
        /// Cached after the first load and shared by all instances.
        /// </summary>
        private static MetaClass _MetaClass;

        public SantanderPayment() : base(SantanderPaymentMetaClass)
        {
            PaymentType = PaymentType.Other;
            ImplementationClass = GetType().AssemblyQualifiedName;
        }

        /// <summary>
        /// Serialization constructor; it sets the same type fields as the default constructor.
        /// </summary>
        public SantanderPayment(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            PaymentType = PaymentType.Other;
            ImplementationClass = GetType().AssemblyQualifiedName;
        }

        public static MetaClass SantanderPaymentMetaClass
        {
            get
            {
                if (null == _MetaClass)
                {
                    // Loaded only once, on first access; the name must match a meta class defined
                    // in the order meta data.
                    _MetaClass = MetaClass.Load(OrderContext.MetaDataContext, "SantanderPayment");
                }
                return _MetaClass;
            }
        }

        public string SantanderAuthorizationCode
        {
            get
            {
                // Reads the meta field by name; the field names used here must exist on the meta
                // class.
                return GetString("SantanderAuthorizationCode");
            }
            set
            {
                this["SantanderAuthorizationCode"] = value;
            }
        }

        public string SantanderTokenId
        {
            get
            {
                return GetString("SantanderTokenId");
            }
            set
            {
                this["SantanderTokenId"] = value;
            }
        }
    }

}
