/*
 * Admin console control that edits the eight Santander payment method parameters. LoadObject
 * stores the PaymentMethodDto, and Page_Load then fills the radio buttons and text boxes from the
 * matching parameter rows. SaveChanges receives the dto again and writes each control's value
 * back: it updates an existing row, or adds a new row tied to the payment method id. The parameter
 * names are Helper's constants, so what is saved here is what Helper reads at checkout. LoadObject
 * must run before Page_Load for the fields to show stored values.
 */
using System;
using Minovia.SantanderCommerce.BL;
using Mediachase.Commerce.Orders.Dto;
using Mediachase.Web.Console.BaseClasses;
using Mediachase.Web.Console.Interfaces;

namespace Minovia.SantanderCommerce.Santander
{
    public partial class ConfigurePayment : OrderBaseUserControl, IGatewayControl
    {
        public string ValidationGroup { get; set; }

        /// <summary>
        /// Shared by every method here; GetParameterByName reads it, so it must be set by
        /// LoadObject or SaveChanges before any lookup.
        /// </summary>
        private PaymentMethodDto _paymentMethodDto;

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no dto loaded, the controls keep whatever the markup gives them.
            if (_paymentMethodDto != null && _paymentMethodDto.PaymentMethodParameter != null)
            {
                var parameterRow = GetParameterByName(Helper.ServiceMode);
                if (parameterRow != null)
                {
                    bool isTestMode;
                    // An unparseable or empty value parses as false, which checks the No button.
                    bool.TryParse(parameterRow.Value, out isTestMode);
                    // Both buttons are set explicitly so exactly one of them is checked.
                    TestFlagYes.Checked = isTestMode;
                    TestFlagNo.Checked = !isTestMode;
                }

                parameterRow = GetParameterByName(Helper.StoreId);
                if (parameterRow != null)
                {
                    StoreIdText.Text = parameterRow.Value;
                }
                parameterRow = GetParameterByName(Helper.MerchantNumber);
                if (parameterRow != null)
                {
                    MerchantNumberText.Text = parameterRow.Value;
                }
                parameterRow = GetParameterByName(Helper.Currency);
                if (parameterRow != null)
                {
                    CurrencyText.Text = parameterRow.Value;
                }

                parameterRow = GetParameterByName(Helper.UserId);
                if (parameterRow != null)
                {
                    UserIdText.Text = parameterRow.Value;
                }

                parameterRow = GetParameterByName(Helper.UserPassword);
                if (parameterRow != null)
                {
                    UserPasswordText.Text = parameterRow.Value;
                }

                parameterRow = GetParameterByName(Helper.ECWebSiteUrl);
                if (parameterRow != null)
                {
                    ECWebSiteText.Text = parameterRow.Value;
                }

                parameterRow = GetParameterByName(Helper.CertificateName);
                if (parameterRow != null)
                {
                    CertificateName.Text = parameterRow.Value;
                }
            }
        }

