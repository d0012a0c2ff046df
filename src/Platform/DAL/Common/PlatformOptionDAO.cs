using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Platform.DAL.Common
{
    public interface IPlatformOptionDAO
    {
        /// <summary>
        /// The region-wide option of that type (the one with no inspectorate), or null.
        /// </summary>
        Option GetByOptionTypeId(long optionType_Id);
    }

    public class PlatformOptionDAO : BaseDAO<Option>, IPlatformOptionDAO
    {
        /// <summary>
        /// The security options that LoginBLL reads: 260 to 265.
        /// </summary>
        private const long FirstSecurityOption = 260, LastSecurityOption = 265;

        public PlatformOptionDAO(UnitOfWorkBase uow) : base(uow)
        {
        }

        public Option GetByOptionTypeId(long optionType_Id)
        {
            return Find("\"OptionType_Id\" = @p0 AND \"Inspectorate_Id\" IS NULL", null, optionType_Id).FirstOrDefault();
        }

        /// <summary>
        /// The region-wide security options, by type.
        /// </summary>
        public List<Option> GetOptionsForSecurity()
        {
            return Find("\"OptionType_Id\" BETWEEN @p0 AND @p1 AND \"Inspectorate_Id\" IS NULL", "\"OptionType_Id\"",
                FirstSecurityOption, LastSecurityOption);
        }

        /// <summary>
        /// The options of that inspectorate, by type.
        /// </summary>
        public List<Option> GetAllForOptionForm(long inspectorate_Id)
        {
            return Find("\"Inspectorate_Id\" = @p0", "\"OptionType_Id\"", inspectorate_Id);
        }
    }
}
