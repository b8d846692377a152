using System;
using System.Collections.Generic;
using System.Linq;

namespace MsmsImportExport
{
    /// <summary>
    /// Constructs peptide search hit dictionaries from collections of
    /// key-value pairs.  You may use these methods with simple
    /// collections, but they are primarily designed to constraint the
    /// variability observed coming from MSMS import and export formats.
    /// </summary>
    public static class PeptideSearchHitFromImport
    {
        /// <summary>
        /// Creates a sequence of peptide descriptors.
        /// </summary>
        /// <param name="sequence">The amino acid sequence.</param>
        /// <param name="molecularMass">The molecular mass in Daltons including modifications.</param>
        /// <param name="modifications">Additional sets of key-value pairs to include with the peptide information. Ideally, these associations be constructed via <see cref="CreateModificationEntry"/>.</param>
        // ReSharper disable PossibleMultipleEnumeration
        public static IEnumerable<KeyValuePair<string, object>> CreatePeptideEntries(string sequence, double molecularMass,
                                                                                     IEnumerable<IDictionary<string, object>> modifications)
        {
            // Keys are yielded in this fixed order each time the sequence is enumerated.
            yield return new KeyValuePair<string, object>("peptideSequence", sequence);
            // Copying to a list captures the modifications once, so the stored value does not
            // re-run a lazy query when read later.
            yield return new KeyValuePair<string, object>("modifications", modifications.ToList());
            yield return new KeyValuePair<string, object>("peptideMass", molecularMass);
        }
        // ReSharper restore PossibleMultipleEnumeration

        /// <summary>
        /// Creates the protein entries.
        /// </summary>
        /// <param name="accession">The accession number.</param>
        /// <param name="description">The custom description.</param>
        /// <param name="proteinMass">The protein mass in Daltons.</param>
        public static IEnumerable<KeyValuePair<string, object>> CreateProteinEntries(string accession, string description, double proteinMass)
        {
            yield return new KeyValuePair<string, object>("proteinAccession", accession);
            yield return new KeyValuePair<string, object>("proteinDescription", description);
            yield return new KeyValuePair<string, object>("proteinMass", proteinMass);
        }

        /// <summary>
        /// Creates a set of key-value pairs that describe a modification
        /// applied to a peptide.
        /// </summary>
        /// <param name="description">The description that identifies this modification.</param>
        /// <param name="position">The zero-based position of this modification in the amino acid sequence.</param>
        public static IDictionary<string, object> CreateModificationEntry(string description, int position)
        {
            // Keys ignore case, matching the hit dictionaries built below.
            var modification = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            modification.Add("modificationDescription", description);
            modification.Add("modificationPosition", position);
            return modification;
        }

        // ReSharper disable PossibleMultipleEnumeration
        public static IDictionary<string, object> UntitledHitWithExactRunName(
            string exactRunName, IEnumerable<KeyValuePair<string, object>> protein,
            IEnumerable<KeyValuePair<string, object>> peptide,
            double score,
            TimeSpan retentionTime, double mz, int charge)
        {
            // An exact run name is paired with an empty approximate name, so a reader can tell
            // which of the two was supplied.
            return CreateUntitledHit(exactRunName, protein, peptide, score, string.Empty, retentionTime, mz, charge);
        }
        // ReSharper restore PossibleMultipleEnumeration

        // ReSharper disable PossibleMultipleEnumeration
        public static IDictionary<string, object> UntitledHitWithApproxRunName(
            IEnumerable<KeyValuePair<string, object>> protein,
            IEnumerable<KeyValuePair<string, object>> peptide,
            double score,
            string approximateRunName, TimeSpan retentionTime, double mz, int charge)
        {
            // The reverse of the exact-name case: the exact run name is left empty.
            return CreateUntitledHit(string.Empty, protein, peptide, score, approximateRunName, retentionTime, mz, charge);
        }
        // ReSharper restore PossibleMultipleEnumeration

        static IDictionary<string, object> CreateUntitledHit(string exactRunName,
                                                 // ReSharper disable ParameterTypeCanBeEnumerable.Local
                                                 IEnumerable<KeyValuePair<string, object>> protein,
                                                 IEnumerable<KeyValuePair<string, object>> peptide,
                                                 // ReSharper restore ParameterTypeCanBeEnumerable.Local
                                                 double score,
                                                 string approximateRunName, TimeSpan rt, double mz, int charge)
        {
            // Keys compare case-insensitively, so entries differing only in case count as
            // duplicates.
            var hit = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // Protein and peptide entries are merged into one flat dictionary; a key repeated
            // across them, or equal to a fixed key added afterwards such as "mz", makes the add
            // throw.
            hit.AddRange(protein);
            hit.AddRange(peptide);
            hit.Add("proteinScore", score);
            hit.Add("approximateRunName", approximateRunName);
            hit.Add("exactRunName", exactRunName);
            // Retention time is stored as a TimeSpan, not as seconds.
            hit.Add("retentionTime", rt);
            hit.Add("mz", mz);
            hit.Add("z", charge);
            return hit;
        }

        // ReSharper disable PossibleMultipleEnumeration
        public static IDictionary<string, object> TitledHit(
            string title, IEnumerable<KeyValuePair<string, object>> protein,
            IEnumerable<KeyValuePair<string, object>> peptide,
            double score)
        {
            // Titled hits carry no run name, retention time, m/z or charge; the spectrum is
            // identified by its title alone.
            var hit = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            hit.AddRange(protein);
            hit.AddRange(peptide);
            hit.Add("proteinScore", score);

            // Different programs seem to use different key names for the
            // titles associated with MS spectra.
            hit.Add("queryTitle", title);
            return hit;
        }
        // ReSharper restore PossibleMultipleEnumeration
    }
}
