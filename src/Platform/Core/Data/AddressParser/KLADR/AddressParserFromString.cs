using System;
using System.Collections.Generic;

namespace IS.DaldeNia.Platform.Core.Data.AddressParser.KLADR
{
    /// <summary>
    /// Parses "zip,region,district,city,village,rural settlement,street,house,building,apartment".
    /// </summary>
    public class AddressParserFromString
    {
        private readonly string text;

        // The known regions are not consulted: the parts are taken by position only.
        public AddressParserFromString(string text, List<Region> regions)
        {
            this.text = text;
        }

        /// <summary>
        /// Each part is trimmed; missing trailing parts are empty strings.
        /// </summary>
        public Address GetAddressObject()
        {
            string[] parts = (text ?? string.Empty).Split(',');
            return new Address
            {
                ZipCode = Part(parts, 0),
                RegionName = Part(parts, 1),
                District = Part(parts, 2),
                City = Part(parts, 3),
                Village = Part(parts, 4),
                RuralSettlement = Part(parts, 5),
                Street = Part(parts, 6),
                HouseNumber = Part(parts, 7),
                Building = Part(parts, 8),
                ApartmentNumber = Part(parts, 9)
            };
        }

        private static string Part(string[] parts, int index)
        {
            return index < parts.Length ? parts[index].Trim() : string.Empty;
        }
    }
}
