/*
 * Declares three modes, numbered 0, 1 and 2 in declaration order.
 */
namespace CALRIRO.Devenv.Controls
{
    public enum EditAttributesMode
    {
        Field,
        Search,
        List
    }
}
