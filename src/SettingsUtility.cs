using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace DorvoTix
{
    /// <summary>
    /// Utility class for getting and setting settings
    /// </summary>
    internal static class SettingsUtility
    {
        /// <summary>
        /// Different setting types
        /// </summary>
        //So we won't mess this up when moving settings or changing their order.
        //Please add new items last in the list.
        public enum SettingsType
        {
            LastAccountTransferDateToAdmin,
            LastAccountTransferDateToSevera,
            LastCaseTransferDateToAdmin,
            LastSupplierInvoiceTransferDateToSevera,
            LastArticleTransferDateToAdmin,
            LastPaymentLogTransferDateToSevera,
            LastInvoiceStatusForPaid,
            LastInvoiceStatusSearched,
            LastInvoiceStatusOfTransferred
        };

        /// <summary>
        /// Save new value for setting type
        /// </summary>
        /// <typeparam name="T">Type for the value</typeparam>
        /// <param name="setting">Target setting</param>
        /// <param name="value">New value for the setting</param>
        /// <returns>True if the settings were saved, otherwise false</returns>
        public static bool SaveSetting<T>(SettingsType setting, T value)
        {
            try
            {
                // An unknown setting name changes nothing, yet the save still runs and reports
                // true.
                foreach (SettingsPropertyValue item in Properties.Settings.Default.PropertyValues)
                {
                    if (item.Name != setting.ToString())
                        continue;

                    item.PropertyValue = value;
                    break;
                }
                Properties.Settings.Default.Save();
                return true;
            }
            catch (Exception)
            {
                // Any failure, including a value of the wrong type for the setting, is reported as
                // false instead of thrown.
                return false;
            }

        }

        /// <summary>
        /// Gets setting by settings type
        /// </summary>
        /// <param name="setting">Target setting</param>
        /// <returns>Setting value</returns>
        public static SettingsPropertyValue GetSetting(SettingsType setting)
        {
            IEnumerable<SettingsPropertyValue> settings = Properties.Settings.Default.PropertyValues.Cast<SettingsPropertyValue>();

            return settings.FirstOrDefault(item => item.Name == setting.ToString());
        }

        /// <summary>
        /// Returns the value of the specified setting, converted to type T
        /// </summary>
        /// <typeparam name="T">Type for the value</typeparam>
        /// <param name="setting">Target setting</param>
        /// <returns>For value for setting. Default value for Type T if the conversion fails</returns>
        public static T GetParsedSettingValue<T>(SettingsType setting)
        {
            SettingsPropertyValue settingValue = GetSetting(setting);
            T result;
            if (settingValue != null)
            {
                try
                {
                    // This is a cast, not a conversion, so asking for a type other than the stored
                    // one gives default(T), for example DateTime.MinValue for a date.
                    result = (T)settingValue.PropertyValue;
                }
                catch (Exception)
                {
                    result = default(T);
                }
            }
            else
            {
                return default(T);
            }
            return result;
        }
    }
}
