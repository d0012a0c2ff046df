/*
 * Holds the parts AddressParserFromString fills by position from a comma-separated string; the
 * properties follow that order, ZipCode at position 0 through ApartmentNumber at 9.
 */
namespace IS.DaldeNia.Platform.Core.Data.AddressParser.KLADR
{
    /// <summary>
    /// Address parts; a missing part is an empty string.
    /// </summary>
    public class Address
    {
        public string ZipCode { get; set; }

        public string RegionName { get; set; }

        public string District { get; set; }

        public string City { get; set; }

        public string Village { get; set; }

        public string RuralSettlement { get; set; }

        public string Street { get; set; }

        public string HouseNumber { get; set; }

        public string Building { get; set; }

        public string ApartmentNumber { get; set; }
    }
}
