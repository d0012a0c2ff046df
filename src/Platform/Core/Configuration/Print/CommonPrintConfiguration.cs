using System;
using System.Linq;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.Platform.Core.Configuration.Print
{
    /// <summary>
    /// Print settings of one region.
    /// </summary>
    public class CommonPrintConfiguration
    {
        public PrintSetting IsRemoveCommas { get; }

        /// <summary>
        /// The app setting "RemoveCommasRegions" lists, comma-separated, the codes of regions that
        /// print without empty commas.
        /// </summary>
        private CommonPrintConfiguration(string regionCode)
        {
            string regions = ConfigurationManagerHelper.GetValueConfigByKey("RemoveCommasRegions") ?? string.Empty;
            string code = (regionCode ?? string.Empty).Trim();
            IsRemoveCommas = new PrintSetting
            {
                IsUsed = code.Length > 0 && regions.Split(',').Any(r => r.Trim() == code)
            };
        }

        public class CommonPrintConfigurationFactory
        {
            private readonly string regionCode;

            public CommonPrintConfigurationFactory(string regionCode)
            {
                this.regionCode = regionCode;
            }

            public CommonPrintConfiguration GetCommonPrintConfigurationFactory()
            {
                return new CommonPrintConfiguration(regionCode);
            }
        }
    }

    /// <summary>
    /// One print setting: whether it applies to the region.
    /// </summary>
    public class PrintSetting
    {
        public bool IsUsed { get; set; }
    }
}