        public void SaveChanges(object dto)
        {
            // A hidden control writes nothing, so the stored parameters are left untouched.
            if (Visible)
            {
                // Replaces the dto from LoadObject; rows are read from and written to the dto
                // handed in for saving.
                _paymentMethodDto = dto as PaymentMethodDto;

                if (_paymentMethodDto != null && _paymentMethodDto.PaymentMethodParameter != null)
                {
                    // Stays Guid.Empty when the dto has no PaymentMethod row, and any new
                    // parameter rows then carry the empty id.
                    var paymentMethodId = Guid.Empty;
                    if (_paymentMethodDto.PaymentMethod.Count > 0)
                    {
                        paymentMethodId = _paymentMethodDto.PaymentMethod[0].PaymentMethodId;
                    }

                    var parameterRow = GetParameterByName(Helper.ServiceMode);
                    if (parameterRow != null)
                    {
                        // bool.ToString gives "True" or "False", which bool.TryParse here and in
                        // Helper reads back.
                        parameterRow.Value = TestFlagYes.Checked.ToString();
                    }
                    else
                    {
                        CreateParameter(_paymentMethodDto, Helper.ServiceMode, TestFlagYes.Checked.ToString(), paymentMethodId);
                    }

                    parameterRow = GetParameterByName(Helper.StoreId);
                    if (parameterRow != null)
                    {
                        // Existing rows are changed in place in the dto's table; this method does
                        // not persist the dto itself.
                        parameterRow.Value = StoreIdText.Text;
                    }
                    else
                    {
                        CreateParameter(_paymentMethodDto, Helper.StoreId, StoreIdText.Text, paymentMethodId);
                    }

                    parameterRow = GetParameterByName(Helper.MerchantNumber);
                    if (parameterRow != null)
                    {
                        parameterRow.Value = MerchantNumberText.Text;
                    }
                    else
                    {
                        CreateParameter(_paymentMethodDto, Helper.MerchantNumber, MerchantNumberText.Text, paymentMethodId);
                    }

                    parameterRow = GetParameterByName(Helper.Currency);
                    if (parameterRow != null)
                    {
                        parameterRow.Value = CurrencyText.Text;
                    }
                    else
                    {
                        CreateParameter(_paymentMethodDto, Helper.Currency, CurrencyText.Text, paymentMethodId);
                    }

                    parameterRow = GetParameterByName(Helper.UserId);
                    if (parameterRow != null)
                    {
                        parameterRow.Value = UserIdText.Text;
                    }
                    else
                    {
                        CreateParameter(_paymentMethodDto, Helper.UserId, UserIdText.Text, paymentMethodId);
                    }

                    parameterRow = GetParameterByName(Helper.UserPassword);
                    if (parameterRow != null)
                    {
                        parameterRow.Value = UserPasswordText.Text;
                    }
                    else
                    {
                        CreateParameter(_paymentMethodDto, Helper.UserPassword, UserPasswordText.Text, paymentMethodId);
                    }

                    parameterRow = GetParameterByName(Helper.ECWebSiteUrl);
                    if (parameterRow != null)
                    {
                        parameterRow.Value = ECWebSiteText.Text;
                    }
                    else
                    {
                        CreateParameter(_paymentMethodDto, Helper.ECWebSiteUrl, ECWebSiteText.Text, paymentMethodId);
                    }

                    parameterRow = GetParameterByName(Helper.CertificateName);
                    if (parameterRow != null)
                    {
                        parameterRow.Value = CertificateName.Text;
                    }
                    else
                    {
                        CreateParameter(_paymentMethodDto, Helper.CertificateName, CertificateName.Text, paymentMethodId);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the parameter.
        /// </summary>
        /// <param name="dto">The dto.</param>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="value">The value.</param>
        /// <param name="paymentMethodId">The payment method id.</param>
        private void CreateParameter(PaymentMethodDto dto, string parameterName, string value, Guid paymentMethodId)
        {
            // The new row gets the table's schema and defaults but is not yet in the table.
            PaymentMethodDto.PaymentMethodParameterRow newRow = dto.PaymentMethodParameter.NewPaymentMethodParameterRow();
            
            newRow.PaymentMethodId = paymentMethodId;
            newRow.Parameter = parameterName;
            
            newRow.Value = value;

            // A row is added only while detached, so it is never added to the table twice.
            if (newRow.RowState == System.Data.DataRowState.Detached)
                dto.PaymentMethodParameter.Rows.Add(newRow);
        }

        private PaymentMethodDto.PaymentMethodParameterRow GetParameterByName(string parameterName)
        {
            // The name goes into a DataTable filter expression inside single quotes; all callers
            // pass Helper's constant names. When several rows share a name, the first one is
            // returned.
            var selectResult = (PaymentMethodDto.PaymentMethodParameterRow[])_paymentMethodDto.PaymentMethodParameter.Select(String.Format("Parameter = '{0}'", parameterName));
            if (selectResult != null && selectResult.Length > 0)
            {
                return selectResult[0];
            }

            return null;
        }

        public void LoadObject(object dto)
        {
            // Only stores the dto; the controls are filled later by Page_Load. A
            // non-PaymentMethodDto argument becomes null, and Page_Load then skips filling.
            _paymentMethodDto = dto as PaymentMethodDto;
        }
    }
}
