/*
 * Composes the inclusion list writer through MEF from the assembly holding
 * GarvodorMaxisInclusionList, checks its name and file filter metadata, and compares the ASCII
 * text it writes into a memory stream with the expected lines. Each peak is a key dictionary whose
 * "peak" value nests anonymous objects down to an isotope cluster, the property path the writer
 * reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Text;
using GarvodorMaxisInclusionListExport;
using Xunit;

namespace MsmsImportExport.Tests
{
    public class InclusionListExportTests
    {
        /// <summary>
        /// Has a StartMZ that can be set but not read, and no EndMZ, giving a third way for reading
        /// an isotope to fail.
        /// </summary>
        class SetOnlyMz
        {
            public double StartMZ { set { } }
        }

        static IDictionary<string, object> Peak(double mean, double? minimum, double? maximum, params object[] isotopes)
        {
            var peak = new Dictionary<string, object>
            {
                { "peak", new { RepresentativeShape = new { Outline = new { IsotopeCluster = isotopes } } } },
                { "retentionTimeMean", TimeSpan.FromSeconds(mean) },
            };
            // Minimum and maximum are added together, so passing a minimum without a maximum would
            // throw at maximum.Value.
            if (minimum.HasValue)
            {
                peak.Add("retentionTimeMinimum", TimeSpan.FromSeconds(minimum.Value));
                peak.Add("retentionTimeMaximum", TimeSpan.FromSeconds(maximum.Value));
            }
            return peak;
        }

        static string Export(params IDictionary<string, object>[] peaks)
        {
            var container = new CompositionContainer(new AssemblyCatalog(typeof(GarvodorMaxisInclusionList).Assembly));
            var export = container.GetExports<Action<IEnumerable<IDictionary<string, object>>, Stream>, IDictionary<string, object>>(
                "Nonlinear.Rothbury.Lcms.InclusionListWriter").Single();
            Assert.Equal("[Beta] Garvodor Maxis inclusion list", export.Metadata["Name"]);
            Assert.Equal("[Beta] Garvodor Maxis inclusion lists (*.csv)|*.csv", export.Metadata["FileFilter"]);
            using (var stream = new MemoryStream())
            {
                export.Value(peaks, stream);
                return Encoding.ASCII.GetString(stream.ToArray());
            }
        }

        [Fact]
        public void HostComposedWriterWritesOneLinePerPeakWithAnIsotope()
        {
            // Expected output: the first peak gives 125, its 124.6 s mean rounded, then 12,
            // matching its 11.5 s window (130.4 − 118.9), then only its first isotope, with
            // 512.270861 rounded to four decimals. The windowless peak leaves the second field
            // empty, and the peak without isotopes writes no line.
            var text = Export(
                Peak(124.6, 118.9, 130.4, new { StartMZ = 512.270861, EndMZ = 512.29 }, new { StartMZ = 513.0, EndMZ = 513.1 }),
                Peak(60.2, null, null, new { StartMZ = 300.5, EndMZ = 300.52 }),
                Peak(90.0, 85.0, 95.0));

            var newLine = Environment.NewLine;
            Assert.Equal("125, 12, 512.2709, 512.29" + newLine + "60, , 300.5, 300.52" + newLine, text);
        }

        [Fact]
        public void UnreadablePropertiesFailWithMessageNamingTheProperty()
        {
            // A missing StartMZ, a float StartMZ instead of the double used elsewhere, and a
            // set-only StartMZ must each throw with its own message naming the property.
            var isotopes = new object[] { new { EndMZ = 1.0 }, new { StartMZ = 1f, EndMZ = 1.0 }, new SetOnlyMz() };
            var messages = isotopes.Select(isotope => Assert.Throws<InvalidOperationException>(
                () => Export(Peak(1.0, null, null, isotope))).Message).ToList();

            Assert.All(messages, message => Assert.Contains("StartMZ", message));
            Assert.Equal(3, messages.Distinct().Count());
        }
    }
}
