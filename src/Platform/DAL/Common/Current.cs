using System;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// The signed-in user's context, set by the caller.
    /// </summary>
    public static class Current
    {
        public static string Login { get; set; }

        public static long? LoginAttempt_Id { get; set; }

        public static string RegionCode { get; set; }

        /// <summary>
        /// Version of the SMEV service in use.
        /// </summary>
        public static string VersionSMEVService { get; set; }

        /// <summary>
        /// Lowest version of the SMEV service the requests work with.
        /// </summary>
        public static string ValidVersionSMEVService { get; set; }

        /// <summary>
        /// True when no version is required, or the current one is not below the required one.
        /// </summary>
        public static bool IsValidVersionSMEVService
        {
            get
            {
                Version valid, current;
                if (!Version.TryParse(ValidVersionSMEVService, out valid))
                    return true;
                return Version.TryParse(VersionSMEVService, out current) && current >= valid;
            }
        }
    }
}
