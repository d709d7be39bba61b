/*
 * Lazily creates one shared AppSettings object the first time Instance is read; the private
 * constructor stops other code from creating more.
 */
using Minovia.SantanderCommunication.Interface;
using Minovia.SantanderCommunication.Models;
using Mediachase.Commerce.Orders.Dto;
using Mediachase.Commerce.Orders.Managers;
using Minovia.SantanderCommunication.Facade;

namespace Minovia.SantanderCommerce.BL
{
    public class AppSettings
    {
        private static AppSettings instance;

        private AppSettings()
        {
        }

        public static AppSettings Instance
        {
            get
            {
                // The instance is created only on the first read, and every later read returns
                // that same object.
                if (instance == null)
                {
                    instance = new AppSettings();
                }
                return instance;
            }
        }
    }
}
