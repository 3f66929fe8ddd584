/*
 * Callback signatures for group additions and deletions, each given the group's code.
 */
namespace Synero.LanguageEditor.Factories
{
    public delegate void OnGroupAddedEvent(string code);
    public delegate void OnGroupDeletedEvent(string code);
}
