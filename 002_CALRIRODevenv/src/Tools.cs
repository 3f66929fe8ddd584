using System.Windows.Forms;

namespace CALRIRO.Devenv
{
    public static class Tools
    {
        /// <summary>
        /// Walks up the parent chain, because a child control's own Site can be null even when the
        /// form is being designed. Returns false at the top of the chain.
        /// </summary>
        public static bool IsDesignMode(Control control)
        {
            if (control == null)
                return false;

            if (control.Site != null && control.Site.DesignMode)
                return true;

            return IsDesignMode(control.Parent);
        }
    }
}
