/*
 * Builds the Santander service configuration from the commerce payment method named "Santander"
 * and picks the service implementation. GetService calls GetGEBaseConfig, which calls
 * GetParameterByName once for each setting. Each of those calls loads the payment method again for
 * the current site language. A setting with no parameter row leaves its ServiceSettings property
 * at its default value. The parameter names are the same keys that ConfigurePayment writes, so
 * values saved in the admin control are the ones read here at checkout.
 */
using Minovia.SantanderCommunication.Interface;
using Minovia.SantanderCommunication.Models;
using Minovia.SantanderCommunication.Facade;
using Mediachase.Commerce.Core;
using Mediachase.Commerce.Orders.Dto;
using Mediachase.Commerce.Orders.Managers;
using Mediachase.Commerce.Website;
using System;
using System.Linq;
using System.Reflection;

namespace Minovia.SantanderCommerce.BL
{
	internal class Helper
	{
		/// <summary>
		/// System name used to look up the payment method, both here and in
		/// SantanderPaymentGateway.
		/// </summary>
		internal const string SantanderName = "Santander";
		/// <summary>
		/// Parameter names, used as the values of the Parameter column in the payment method
		/// parameter table.
		/// </summary>
		internal const string ServiceMode = "ServiceMode";
		internal const string MerchantNumber = "MerchantNumber";
		internal const string StoreId = "StoreId";
		internal const string Currency = "Currency";
		internal const string UserId = "UserId";
		internal const string UserPassword = "UserPassword";
		internal const string ECWebSiteUrl = "ECWebSiteUrl";
		internal const string CertificateName = "CertName";
		

		internal static ServiceSettings GetGEBaseConfig()
		{
			var serviceConfig = new ServiceSettings();
			var parameterRow = GetParameterByName(ServiceMode);
			if (parameterRow != null)
			{
				bool isTestMode;
				// TryParse leaves isTestMode false for any value other than "true" or "false" in
				// any case, so an unreadable value selects the production service.
				bool.TryParse(parameterRow.Value, out isTestMode);
				serviceConfig.IsTestService = isTestMode;
			}

			parameterRow = GetParameterByName(StoreId);
			if (parameterRow != null)
			{
				serviceConfig.StoreID = parameterRow.Value;
			}

			parameterRow = GetParameterByName(MerchantNumber);
			if (parameterRow != null)
			{
				serviceConfig.MerchantNumber = parameterRow.Value;
			}

			parameterRow = GetParameterByName(Currency);
			if (parameterRow != null)
			{
				serviceConfig.Currency = parameterRow.Value;
			}

			parameterRow = GetParameterByName(UserId);
			if (parameterRow != null)
			{
				serviceConfig.UserId = parameterRow.Value;
			}

			parameterRow = GetParameterByName(UserPassword);
			if (parameterRow != null)
			{
				serviceConfig.UserPassword = parameterRow.Value;
			}

			parameterRow = GetParameterByName(ECWebSiteUrl);
			if (parameterRow != null)
			{
				serviceConfig.ECWebSiteUrl = parameterRow.Value;
			}

			parameterRow = GetParameterByName(CertificateName);
			if (parameterRow != null)
			{
				serviceConfig.CertificateName = parameterRow.Value;
			}

			return serviceConfig;
		}


		internal static IService GetService()
		{
			var serviceConfig = GetGEBaseConfig();
			// The service mode parameter alone decides the implementation: stored "True" gives
			// TestService, anything else gives ProdService.
			if (serviceConfig.IsTestService)
			{
				return new TestService(serviceConfig);
			}

			return new ProdService(serviceConfig);
		}

		private static PaymentMethodDto.PaymentMethodParameterRow GetParameterByName(string parameterName)
		{
			// Lookup is by system name plus the current site language, so each language can
			// resolve to its own payment method data.
			var dtoPaymentMethod = PaymentManager.GetPaymentMethodBySystemName(SantanderName, SiteContext.Current.LanguageName);
			if (dtoPaymentMethod == null)
			{
				var className = MethodBase.GetCurrentMethod().Name;
				ErrorManager.GenerateError(string.Format("Can't get payment method Dto. Error in {0}", className));
			}
			// DataTable.Select with a filter such as "Parameter = 'StoreId'"; if several rows
			// share a name, the first one wins, and no match returns null.
			var selectResult = (PaymentMethodDto.PaymentMethodParameterRow[])dtoPaymentMethod.PaymentMethodParameter.Select(String.Format("Parameter = '{0}'", parameterName));
			if (selectResult != null && selectResult.Length > 0)
			{
				return selectResult[0];
			}

			return null;
		}
	}
}
