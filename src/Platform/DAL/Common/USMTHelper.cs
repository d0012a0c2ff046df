namespace IS.DaldeNia.Platform.DAL.Common
{
    public static class USMTHelper
    {
        /// <summary>
        /// The two-digit form of a region code: "7" becomes "07". Blank codes are returned as they are.
        /// </summary>
        public static string GetRegionCode(string code)
        {
            return string.IsNullOrWhiteSpace(code) ? code : code.Trim().PadLeft(2, '0');
        }
    }
}
