/*
 * Hosts the engine control in a hidden tray window and serves recognition over HTTP. On Load it
 * initializes the engine, reads the port setting, starts the web server on that port and shows the
 * tray icon, stopping at the first step that throws. Minimizing sends the window to the tray, and
 * double-clicking the icon restores it. The exposed labels are the ones the engine wrapper writes
 * results into.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Japanese.ALPR.Server.AxRenbedorAlpr;
using Japanese.ALPR.Server.Base;
using Japanese.ALPR.Server.Properties;
using Japanese.ALPR.Server.WebServer;

namespace Japanese.ALPR.Server
{
    public partial class MainForm : Form
    {
        private MyWebServer _myWebServer;

        public Label LicensePlateLabel
        {
            get { return licensePlateLabel; }
        }

        public Label ConfidenceLabel
        {
            get { return confidenceLabel; }
        }

        public Label TimeLabel
        {
            get { return timeLabel; }
        }

        /// <summary>
        /// Used when the WebPort app setting is absent.
        /// </summary>
        private int _webPort = 2812;

        public MainForm()
        {
            InitializeComponent();

            // Assigned before Load so the engine wrapper can reach the labels on its first call.
            Global.mainForm = this;

            this.Load += MainForm_Load;
            this.FormClosing += MainForm_FormClosing;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Detaches itself so the setup runs at most once.
                this.Load -= MainForm_Load;

                // Must come first. If it throws, the config, web server and tray icon steps are
                // skipped and only a message box appears.
                AxRenbedorAlprAPI.Instance.InitializeLib(this.axRenbedorAlpr);

                ReadAppConfig();
                StartWebServer();
                InitNotifyIcon();

                // Attached last, so minimize-to-tray starts only after the icon is ready.
                this.SizeChanged += MainForm_SizeChanged;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void ReadAppConfig()
        {
            if (ConfigurationManager.AppSettings["WebPort"] != null)
            {
                // A non-numeric value makes int.Parse throw here, which is caught above before any
                // server starts.
                _webPort = int.Parse(ConfigurationManager.AppSettings["WebPort"]);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopWebServer();
        }

        private void InitNotifyIcon()
        {
            notifyIcon.Icon = Resources.fuji;
            notifyIcon.Text = this.Text;

            notifyIcon.ContextMenuStrip = new ContextMenuStrip();
            notifyIcon.ContextMenuStrip.Items.Add("Exit", null, CloseApp_Clicked);

            notifyIcon.MouseDoubleClick += NotifyIcon_MouseDoubleClick;

            ShowNotifyIcon();
        }

        private void ShowNotifyIcon()
        {
            notifyIcon.Visible = true;
            this.Visible = false;
            this.ShowInTaskbar = false;
            this.Hide();
        }

        /// <summary>
        /// True only while a restore is in progress, so SizeChanged raised during Show does not
        /// send the form straight back to the tray.
        /// </summary>
        private bool isDblClicked = false;

        private void NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            isDblClicked = true;

            notifyIcon.Visible = false;
            this.Visible = true;
            this.ShowInTaskbar = true;

            this.Show();
            this.BringToFront();

            isDblClicked = false;
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.isDblClicked)
            {
                return;
            }

            if (this.WindowState == FormWindowState.Minimized)
            {
                ShowNotifyIcon();
            }
        }

        private void CloseApp_Clicked(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void StartWebServer()
        {

            _myWebServer = new MyWebServer();
            _myWebServer.Start(_webPort);

            // Shows the address that Route maps to the recognition controller.
            apiUrlTextBox.Text = "http://localhost:" + _webPort.ToString() + "/api/recognition";
        }

        private void StopWebServer()
        {
            // Null here if Load failed before StartWebServer ran, so there is nothing to stop.
            _myWebServer?.Stop();
        }

        private void testButton_Click(object sender, EventArgs e)
        {
            var dia = new OpenFileDialog();
            dia.Filter = "JPG (*.jpg)|*.jpg|PNG(*.png)|*.png";

            if (dia.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // A click handler already runs on the UI thread, so Recognition is called
                    // directly rather than through RecognitionInvoke.
                    AxRenbedorAlprAPI.Instance.Recognition(dia.FileName);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
            }
        }
    }
}
