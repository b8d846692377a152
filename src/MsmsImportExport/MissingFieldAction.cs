/*
 * Choices for an absent field: report a parse error, or substitute empty or null.
 */
namespace MsmsImportExport
{
    public enum MissingFieldAction
    {
        ParseError,
        ReplaceByEmpty,
        ReplaceByNull,
    }
}
