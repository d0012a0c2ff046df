/*
 * Checks the SMEV service version held in Current. The result starts valid and gets one error
 * quoting the required and current versions when IsValidVersionSMEVService is false.
 */
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.BLL.Common;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common
{
    public static class VersionVerifier
    {
        public static ValidateResult CheckServiceVersion()
        {
            var validateResult = new ValidateResult { IsValidate = true };
            if (!Current.IsValidVersionSMEVService)
            {
                validateResult.AddError(
                    $"Для работы запросов СМЭВ необходима версия {Current.ValidVersionSMEVService}. Текущая версия {Current.VersionSMEVService}",
                    MessageType.Error);
            }
            return validateResult;
        }
    }
}
