using System.Linq;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    public interface IOptionDAO
    {
        /// <summary>
        /// The option of that type set for the inspectorate, or null.
        /// </summary>
        Option Get(long inspectorate_Id, long optionType_Id);
    }

    public class OptionDAO : PlatformOptionDAO, IOptionDAO
    {
        public OptionDAO(UnitOfWorkBase uow) : base(uow)
        {
        }

        public Option Get(long inspectorate_Id, long optionType_Id)
        {
            return Find("\"Inspectorate_Id\" = @p0 AND \"OptionType_Id\" = @p1", null, inspectorate_Id, optionType_Id).FirstOrDefault();
        }
    }

    public class RegionOptionDAO : PlatformOptionDAO
    {
        public RegionOptionDAO(UnitOfWorkBase uow) : base(uow)
        {
        }

        /// <summary>
        /// The region-wide option's value as a number.
        /// </summary>
        public int GetIntOption(long optionType_Id)
        {
            return int.Parse(GetByOptionTypeId(optionType_Id).ValueData);
        }
    }
}
