using System;
using IS.DaldeNia.Platform.BLL.Common;

namespace IS.DaldeNia.Platform.BLL.Infrastructure
{
    public static class Extensions
    {
        /// <summary>
        /// Runs the check on the result and returns it.
        /// </summary>
        public static ValidateResult Validate(this ValidateResult result, Action<ValidateResult> check)
        {
            check(result);
            return result;
        }

        /// <summary>
        /// Runs the action only when the save succeeded.
        /// </summary>
        public static ResultSave AfterSuccessSaveContext(this ResultSave result, Action<ResultSave> action)
        {
            if (result.IsSuccess)
                action(result);
            return result;
        }
    }
}
