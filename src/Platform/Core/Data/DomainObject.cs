namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// A record stored in the table named after its class.
    /// </summary>
    public abstract class DomainObject
    {
        /// <summary>
        /// Null until the record is inserted.
        /// </summary>
        public long? Id { get; set; }
    }
}
