using System;
using System.Collections.Generic;

namespace MsmsImportExport
{
    /// <summary>
    /// Chooses the retention time window of a peak descriptor for export.
    /// </summary>
    public static class PeakToExportFormat
    {
        /// <summary>
        /// The start of the peak's retention time window, or its mean where it carries no window.
        /// </summary>
        public static TimeSpan ChooseMinimumRetentionTime(IDictionary<string, object> peak)
        {
            return peak.Get("retentionTimeMinimum", peak.Get<TimeSpan>("retentionTimeMean"));
        }

        /// <summary>
        /// The end of the peak's retention time window, or its mean where it carries no window.
        /// </summary>
        public static TimeSpan ChooseMaximumRetentionTime(IDictionary<string, object> peak)
        {
            return peak.Get("retentionTimeMaximum", peak.Get<TimeSpan>("retentionTimeMean"));
        }
    }
}
