/*
 * String constants fix the key spellings for one imported peptide record, grouped by protein,
 * peptide, modification, score, query and spectrum fields, so every reader and writer of these
 * records uses the same names.
 */
namespace MsmsImportExport
{
    public static class PeptideImportNode 
    {
        public const string ProteinAccession = "proteinAccession";
        public const string ProteinDescription = "proteinDescription";
        public const string ProteinMass = "proteinMass";

        public const string PeptidePrecedingAA = "precedingAA"; 
        public const string PeptideFollowingAA = "followingAA";
        public const string PeptideSequence = "peptideSequence";
        public const string PeptideMass = "peptideMass";
        /// <summary>
        /// The value is plain "modifications" with no peptide prefix, unlike "peptideSequence" and
        /// "peptideMass".
        /// </summary>
        public const string PeptideModifications = "modifications";
        public const string ModificationPosition = "modificationPosition";
        public const string ModificationDescription = "modificationDescription";
        public const string ProteinScore = "proteinScore";
        public const string QueryTitle = "queryTitle";

        public const string Mz = "mz";
        /// <summary>
        /// The stored key is "z", not "charge", so a lookup that spells out the member name will
        /// not find it.
        /// </summary>
        public const string Charge = "z";
        public const string RetentionTime = "retentionTime";
        public const string ExactRunName = "exactRunName";
        public const string ApproximateRunName = "approximateRunName"; 
    }
}
