/*
 * Shared constants for notification types: a grouping key string and a numeric type value.
 */
namespace IS.DaldeNia.Platform.Core.Data.Consts
{
    public static class NotificationTypeForGroupingConst
    {
        public const string Other = "Other";
    }

    public static class NotificationTypeConst
    {
        public const long NotificationInformation = 1;
    }
}
