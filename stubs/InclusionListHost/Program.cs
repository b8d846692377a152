// Stands in for the host desktop program: it finds the inclusion list writer through MEF, hands it
// peaks read from a text file and a stream to write to, and closes that stream itself.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Linq;

namespace InclusionListHost
{
    static class Program
    {
        static void Main(string[] args)
        {
            var container = new CompositionContainer(new DirectoryCatalog(AppContext.BaseDirectory));
            var writer = container.GetExports<Action<IEnumerable<IDictionary<string, object>>, Stream>, IDictionary<string, object>>(
                "Nonlinear.Rothbury.Lcms.InclusionListWriter").Single();
            Console.WriteLine(writer.Metadata["Name"]);
            Console.WriteLine(writer.Metadata["FileFilter"]);

            var peaks = File.ReadAllLines(args[0]).Where(line => line.Trim().Length > 0).Select(ReadPeak).ToList();
            using (var stream = File.Create(args[1]))
            {
                writer.Value(peaks, stream);
            }
        }

        /// <summary>
        /// Reads one line of <c>mean,minimum,maximum[,startMz,endMz]...</c>, times in seconds.
        /// </summary>
        static IDictionary<string, object> ReadPeak(string line)
        {
            var fields = line.Split(',');
            var isotopeCluster = new List<object>();
            for (var i = 3; i + 1 < fields.Length; i += 2)
            {
                isotopeCluster.Add(new { StartMZ = Number(fields[i]), EndMZ = Number(fields[i + 1]) });
            }

            var peak = new Dictionary<string, object>
            {
                { "peak", new { RepresentativeShape = new { Outline = new { IsotopeCluster = isotopeCluster } } } },
                { "retentionTimeMean", TimeSpan.FromSeconds(Number(fields[0])) },
            };
            AddTime(peak, "retentionTimeMinimum", fields[1]);
            AddTime(peak, "retentionTimeMaximum", fields[2]);
            return peak;
        }

        static void AddTime(IDictionary<string, object> peak, string name, string seconds)
        {
            if (seconds.Trim().Length > 0)
            {
                peak.Add(name, TimeSpan.FromSeconds(Number(seconds)));
            }
        }

        static double Number(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
