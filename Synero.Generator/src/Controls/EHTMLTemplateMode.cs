using System.Data.SqlTypes;
using System.Windows.Forms;
using Synero.Generator.Model;
using LORDATIA.Shared.Model;


namespace Synero.Generator.Controls
{
    /// <summary>
    /// Selects whether the HTML editor works on entity attributes or search attributes.
    /// </summary>
    public enum EHTMLTemplateMode
    {
        Entity,
        Search
    }
}
