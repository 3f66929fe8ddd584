/*
 * Control kinds a TemplateAttribute carries in its Type, written as an XML attribute.
 */
namespace Synero.Generator.Model
{
    public enum EHTMLControlType
    {
        HTML_INPUT,
        HTML_TEXT,
        HTML_EDITOR,
        HTML_CHECKBOX,
        HTML_DATETIME,
        HTML_DATE,
        HTML_TIME,
        HTML_SELECT,
        HTML_FILE
    }
}
