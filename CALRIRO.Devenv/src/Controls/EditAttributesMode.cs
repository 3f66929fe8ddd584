using System.Windows.Forms;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using CALRIRO.Devenv.Forms;
using LORDATIA.Database;
using System.Collections.Generic;

namespace CALRIRO.Devenv.Controls
{
    public enum EditAttributesMode
    {
        Field,
        Search,
        List
    }
}
