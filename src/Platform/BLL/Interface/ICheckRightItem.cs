namespace IS.DaldeNia.Platform.BLL.Interface
{
    /// <summary>
    /// Checks the user's rights to one record.
    /// </summary>
    public interface ICheckRightItem
    {
    }
}
