/*
 * Choices on a parse error: raise an event, skip the line, or throw.
 */
namespace MsmsImportExport
{
    public enum ParseErrorAction
    {
        RaiseEvent,
        AdvanceToNextLine,
        ThrowException,
    }
}
