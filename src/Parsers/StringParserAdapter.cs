/*
 * Thin wrappers over the platform string and address parsers used for printing.
 */
using System.Collections.Generic;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.AddressParser.KLADR;
using IS.DaldeNia.Platform.Core.Configuration.Print;

namespace IS.DaldeNia.BLL.Common.Parsers
{
    public static class StringParserAdapter
    {
        public static string RemoveCommas(string s, bool remove = true)
        {
            // Passing false does not force the commas to stay: the region's print configuration
            // decides, while true always removes them.
            if (!remove)
                remove = new Platform.Core.Configuration.Print.CommonPrintConfiguration.CommonPrintConfigurationFactory(Platform.DAL.Common.Current.RegionCode).GetCommonPrintConfigurationFactory().IsRemoveCommas.IsUsed;
            return Platform.Common.Parsers.StringParser.RemoveCommas(s, remove);
        }

        public static string RemoveDistrictFromAddress(string addressString, bool isShortAddress)
        {
            if (isShortAddress)
            {
                // The upper-cased string is parsed with an empty region list and rebuilt as nine
                // comma-joined parts with no district. Empty parts still keep their comma. A null
                // address throws here.
                Address innerEntity = new AddressParserFromString(addressString.ToUpper(), new List<Region>()).GetAddressObject();
                return innerEntity.ZipCode + "," + innerEntity.RegionName + "," + innerEntity.City + "," + innerEntity.Village + "," + innerEntity.RuralSettlement + "," + 
                    innerEntity.Street + "," + innerEntity.HouseNumber + "," + innerEntity.Building + "," + innerEntity.ApartmentNumber;
            }
            else
                return addressString;
        }
    }
}
