// Stand-in for EPiServer Commerce's payment methods (the host program): the typed DataSet PaymentMethodDto
// and PaymentManager, which keeps the saved ones in memory for the app domain.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Mediachase.Commerce.Orders.Dto;

namespace Mediachase.Commerce.Orders.Dto
{
    /// <summary>
    /// Only two tables with two or three columns each are defined here, far fewer than in EPiServer
    /// Commerce's PaymentMethodDto.
    /// </summary>
    public class PaymentMethodDto : DataSet
    {
        public PaymentMethodDto()
        {
            Tables.Add(PaymentMethod = new PaymentMethodDataTable());
            Tables.Add(PaymentMethodParameter = new PaymentMethodParameterDataTable());
        }

        public PaymentMethodDataTable PaymentMethod { private set; get; }

        public PaymentMethodParameterDataTable PaymentMethodParameter { private set; get; }

        public class PaymentMethodDataTable : DataTable
        {
            public PaymentMethodDataTable() : base("PaymentMethod")
            {
                Columns.Add("PaymentMethodId", typeof(Guid));
                Columns.Add("SystemKeyword", typeof(string));
            }

            public int Count
            {
                get
                {
                    return Rows.Count;
                }
            }

            public PaymentMethodRow this[int index]
            {
                get
                {
                    return (PaymentMethodRow)Rows[index];
                }
            }

            public PaymentMethodRow AddPaymentMethodRow(Guid paymentMethodId, string systemKeyword)
            {
                var row = (PaymentMethodRow)NewRow();
                row.PaymentMethodId = paymentMethodId;
                row.SystemKeyword = systemKeyword;
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType()
            {
                return typeof(PaymentMethodRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PaymentMethodRow(builder);
            }
        }

        public class PaymentMethodParameterDataTable : DataTable
        {
            public PaymentMethodParameterDataTable() : base("PaymentMethodParameter")
            {
                Columns.Add("PaymentMethodId", typeof(Guid));
                Columns.Add("Parameter", typeof(string));
                Columns.Add("Value", typeof(string));
            }

            public PaymentMethodParameterRow NewPaymentMethodParameterRow()
            {
                return (PaymentMethodParameterRow)NewRow();
            }

            protected override Type GetRowType()
            {
                return typeof(PaymentMethodParameterRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PaymentMethodParameterRow(builder);
            }
        }

        public class PaymentMethodRow : DataRow
        {
            internal PaymentMethodRow(DataRowBuilder builder) : base(builder)
            {
            }

            public Guid PaymentMethodId { set { this["PaymentMethodId"] = value; } get { return (Guid)this["PaymentMethodId"]; } }

            public string SystemKeyword { set { this["SystemKeyword"] = value; } get { return (string)this["SystemKeyword"]; } }
        }

        public class PaymentMethodParameterRow : DataRow
        {
            internal PaymentMethodParameterRow(DataRowBuilder builder) : base(builder)
            {
            }

            public Guid PaymentMethodId { set { this["PaymentMethodId"] = value; } get { return (Guid)this["PaymentMethodId"]; } }

            public string Parameter { set { this["Parameter"] = value; } get { return (string)this["Parameter"]; } }

            public string Value { set { this["Value"] = value; } get { return (string)this["Value"]; } }
        }
    }
}

namespace Mediachase.Commerce.Orders.Managers
{
    public static class PaymentManager
    {
        private static readonly List<PaymentMethodDto> paymentMethods = new List<PaymentMethodDto>();

        /// <summary>
        /// The languageId argument is ignored here, and only the first row's SystemKeyword is
        /// matched, while EPiServer Commerce looks the method up for the given language.
        /// </summary>
        public static PaymentMethodDto GetPaymentMethodBySystemName(string name, string languageId)
        {
            lock (paymentMethods)
            {
                return paymentMethods.FirstOrDefault(dto => dto.PaymentMethod.Count > 0 && dto.PaymentMethod[0].SystemKeyword == name);
            }
        }

        // Saves the dto in place of the one saved before for its payment method.
        public static void SavePayment(PaymentMethodDto dto)
        {
            dto.AcceptChanges();
            lock (paymentMethods)
            {
                paymentMethods.RemoveAll(saved => saved.PaymentMethod[0].PaymentMethodId == dto.PaymentMethod[0].PaymentMethodId);
                paymentMethods.Add(dto);
            }
        }
    }
}
