namespace IS.DaldeNia.BLL.Common.PrintType
{
    using System;
    using System.Collections.Generic;
    using IS.DaldeNia.Core.Data.Consts;
    using IS.DaldeNia.Core.Data.Domain;
    using IS.DaldeNia.Platform.BLL.Interface;
    using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

    /// <summary>
    /// Parameter set for printing a filtered table. A null nullable member means that filter is not
    /// applied.
    /// </summary>
    public class PrintTableInfo<T> : IPrintTableInfo<T> where T : BaseQueryParam
    {
        /// <summary>
        /// Paging offset. Together with limit it selects which rows are printed.
        /// </summary>
        public int? start { get; set; }

        public string sort { get; set; }

        public int? limit { get; set; }

        /// <summary>
        /// Free-text search. searchType selects how it is matched.
        /// </summary>
        public string search { get; set; }

        public string searchType { get; set; }

        public bool? onlyActive { get; set; }

        public int? queryType { get; set; }

        public int? personsGroup { get; set; }

        public int? activityType { get; set; }

        public string ogrn { get; set; }

        public string inn { get; set; }

        public string name { get; set; }

        public long? inspectorate_Id { get; set; }

        public bool? isRequestsByUtm { get; set; }

        public string grz { get; set; }

        public string transmissionNumber { get; set; }

        public string mark { get; set; }

        public string workNumber { get; set; }

        public string mainAxleNumber { get; set; }

        public string personName { get; set; }

        public string engineNumber { get; set; }

        public string vin { get; set; }

        public bool? showHistoryChanges { get; set; }

        public string psm { get; set; }

        public string svr { get; set; }

        /// <summary>
        /// Дополниетльный параметр для функционала Печати (PrintTableWeb) - тип печати, для случая когда необходимо знать,
        /// печать какого типа происходит.
        /// </summary>
        public int? tablePrintType { get; set; }

        /// <summary>
        /// Тип выбора для функционала Печати (PrintTableWeb) - тип, для случая когда необходимо знать,
        /// какого типа выбор осуществляется (выбраны все автомобили или выбрать по одному или массово)
        /// </summary>
        public int? selectType { get; set; }

        public DateTime? reportDate { get; set; }

        /// <summary>
        /// Marks picked in the filter. Null and an empty list are separate states for the consumer.
        /// </summary>
        public List<MarkGroupedWeb> markSelectedList { get; set; }

        public DateTime? registrationDateFrom { get; set; }

        public DateTime? registrationDateTo { get; set; }

        public DateTime? deregistrationDateFrom { get; set; }

        public DateTime? deregistrationDateTo { get; set; }

        public DateTime? svrDateFrom { get; set; }

        public DateTime? svrDateTo { get; set; }

        public DateTime? checkupDateFrom { get; set; }

        public DateTime? checkupDateTo { get; set; }

        public string color { get; set; }

        public string engineModel { get; set; }

        /// <summary>
        /// Range bounds come in From/To pairs. Either bound may be null, leaving that side open.
        /// </summary>
        public int? enginePowerFrom { get; set; }

        public int? enginePowerTo { get; set; }

        public int? issueYearFrom { get; set; }

        public int? issueYearTo { get; set; }

        public bool? isMortgagge { get; set; }

        public bool? isInLeasing { get; set; }

        public bool? hasNoCheckup { get; set; }

        public bool? isConstraint { get; set; }

        public bool? isGetByGRZ { get; set; }

        //Дата поиска
        public DateTime? searchOnDate { get; set; }

        //Номер договора
        public string personNumber { get; set; }

        //Список участников
        public List<long> personList { get; set; }

        //Код ОКАТО
        public string okatoCode { get; set; }

        //КПП
        public string kpp { get; set; }

        //Список групп участников
        public List<long> personGroupList { get; set; }

        //Список видов деятельности
        public List<long> activityTypeList { get; set; }

        /// <summary>
        /// startDate and endDate bound the period for the change filters below.
        /// </summary>
        public DateTime? startDate { get; set; }

        public DateTime? endDate { get; set; }

        public bool? showChanges { get; set; }

        public bool? onlyGrzChange { get; set; }

        public bool? registeredUniversal { get; set; }

        public bool? operationInspectorate { get; set; }

        public bool? isNotSended { get; set; }

        public bool? isNotPayed { get; set; }

        /// <summary>
        /// Ids of rows chosen one by one. It is read together with selectType and isAllSelect.
        /// </summary>
        public List<long> selectedItemsId { get; set; }

        public string identityDocument { get; set; }

