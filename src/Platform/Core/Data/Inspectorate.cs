namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Инспекция
    /// </summary>
    public class Inspectorate : DomainObject
    {
        public string Name { get; set; }

        public string ShortPrintName { get; set; }

        public string RegionCode { get; set; }
    }
}
