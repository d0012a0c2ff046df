namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Опция: region-wide when it has no inspectorate, else that inspectorate's.
    /// </summary>
    public class Option : DomainObject
    {
        public long OptionType_Id { get; set; }

        public long? Inspectorate_Id { get; set; }

        public string ValueData { get; set; }
    }
}
