using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.BLL.Common.Interfaces
{
    public interface IUserOptionWebBLL
    {
        /// <summary>
        /// Получить флаг
        /// </summary>
        bool GetOptionBoolean(long inspector_Id, string optionTypeName);
    }
}
