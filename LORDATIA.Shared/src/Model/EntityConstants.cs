/*
 * Declares a public class with no members in the model namespace.
 */
namespace LORDATIA.Shared.Model
{
    public class EntityConstants
    {


    }
}
