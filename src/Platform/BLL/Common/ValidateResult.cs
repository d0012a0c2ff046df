using System.Collections.Generic;

namespace IS.DaldeNia.Platform.BLL.Common
{
    public enum MessageType
    {
        Error
    }

    /// <summary>
    /// The outcome of a validation and its messages.
    /// </summary>
    public class ValidateResult
    {
        public bool IsValidate { get; set; }

        public List<string> Messages { get; } = new List<string>();

        /// <summary>
        /// Adds the message; an error makes the result invalid.
        /// </summary>
        public void AddError(string text, MessageType type)
        {
            Messages.Add(text);
            if (type == MessageType.Error)
                IsValidate = false;
        }
    }
}
