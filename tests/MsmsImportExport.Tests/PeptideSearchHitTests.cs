/*
 * Checks the key dictionaries built by PeptideSearchHitFromImport: each untitled factory keeps the
 * run name it is given and leaves the other one empty, and all protein, peptide, modification,
 * score and spectrum fields read back as given. A titled hit holds its title but no m/z, and a key
 * supplied by both the protein and the peptide entries is refused. The helpers call the entry
 * factories again for every hit they feed.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace MsmsImportExport.Tests
{
    public class PeptideSearchHitTests
    {
        /// <summary>
        /// Built once for the class and passed to every Peptide() call, so each hit should read
        /// back position 3.
        /// </summary>
        static readonly IDictionary<string, object> Oxidation = PeptideSearchHitFromImport.CreateModificationEntry("Oxidation (M)", 3);

        static IEnumerable<KeyValuePair<string, object>> Protein()
        {
            return PeptideSearchHitFromImport.CreateProteinEntries("P02769", "Serum albumin", 69293.0);
        }

        static IEnumerable<KeyValuePair<string, object>> Peptide()
        {
            return PeptideSearchHitFromImport.CreatePeptideEntries("LVNEMTEFAK", 1179.58, new[] { Oxidation });
        }

        [Fact]
        public void UntitledHitsKeepTheGivenRunNameAndTheirFields()
        {
            var retentionTime = TimeSpan.FromSeconds(754.2);
            var exact = PeptideSearchHitFromImport.UntitledHitWithExactRunName("run01", Protein(), Peptide(), 61.5, retentionTime, 590.79, 2);
            var approximate = PeptideSearchHitFromImport.UntitledHitWithApproxRunName(Protein(), Peptide(), 61.5, "run0", retentionTime, 590.79, 2);

            Assert.Equal("run01", exact.Get<string>(PeptideImportNode.ExactRunName));
            // The run name a factory is not given reads back as an empty string, not as a missing
            // key.
            Assert.Equal(string.Empty, exact.Get<string>(PeptideImportNode.ApproximateRunName));
            Assert.Equal("run0", approximate.Get<string>(PeptideImportNode.ApproximateRunName));
            Assert.Equal(string.Empty, approximate.Get<string>(PeptideImportNode.ExactRunName));
            foreach (var hit in new[] { exact, approximate })
            {
                Assert.Equal("P02769", hit.Get<string>(PeptideImportNode.ProteinAccession));
                Assert.Equal("Serum albumin", hit.Get<string>(PeptideImportNode.ProteinDescription));
                Assert.Equal(69293.0, hit.Get<double>(PeptideImportNode.ProteinMass));
                Assert.Equal("LVNEMTEFAK", hit.Get<string>(PeptideImportNode.PeptideSequence));
                Assert.Equal(1179.58, hit.Get<double>(PeptideImportNode.PeptideMass));
                // Assert.Single also proves the hit holds exactly one modification.
                var modification = Assert.Single(hit.Get<IEnumerable<IDictionary<string, object>>>(PeptideImportNode.PeptideModifications));
                Assert.Equal("Oxidation (M)", modification.Get<string>(PeptideImportNode.ModificationDescription));
                Assert.Equal(3, modification.Get<int>(PeptideImportNode.ModificationPosition));
                Assert.Equal(61.5, hit.Get<double>(PeptideImportNode.ProteinScore));
                Assert.Equal(retentionTime, hit.Get<TimeSpan>(PeptideImportNode.RetentionTime));
                Assert.Equal(590.79, hit.Get<double>(PeptideImportNode.Mz));
                Assert.Equal(2, hit.Get<int>(PeptideImportNode.Charge));
                // The charge can also be read under the plain key "Z".
                Assert.Equal(2, hit.Get<int>("Z"));
            }
        }

        [Fact]
        public void TitledHitCarriesItsTitleAndNoMz()
        {
            var hit = PeptideSearchHitFromImport.TitledHit("spectrum 42", Protein(), Peptide(), 61.5);

            Assert.Equal("spectrum 42", hit.Get<string>(PeptideImportNode.QueryTitle));
            // Get<T> throws InvalidOperationException on the missing m/z key, while the overload
            // taking a default returns that default, here -1.0.
            Assert.Throws<InvalidOperationException>(() => hit.Get<double>(PeptideImportNode.Mz));
            Assert.Equal(-1.0, hit.Get(PeptideImportNode.Mz, -1.0));
        }

        [Fact]
        public void KeyRepeatedAcrossProteinAndPeptideIsRejected()
        {
            // This entry repeats the "ProteinMass" key that the protein entries carry, and
            // building the hit throws ArgumentException instead of letting one value replace the
            // other.
            var peptide = new[] { new KeyValuePair<string, object>("ProteinMass", 1.0) };

            Assert.Throws<ArgumentException>(() => PeptideSearchHitFromImport.TitledHit("spectrum 42", Protein(), peptide, 61.5));
        }
    }
}
