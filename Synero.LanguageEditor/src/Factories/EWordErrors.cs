/*
 * Result codes returned by word edits, with None meaning success.
 */
namespace Synero.LanguageEditor.Factories
{
    public enum EWordErrors
    {
        None,
        WordDuplicated,
        GroupDuplicated,
        WordCodeInvalid
    }
}
