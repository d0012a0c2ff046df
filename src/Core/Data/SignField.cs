using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Сведения о сертификате подписи для штампа в печатной форме.
    /// </summary>
    public class SignField
    {
        /// <summary>
        /// Отпечаток сертификата.
        /// </summary>
        public string Thumbprint { get; set; }

        /// <summary>
        /// Субъект сертификата, например "SN=Иванов, G=Иван Иванович, ...".
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Действителен с.
        /// </summary>
        public DateTime? From { get; set; }

        /// <summary>
        /// Действителен по.
        /// </summary>
        public DateTime? Till { get; set; }
    }
}
