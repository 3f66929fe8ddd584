/*
 * Kinds of output CodeGenerator can produce; ActionTemplate and PageTemplate both render from
 * Base.tt.
 */
namespace Synero.Generator.Model
{
    public enum ECodeType
    {
        Class,
        Factory,
        SaveAction,
        GetListAction,
        AddTemplate,
        EditTemplate,
        ListTemplate,
        DataTemplate,
        ActionTemplate,
        PageTemplate
    }
}
