/*
 * Two WinForms helpers: one walks up the parent chain to detect a designer-hosted control, and one
 * uses reflection to turn on the protected DoubleBuffered property.
 */
using System.Reflection;
using System.Windows.Forms;

namespace LORDATIA.Shared.Helpers
{
    public static class ControlHelper
    {
        public static bool IsDesignMode(Control control)
        {
            if (control == null)
                return false;

            if (control.Site != null && control.Site.DesignMode)
                return true;

            // The recursion ends at the top-level control, whose null Parent makes it return
            // false.
            return IsDesignMode(control.Parent);
        }

        /// <summary>
        /// Turns on the protected DoubleBuffered property, so large grids repaint without flicker.
        /// </summary>
        public static void SetDoubleBuffered(Control control)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(control, true, null);
        }
    }
}
