/*
 * Names the options an entity can carry; members take implicit values 0 through 10 in declaration
 * order, so inserting or reordering members renumbers them.
 */
namespace LORDATIA.Shared.Model
{
    /// <summary>
    /// Per-entity options held in Entity.Flags.
    /// </summary>
    public enum EFlag
    {
        CanPages,
        CanRevisions,
        CanCache,
        CanLanguages,
        IsTree,
        IsLocked,
        WithoutTemplates,
        ReadOnlyTemplates,
        AddablePK,
        ExcludeObjectSupport,
        NoTranslationInLanguageEditor
    }
}
