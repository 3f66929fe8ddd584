/*
 * Lists the kinds of value a model attribute's field can hold, from text to arrays.
 */
namespace LORDATIA.Shared.Model
{
    public enum EFieldType
    {
        TYPE_STRING,
        TYPE_INTEGER,
        TYPE_FLOAT,
        TYPE_BOOLEAN,
        TYPE_DATETIME,
        TYPE_DATE,
        TYPE_TIME,
        TYPE_ARRAY
    }
}
