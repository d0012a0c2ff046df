using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// What every record sent to ФГИС УСМТ says of the authority that sends it.
    /// </summary>
    public abstract class USMTRecord : DomainObject
    {
        /// <summary>
        /// Орган контроля
        /// </summary>
        public string ClaimAgency { get; set; }

        /// <summary>
        /// Оператор органа контроля
        /// </summary>
        public string ClaimAgencyOperator { get; set; }

        public string ClaimAgencyRegionCode { get; set; }

        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// Ограничение в отношении регистрации машины
    /// </summary>
    public class USMTCarRestrictionAboutRegistration : USMTRecord
    {
        public string StatePlateRegionCode { get; set; }

        public int VehicleProductionYear { get; set; }

        public long? USMTDictionaryCarName_Id { get; set; }

        public USMTDictionaryCarName USMTDictionaryCarName { get; set; }

        /// <summary>
        /// Наименование машины из справочника
        /// </summary>
        public string VehicleTypeDictionary { get; set; }
    }

    /// <summary>
    /// Исключение сведений из реестра. Type: 1 ограничения регистрации, 2 списанные или похищенные
    /// бланки, 3 недоступные документы.
    /// </summary>
    public class USMTExcludeDateFromTheRegistry : USMTRecord
    {
        public int Type { get; set; }

        public string BlankNumberStart { get; set; }

        public string BlankNumberEnd { get; set; }
    }

    /// <summary>
    /// Недоступный документ
    /// </summary>
    public class USMTUnavailableDocuments : USMTRecord
    {
        public string DocumentRegionCode { get; set; }

        public long? USMTDictionarySpecialDocumentType_Id { get; set; }

        public USMTDictionarySpecialDocumentType USMTDictionarySpecialDocumentType { get; set; }

        public string DocumentSpecialProductType { get; set; }
    }

    /// <summary>
    /// Списанный или похищенный бланк специальной продукции
    /// </summary>
    public class USMTWrittenOrStealingSpecialDocument : USMTRecord
    {
        public string BlankRegionCode { get; set; }

        public long? USMTDictionarySpecialDocumentType_Id { get; set; }

        public USMTDictionarySpecialDocumentType USMTDictionarySpecialDocumentType { get; set; }

        public string BlankSpecialProductType { get; set; }

        public string BlankNumberStart { get; set; }

        public string BlankNumberEnd { get; set; }
    }

    /// <summary>
    /// Информационное сообщение для ФГИС УСМТ
    /// </summary>
    public class USMTInformationMessage : DomainObject
    {
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// What the message is, e.g. "ExcludeDateFromTheRegistry".
        /// </summary>
        public string Kind { get; set; }

        /// <summary>
        /// Its content as JSON.
        /// </summary>
        public string Content { get; set; }
    }
}
