namespace IS.DaldeNia.BLL.Common.Interfaces
{
    /// <summary>
    /// Reads a per-inspector boolean option by type name.
    /// </summary>
    public interface IUserOptionWebBLL
    {
        bool GetOptionBoolean(long inspector_Id, string optionTypeName);
    }
}
