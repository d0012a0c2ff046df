namespace IS.DaldeNia.Platform.Core.Data.AddressParser.KLADR
{
    /// <summary>
    /// A region known to the address classifier.
    /// </summary>
    public class Region
    {
    }
}
