using System;
using System.Drawing;
using System.Windows.Forms;
using ObdeNix.ALPR.Interface.AutoUpdater;
using ObdeNix.ALPR.UserControls.Base;
using ObdeNix.Common.Internationalization;

namespace ObdeNix.ALPR.Interface
{
    /// <summary>
    /// The ALPR Interface program's window, as far as its updater needs it: the automatic update
    /// check starts when it loads, and the menu offers the user's own check.
    /// </summary>
    public class MainForm : Form
    {
        private readonly AutoUpdaterApplication _autoUpdaterApplication;

        public MainForm()
        {
            StringResources.SetLanguage(StringResources.CurLang, "InterfaceLang");

            _autoUpdaterApplication = new AutoUpdaterApplication(this);

            var menu = new MenuStrip();
            menu.Items.Add("Check for updates", null, (sender, e) => _autoUpdaterApplication.CheckForUpdateProc(false));
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "Version " + _autoUpdaterApplication.CurrentVersion });
            Controls.Add(menu);
            MainMenuStrip = menu;
            ClientSize = new Size(400, 160);
            Text = Global.GetAppTitle(false).Trim();

            Load += (sender, e) => _autoUpdaterApplication.StartAutoCheckForUpdate();
        }

        public void BeginMainFormInvoke(Action action)
        {
            BeginInvoke(action);
        }
    }
}
