// Stand-in written for this layer: a region known to the KLADR classifier.
namespace IS.DaldeNia.Platform.Core.Data.AddressParser.KLADR
{
    /// <summary>
    /// A region known to the address classifier.
    /// </summary>
    public class Region
    {
    }
}
