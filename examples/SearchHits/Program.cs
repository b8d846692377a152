/*
 * Builds one protein, one modified peptide and a retention time, passes the same values to the
 * three hit factories of PeptideSearchHitFromImport, and prints each resulting dictionary by
 * reading its fields back through the PeptideImportNode keys. Which fields Print reads depends on
 * the hit's keys: a titled hit stops after its title, while untitled hits go on to their run
 * names, retention time, m/z and charge.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MsmsImportExport;

namespace SearchHits
{
    /// <summary>
    /// Builds one peptide search hit of each kind and prints its fields read back by key.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var protein = PeptideSearchHitFromImport.CreateProteinEntries("P02769", "Serum albumin", 69293.4);
            var modifications = new[] { PeptideSearchHitFromImport.CreateModificationEntry("Oxidation (M)", 4) };
            var peptide = PeptideSearchHitFromImport.CreatePeptideEntries("LVNELTEFAK", 1162.62, modifications);
            // 754.2 s prints through TimeSpan's default format as 00:12:34.2000000.
            var retentionTime = TimeSpan.FromSeconds(754.2);

            Print("Exact run name", PeptideSearchHitFromImport.UntitledHitWithExactRunName("run01", protein, peptide, 61.5, retentionTime, 582.32, 2));
            // Unlike the exact variant, this factory takes the run name after the score, not
            // first.
            Print("Approximate run name", PeptideSearchHitFromImport.UntitledHitWithApproxRunName(protein, peptide, 61.5, "run0", retentionTime, 582.32, 2));
            Print("Title", PeptideSearchHitFromImport.TitledHit("Spectrum 1207 scans: 3361", protein, peptide, 61.5));
        }

        static void Print(string kind, IDictionary<string, object> hit)
        {
            // The invariant culture keeps a decimal point in masses and scores whatever the
            // machine's locale, so 69293.4 never prints as 69293,4.
            var culture = CultureInfo.InvariantCulture;
            Console.WriteLine(kind);
            Console.WriteLine(string.Format(culture, "  protein {0} ({1}), {2} Da, score {3}",
                hit.Get<string>(PeptideImportNode.ProteinAccession), hit.Get<string>(PeptideImportNode.ProteinDescription),
                hit.Get<double>(PeptideImportNode.ProteinMass), hit.Get<double>(PeptideImportNode.ProteinScore)));
            Console.WriteLine(string.Format(culture, "  peptide {0}, {1} Da",
                hit.Get<string>(PeptideImportNode.PeptideSequence), hit.Get<double>(PeptideImportNode.PeptideMass)));
            // Each modification comes back as its own key dictionary, read with the same Get calls
            // as the hit.
            foreach (var modification in hit.Get<IEnumerable<IDictionary<string, object>>>(PeptideImportNode.PeptideModifications))
            {
                Console.WriteLine(string.Format(culture, "  modification {0} at {1}",
                    modification.Get<string>(PeptideImportNode.ModificationDescription), modification.Get<int>(PeptideImportNode.ModificationPosition)));
            }
            // A titled hit has no m/z, and Get<T> on a missing key throws
            // InvalidOperationException, as the tests show, so this return has to come before the
            // reads below.
            if (hit.ContainsKey(PeptideImportNode.QueryTitle))
            {
                Console.WriteLine("  title '" + hit.Get<string>(PeptideImportNode.QueryTitle) + "'");
                return;
            }
            // An untitled hit holds the run name it was not given as an empty string, so one of
            // these two prints as ''.
            Console.WriteLine(string.Format(culture, "  exact run name '{0}', approximate run name '{1}'",
                hit.Get<string>(PeptideImportNode.ExactRunName), hit.Get<string>(PeptideImportNode.ApproximateRunName)));
            Console.WriteLine(string.Format(culture, "  retention time {0}, m/z {1}, charge {2}",
                hit.Get<TimeSpan>(PeptideImportNode.RetentionTime), hit.Get<double>(PeptideImportNode.Mz), hit.Get<int>(PeptideImportNode.Charge)));
        }
    }
}
