namespace IS.DaldeNia.Core.Data.Consts
{
    /// <summary>
    /// Статус заявления ЕПГУ; значения этим слоем не используются.
    /// </summary>
    public enum EPGUAccountStatementStatusTypeEnum
    {
    }
}
