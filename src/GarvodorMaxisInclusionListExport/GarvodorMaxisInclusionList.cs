using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using GarvodorMaxisInclusionListExport.Properties;
using MsmsImportExport;

namespace GarvodorMaxisInclusionListExport
{
    /// <summary>
    /// Each feature becomes one CSV line of mean retention time, retention window width and
    /// first-isotope m/z range; features with an empty isotope cluster produce no line.
    /// </summary>
    public static class GarvodorMaxisInclusionList
    {
        /// <summary>
        /// Garvodor Maxis external inclusion list export method.
        /// </summary>
        /// <param name="peaks">A sequence of peak descriptors in IDF format.</param>
        /// <param name="stream">A platform <see cref="Stream"/> that is initialized for writing.</param>
        /// <remarks>The <see cref="Stream "/> will be closed by Lcms Workbench when finished.</remarks>
        [Export("Nonlinear.Rothbury.Lcms.InclusionListWriter")]
        [ExportMetadata("Name", "[Beta] Garvodor Maxis inclusion list")]
        [ExportMetadata("FileFilter", "[Beta] Garvodor Maxis inclusion lists (*.csv)|*.csv")]
        public static void Export(IEnumerable<IDictionary<string, object>> peaks, Stream stream)
        {
            // ASCII suffices because every field is formatted with the invariant culture as
            // digits, a decimal point and a comma separator.
            var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = false };
            try
            {
                Export(peaks, writer);
            }
            finally
            {
                // Flushing in finally pushes whatever lines were written to the stream even when a
                // later peak throws, since the caller owns and closes the stream.
                writer.Flush();
            }
        }

        static void Export(IEnumerable<IDictionary<string, object>> peaks, TextWriter writer)
        {
            foreach (var peak in peaks)
            {
                // The lcms-workbench API centres on 'peak' objects, which are a
                // compound of many features and peak-shapes objects. For speed,
                // the container uses a dictionary whose members must be obtained
                // through reflection.
                object peakObject = peak.Get<object>("peak");
                object peakShape = GetProperty<object>(peakObject, "RepresentativeShape");
                object peakOutline = GetProperty<object>(peakShape, "Outline");
                IEnumerable isotopeCluster = GetProperty<IEnumerable>(peakOutline, "IsotopeCluster");
                var enumerator = isotopeCluster.GetEnumerator();
                // Only the first isotope is exported; later isotopes are ignored.
                if (enumerator.MoveNext())
                {
                    object firstIsotope = enumerator.Current;
                    var startMz = GetProperty<double>(firstIsotope, "StartMZ");
                    var endMz = GetProperty<double>(firstIsotope, "EndMZ");
                    var meanRt = peak.Get<TimeSpan>("retentionTimeMean").TotalSeconds;
                    var minRt = PeakToExportFormat.ChooseMinimumRetentionTime(peak).TotalSeconds;
                    var maxRt = PeakToExportFormat.ChooseMaximumRetentionTime(peak).TotalSeconds;
                    // Width of the retention window in seconds, e.g. 130.4 - 118.9 = 11.5, printed
                    // as "12" by the "#" format.
                    var rtRange = (maxRt - minRt);
                    // "#" rounds to whole seconds and prints nothing for zero, so a zero-width
                    // window yields an empty field; m/z keeps at most four decimals, e.g.
                    // 512.270861 becomes "512.2709".
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:#}, {1:#}, {2:#.####}, {3:#.####}", meanRt, rtRange, startMz, endMz));
                }
            }
        }

        /// <summary>
        /// Reads a public instance property by name and reports every failure as
        /// InvalidOperationException, so callers handle one exception type.
        /// </summary>
        static T GetProperty<T>(object obj, string propertyName)
        {
            var property = obj.GetType().GetProperty(propertyName);
            if (property == null)
            {
                var msg = string.Format(CultureInfo.CurrentCulture, Resources.ExpectedPropertyNotFoundFormat, propertyName);
                throw new InvalidOperationException(msg);
            }
            try
            {
                // Unboxing to a value type such as double requires the exact boxed type, so a
                // float or int property fails here as InvalidCastException.
                return (T) property.GetValue(obj, null);
            }
            catch (ArgumentException e)
            {
                var msg = string.Format(CultureInfo.CurrentCulture, Resources.NoGetMethodFormat,
                                        propertyName);
                throw new InvalidOperationException(msg, e);
            }
            catch (InvalidCastException e)
            {
                var msg = string.Format(CultureInfo.CurrentCulture, Resources.IncorrectTypeExpectedFormat,
                                        typeof(T).Name, propertyName);
                throw new InvalidOperationException(msg, e);
            }
        }
    }
}
