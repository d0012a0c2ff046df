using IS.DaldeNia.Platform.BLL.Common;

namespace IS.DaldeNia.Platform.BLL
{
    /// <summary>
    /// The outcome of a save: success, the saved record's Id and the validation result.
    /// </summary>
    public class ResultSave
    {
        public bool IsSuccess { get; set; }

        public long? Id { get; set; }

        public ValidateResult ValidateResult { get; set; }
    }
}
