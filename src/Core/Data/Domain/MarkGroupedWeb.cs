namespace IS.DaldeNia.Core.Data.Domain
{
    /// <summary>
    /// A mark group picked in a print filter; this layer uses no members.
    /// </summary>
    public class MarkGroupedWeb
    {
    }
}
