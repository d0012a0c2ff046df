namespace IS.DaldeNia.Core.Data.Consts
{
    /// <summary>
    /// Тип выгрузки заявлений ЕПГУ.
    /// </summary>
    public enum EPGUAccountTypeEnum
    {
        /// <summary>
        /// Входящие.
        /// </summary>
        Incoming = 0,

        /// <summary>
        /// Исходящие.
        /// </summary>
        Outgoing = 1
    }
}
