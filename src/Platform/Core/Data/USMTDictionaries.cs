namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Справочник наименований машин ФГИС УСМТ
    /// </summary>
    public class USMTDictionaryCarName : DomainObject
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Справочник типов специальной продукции ФГИС УСМТ
    /// </summary>
    public class USMTDictionarySpecialDocumentType : DomainObject
    {
        public string Name { get; set; }
    }
}
