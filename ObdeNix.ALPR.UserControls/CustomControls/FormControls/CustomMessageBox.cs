/*
 * Shows an information box with an OK button, titled with the app title without its version.
 */
using System.Windows.Forms;
using ObdeNix.ALPR.UserControls.Base;

namespace ObdeNix.ALPR.UserControls.CustomControls.FormControls
{
    public static class CustomMessageBox
    {
        public static DialogResult Info(string text)
        {
            return MessageBox.Show(text, Global.GetAppTitle(false).Trim(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
