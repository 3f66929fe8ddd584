/*
 * Defines three nullability choices: CheckEmpty, Yes and No.
 */
namespace LORDATIA.Shared.Model
{
    public enum ENullableType
    {
        CheckEmpty,
        Yes,
        No
    }
}
