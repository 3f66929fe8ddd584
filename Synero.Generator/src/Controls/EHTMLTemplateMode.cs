/*
 * Names two HTML template modes, one for an entity and one for search.
 */
namespace Synero.Generator.Controls
{
    public enum EHTMLTemplateMode
    {
        Entity,
        Search
    }
}
