namespace IS.DaldeNia.Platform.Core.Data.Domain
{
    /// <summary>
    /// One row of an entity's log: the action (INS, UPD, DEL) and the entity's state after it.
    /// </summary>
    public class LogObject<T> where T : DomainObject
    {
        public long Id { get; set; }

        public string Action { get; set; }

        public T State { get; set; }
    }
}
