/*
 * Lists the comparison kinds a search attribute can carry: equality, null checks, ordering, LIKE
 * patterns and case-insensitive ILIKE patterns, and array membership.
 */
namespace LORDATIA.Shared.Model
{
    public enum ESearchType
    {
        SEARCHTYPE_EQUALS,
        SEARCHTYPE_NOT_EQUALS,
        SEARCHTYPE_NULL,
        SEARCHTYPE_NOT_NULL,
        SEARCHTYPE_GE,
        SEARCHTYPE_LE,
        SEARCHTYPE_G,
        SEARCHTYPE_L,
        SEARCHTYPE_LEFT_LIKE,
        SEARCHTYPE_LEFT_ILIKE,
        SEARCHTYPE_RIGHT_LIKE,
        SEARCHTYPE_RIGHT_ILIKE,
        SEARCHTYPE_LIKE,
        SEARCHTYPE_ILIKE,
        SEARCHTYPE_ARRAY,
        SEARCHTYPE_NOT_INARRAY,
        SEARCHTYPE_NOT_APPLICABLE
    }
}
