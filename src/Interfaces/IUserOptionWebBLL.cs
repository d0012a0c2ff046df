/*
 * Declares a contract that returns a boolean option, looked up by inspector id and option type
 * name.
 */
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
