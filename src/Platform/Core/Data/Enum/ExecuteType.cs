namespace IS.DaldeNia.Platform.Core.Data.Enum
{
    /// <summary>
    /// The operations whose item strategy a CRUD BLL can replace.
    /// </summary>
    public enum ExecuteType
    {
        Add
    }
}
