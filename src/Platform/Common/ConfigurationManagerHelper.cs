using System.Configuration;

namespace IS.DaldeNia.Platform.Common
{
    public static class ConfigurationManagerHelper
    {
        /// <summary>
        /// The app setting of that key, or null when it is not set.
        /// </summary>
        public static string GetValueConfigByKey(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