        public bool? isAllCheckup { get; set; }

        /// <summary>
        /// Идентификатор участника
        /// </summary>
        public long? TempReg_Id { get; set; }

        /// <summary>
        /// дата регистрации
        /// </summary>
        public DateTime? registartionDate { get; set; }

        /// <summary>
        /// дата ликвидации
        /// </summary>
        public DateTime? deregistartionDate { get; set; }

        /// <summary>
        /// Временная регистрация
        /// </summary>
        public bool? isTempCertificate { get; set; }

        /// <summary>
        /// полное имя
        /// </summary>
        public string fullName { get; set; }

        /// <summary>
        /// Серия и номер СР
        /// </summary>
        public string serieNumberCertificate { get; set; }

        /// <summary>
        /// учитывать только последнее СР
        /// </summary>
        public bool? isLastCertificate { get; set; }

        /// <summary>
        /// серия и номер участника
        /// </summary>
        public string serieNumberPerson { get; set; }

        /// <summary>
        /// Причина выдачи
        /// </summary>
        public string reasonIssued { get; set; }

        /// <summary>
        /// Заразрешенные категории
        /// </summary>
        public string categories { get; set; }

        /// <summary>
        /// Дата выявления
        /// </summary>
        public DateTime? foundDate { get; set; }

        /// <summary>
        /// Серия и номер ВУ
        /// </summary>
        public string serNum { get; set; }

        /// <summary>
        /// Код ТО
        /// </summary>
        public int? inspectorateCode { get; set; }

        /// <summary>
        /// Дата с
        /// </summary>
        public DateTime? dateFrom { get; set; }

        /// <summary>
        /// Дата по
        /// </summary>
        public DateTime? dateTo { get; set; }

        /// <summary>
        /// Только с истекшей датой
        /// </summary>
        public bool? isOnlyExpired { get; set; }

        /// <summary>
        /// Фильтр выбора документов, для которых необходимо вывести информацию об отправке в ФССП при печати
        /// </summary>
        public bool? selectSentToFSSP { get; set; }

        /*Поля для Административной практики */

        /// <summary>
        /// № Протокола, Штраф или Постановление
        /// </summary>
        public string protocolNumber { get; set; }

        /// <summary>
        /// Протокол, Штраф, Постановление дата с
        /// </summary>
        public DateTime? protocolStartDate { get; set; }

        /// <summary>
        /// Протокол, Штраф, Постановление дата по
        /// </summary>
        public DateTime? protocolEndDate { get; set; }

        /// <summary>
        /// Номер протокола об админ. правонарушении
        /// </summary>
        public string decreeNumber { get; set; }

        public DateTime? decreeStartDate { get; set; }

        public DateTime? decreeEndDate { get; set; }

        public string article { get; set; }

        public string punishmentType { get; set; }

        public string violator { get; set; }

        public string owner { get; set; }

        public bool? onlyWithDecision { get; set; }

        public string customSearch { get; set; }

        public bool? isArchive { get; set; }

        public long? car_Id { get; set; }

        /// <summary>
        /// Reference time supplied by the caller instead of the server clock.
        /// </summary>
        public DateTime? nowDateTime { get; set; }

        public long? number { get; set; }

        public bool? onlyWithResidue { get; set; }

        public long? personId { get; set; }

        public string district { get; set; }

        public bool? allOperations { get; set; }

        /// <summary>
        /// Not nullable. When the value is absent it is false, so this filter is off by default.
        /// </summary>
        public bool onlyNonzero { get; set; }

        /// <summary>
        /// Тип выгрузки заявлений, 0 - входящие, 1 - исходящие
        /// </summary>
        public EPGUAccountTypeEnum typeStatements { get; set; }

        /// <summary>
        /// Фильтр по статусу заявления.
        /// </summary>
        public EPGUAccountStatementStatusTypeEnum ePGUAccountStatementStatusType{ get; set; }

        /// <summary>
        /// Select-all flag. It is read together with selectedItemsId.
        /// </summary>
        public bool? isAllSelect { get; set; }

        /// <summary>
        /// Another inspectorate filter alongside inspectorate_Id. The two are separate members and
        /// are not kept in sync.
        /// </summary>
        public long? inspectorate { get; set; }

        public bool? onlyMine { get; set; }

        public bool? isForAttachToEpgu { get; set; }

        /// <summary>
        /// The typed query parameters of the printed table, passed on together with the
        /// print-specific filters above.
        /// </summary>
        public T BaseQueryParam { get; set; }
    }
}
