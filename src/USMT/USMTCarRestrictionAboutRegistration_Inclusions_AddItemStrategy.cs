/*
 * Add strategy for registration restriction records. It runs the base creation, then normalizes a
 * short region code on the incoming item. It also fills the item's car name link and vehicle type
 * text from the car-name dictionary.
 */
using IS.DaldeNia.Platform.BLL.Common;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
using IS.DaldeNia.Platform.BLL.GetItemStrategy;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common.USMT
{
    class USMTCarRestrictionAboutRegistration_Inclusions_AddItemStrategy : AddItemStrategy<USMTCarRestrictionAboutRegistration>
    {
        /// <summary>
        /// Car-name DAO, fetched once in the constructor from the factory.
        /// </summary>
        protected virtual IAbstractDAO<USMTDictionaryCarName> _carNamesDao { get; }

        public USMTCarRestrictionAboutRegistration_Inclusions_AddItemStrategy(IAbstractDAO<USMTCarRestrictionAboutRegistration> dao, UnitOfWorkBase uow) : base(dao, uow)
        {
            _carNamesDao = GetDAOFactory().GetDAO<USMTDictionaryCarNameDAO>();
        }

        protected override USMTCarRestrictionAboutRegistration CreateItem(USMTCarRestrictionAboutRegistration item)
        {
            var newItem = base.CreateItem(item);

            // Only a non-blank code shorter than two characters, e.g. a single character, goes to
            // USMTHelper.GetRegionCode; longer codes are kept as they are.
            if (!string.IsNullOrWhiteSpace(item.StatePlateRegionCode) 
                && item.StatePlateRegionCode.Length < 2)
            {
                item.StatePlateRegionCode = USMTHelper.GetRegionCode(item.StatePlateRegionCode);
            }
           
            // An id of 0 or below counts as no selection; otherwise the dictionary entry's Name is
            // copied into VehicleTypeDictionary.
            if (item.USMTDictionaryCarName_Id.HasValue 
                && item.USMTDictionaryCarName_Id.Value > 0)
            {
                var carName = _carNamesDao.GetById(item.USMTDictionaryCarName_Id.Value);
                item.USMTDictionaryCarName = carName;
                item.VehicleTypeDictionary = carName.Name;
            }

            return newItem;
        }
    }
}
