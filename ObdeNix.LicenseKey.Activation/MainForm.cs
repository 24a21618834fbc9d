/*
 * Runs a small activation window. Command-line options are read into MyArguments, which set the
 * window title, the language and the icon. When the user activates, the key is checked in order:
 * it must not be empty, the helper executable must sit beside this one, the key must decode
 * locally, and a remote check must accept it. The decoded data is then reformatted through
 * LicenseKeyCore and handed, with the key, to a separately started helper process. If argument
 * parsing fails, an error box is shown and the form closes itself during Load.
 */
using ObdeNix.Common.Base;
using ObdeNix.LicenseKey.Core;
using ObdeNixLicenseKeyCpp;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ObdeNix.Common.Internationalization;
using System.Drawing;
using ObdeNix.Common.Helpers;
using ObdeNix.Common.Controllers;

namespace ObdeNix.LicenseKey.Activation
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Base name of the helper program. ".exe" is appended for the existence check, and the
        /// bare name is passed to ProcessHelper.StartProcess; both use the application's base
        /// directory.
        /// </summary>
        private const string obdenixLicenseKeyRegeditAppName = "ObdeNix.LicenseKey.Regedit";
        private const string defaultCheckLicenseUrl = "http://license-server.example:19177/api/license-key/check";
        private const string defaultActivationLicenseUrl = "http://license-server.example:19177/api/license-key/activation";

        /// <summary>
        /// Holds the flag buttons' original background colour, captured on the first
        /// SetActiveLanguage call so that earlier highlighting can be undone.
        /// </summary>
        private Color? _defaultButtonBgColor;
        /// <summary>
        /// Stays null if ParseArguments throws.
        /// </summary>
        private MyArguments myArguments;

        public MainForm(string[] args)
        {
            InitializeComponent();
            InitializeAll(args);
        }

        private void InitializeAll(string[] args)
        {
            try
            {
                // Must run before ApplyLanguage, because SetControlLanguageText reads
                // myArguments.AppName.
                myArguments = ParseArguments(args);

                ApplyLanguage(myArguments.Language);

                SetAppIcon(myArguments.AppType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // Closing is deferred to the Load event, so the form shuts as soon as it loads
                // instead of staying open without arguments.
                this.Load += MainForm_ExitLoad;
            }
        }

        private void ApplyLanguage(LANGUAGE_ENUM lang)
        {
            // The language must be switched before any text is looked up, and SetActiveLanguage
            // reads StringResources.CurLang afterwards.
            StringResources.SetLanguage(lang, "ActivationLang");

            SetControlLanguageText();

            SetActiveLanguage();
        }

        private void SetAppIcon(APP_TYPE_ENUM appType)
        {
            // Only ALPR swaps the icon; every other type keeps the form's default.
            if (appType == APP_TYPE_ENUM.ALPR)
            {
                Icon = ObdeNix.LicenseKey.Activation.Properties.Resources.alpr_icon;
            }
        }

        private void SetControlLanguageText()
        {
            // The title comes from the app-name argument rather than the string table, so it stays
            // the same when the language changes.
            this.Text = myArguments.AppName;
            titleLabel.Text = StringResources.Find("DESC_1");
            descLabel.Text = StringResources.Find("DESC_2");
            activationButton.Text = StringResources.Find("ACTIVATION_BUTTON");
            closeButton.Text = StringResources.Find("CLOSE_BUTTON");
        }

        private void SetActiveLanguage()
        {
            if (!_defaultButtonBgColor.HasValue)
            {
                _defaultButtonBgColor = viButton.BackColor;
            }

            // All three buttons are reset first so that only the current language stays
            // highlighted. A language other than VI, EN or JA leaves none highlighted.
            viButton.BackColor = _defaultButtonBgColor.Value;
            enButton.BackColor = _defaultButtonBgColor.Value;
            jaButton.BackColor = _defaultButtonBgColor.Value;

            if (StringResources.CurLang == LANGUAGE_ENUM.VI)
            {
                viButton.BackColor = viButton.FlatAppearance.MouseOverBackColor;
            }
            else if (StringResources.CurLang == LANGUAGE_ENUM.EN)
            {
                enButton.BackColor = enButton.FlatAppearance.MouseOverBackColor;
            }
            else if (StringResources.CurLang == LANGUAGE_ENUM.JA)
            {
                jaButton.BackColor = jaButton.FlatAppearance.MouseOverBackColor;
            }
        }

        private void MainForm_ExitLoad(object sender, EventArgs e)
        {
            this.Close();
        }

        private MyArguments ParseArguments(string[] args)
        {
            // At least two arguments are required; fewer throws, and InitializeAll shows the
            // message.
            if (args == null || args.Length < 2)
            {
                throw new Exception("Vui lòng truyền app type vào arguments: ObdeNix Activation.exe -type [app type]");
            }

            var _myArguments = new MyArguments();

            for (int i = 0; i < args.Length; i++)
            {
                // Option names match after trimming and lower-casing, so "-TYPE" works the same as
                // "-type". Unrecognised arguments are skipped.
                var argument = args[i].Trim().ToLower();

                switch (argument)
                {
                    case "--app-type":
                    case "-type":
                        // An option given as the last argument has no value and is ignored.
                        // Otherwise the next argument is read as its value and i++ skips past it.
                        if ((i + 1) == args.Length)
                        {
                            break;
                        }
                        // Int32.Parse throws on non-numeric text, and the number is cast to the
                        // enum without a range check. For example, "-type 2" sets AppType to
                        // (APP_TYPE_ENUM)2.
                        _myArguments.AppType = (APP_TYPE_ENUM)Int32.Parse(args[i + 1].Trim());
                        i++;
                        break;

                    case "--app-name":
                    case "-name":
                        if ((i + 1) == args.Length)
                        {
                            break;
                        }
                        _myArguments.AppName = args[i + 1].Trim();
                        i++;
                        break;

                    case "--language":
                    case "-lang":
                        if ((i + 1) == args.Length)
                        {
                            break;
                        }
                        _myArguments.Language = (LANGUAGE_ENUM)Int32.Parse(args[i + 1].Trim());
                        i++;
                        break;

                    case "--process-name":
                        if ((i + 1) == args.Length)
                        {
                            break;
                        }
                        _myArguments.ProcessName = args[i + 1].Trim();
                        i++;
                        break;
                }
            }

            return _myArguments;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void activationButton_Click(object sender, EventArgs e)
        {
            // Each failed step below shows a message and returns. The local checks and decoding
            // run before the network call.
            var licenseKey = licenseKeyTextBox.Text.Trim();

            if (string.IsNullOrWhiteSpace(licenseKey))
            {
                MessageBox.Show(StringResources.Find("PLEASE_ENTER_KEY"), StringResources.Find("INFOMATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            var currentDir = AppDomain.CurrentDomain.BaseDirectory;
            var regeditAppPath = Path.Combine(currentDir, $"{obdenixLicenseKeyRegeditAppName}.exe");
            if (!File.Exists(regeditAppPath))
            {
                MessageBox.Show(StringResources.Find("NOT_FOUND_REGEDIT_APP"), StringResources.Find("INFOMATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            var data = ParseLicenseKey(licenseKey);
            if (data == null)
            {
                return;
            }

            var checkLicenseKeyResult = CheckLicenseKey(licenseKey);
            if (!checkLicenseKeyResult)
            {
                MessageBox.Show(StringResources.Find("NOT_FOUND_KEY"), StringResources.Find("INFOMATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Turns the decrypted text into LicenseKeyCore's registry-info object and back into a
            // string, which becomes the --data value.
            var licenseKeyInfo = new LicenseKeyCore().ConvertLicenseKeyInfoToRegeditLicenseKeyInfo(data);
            data = new LicenseKeyCore().ConvertRegeditLicenseInfoToStringFormat(licenseKeyInfo);

            // Each free-text value is escaped and wrapped in quotes. The activation URL and the
            // numeric language value are inserted without escaping.
            var args = $"--app-name \"{EscapeArgument(myArguments.AppType.ToString())}\" --license-key \"{EscapeArgument(licenseKey)}\" --data \"{EscapeArgument(data)}\" --activation-api \"{defaultActivationLicenseUrl}\" --language {(int)StringResources.CurLang} --main-process-name \"{EscapeArgument(myArguments.ProcessName)}\" --process-name \"{EscapeArgument(ProcessHelper.GetCurrentProcessName())}\"";
            ProcessHelper.StartProcess(obdenixLicenseKeyRegeditAppName, currentDir, args, true, true, true);
        }

        /// <summary>
        /// Prepares a value to sit inside double quotes on a Windows command line; null or empty
        /// input becomes "".
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value ?? string.Empty;
            }

            // Every quote gets its preceding backslashes doubled plus one more backslash, so a"b
            // becomes a\"b.
            var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they cannot escape the closing quote the caller
            // adds; c:\dir\ becomes c:\dir\\.
            return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
        }

        private string ParseLicenseKey(string licenseKey)
        {
            int appendIndex;
            // Yields part of the decryption key, plus the index of the dash group that carried it.
            var privateKey = GetRandomPrivateKey(licenseKey, out appendIndex);
            if (privateKey == null)
            {
                MessageBox.Show(StringResources.Find("LICENSE_KEY_INVALID"), StringResources.Find("INFOMATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            var _const = new Const();
            // The full key is the uppercased default key from Const followed by the part derived
            // from the license key.
            privateKey = _const.GetDefaultLicensePrivateKey().ToUpper() + privateKey;

            var lisKeys = licenseKey.Split('-');
            licenseKey = string.Empty;

            // Rebuilds the key without the group at appendIndex and without the last group, which
            // the loop bound excludes. With groups G0-G1-G2-G3-G4 and appendIndex 1, this gives
            // "G0-G2-G3-" and then "G0-G2-G3".
            for (int i = 0; i < lisKeys.Length - 1; i++)
            {
                if (i != appendIndex)
                {
                    licenseKey += lisKeys[i] + "-";
                }
            }

            licenseKey = licenseKey.Substring(0, licenseKey.Length - 1);
            byte[] licenseKeyForme;
            try
            {
                // Convert.ToByte throws FormatException on non-hex pairs, and that is reported as
                // an invalid key.
                licenseKeyForme = ConvertHexToBytes(licenseKey);
            }
            catch (FormatException)
            {
                MessageBox.Show(StringResources.Find("LICENSE_KEY_INVALID"), StringResources.Find("INFOMATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            licenseKey = Encoding.UTF8.GetString(licenseKeyForme);
            // A null result means decryption failed, and it is reported as an invalid key.
            licenseKey = Common.Base.Crypt.Decrypt(licenseKey, privateKey);

            if (licenseKey == null)
            {
                MessageBox.Show(StringResources.Find("LICENSE_KEY_INVALID"), StringResources.Find("INFOMATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            return licenseKey;
        }

        /// <summary>
        /// Dashes are removed, then each pair of characters is parsed as base 16; "4A-6B" gives
        /// {0x4A, 0x6B}. With an odd length, Length / 2 rounds down, so the last character is
        /// dropped.
        /// </summary>
        private byte[] ConvertHexToBytes(string hex)
        {
            hex = hex.Replace("-", "");
            byte[] raw = new byte[hex.Length / 2];

            for (int i = 0; i < raw.Length; i++)
            {
                raw[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return raw;
        }

        /// <summary>
        /// The key's first character picks a group index. That group's first character is swapped
        /// for its position in numberKeys, and the last group's second character is swapped for its
        /// position in charKeys, followed by the last group's first character. Characters not found
        /// in a table stay as they are. For example, group "5F2" and last group "QA9" give "1F2" +
        /// "2Q" = "1F22Q". Any exception, such as a group index past the end or a group that is too
        /// short, returns null.
        /// </summary>
        private string GetRandomPrivateKey(string licenseKey, out int index)
        {
            index = GetAppendIndex(licenseKey[0].ToString());

            try
            {
                var subKeys = licenseKey.Split('-');
                var randomKey = subKeys[index];
                var selectSubKey = subKeys[subKeys.Length - 1];

                var numberKeys = new string[] { "1", "5", "3", "6", "8", "0", "2", "9", "7" };
                var current = randomKey[0].ToString();
                for (int i = 0; i < numberKeys.Length; i++)
                {
                    if (current.Equals(numberKeys[i]))
                    {
                        current = i.ToString();
                        break;
                    }
                }

                randomKey = current + randomKey.Substring(1);

                var charKeys = new string[] { "E", "C", "A", "B", "F", "D", "H", "J", "K" };
                current = selectSubKey[1].ToString();
                for (int i = 0; i < charKeys.Length; i++)
                {
                    if (current.Equals(charKeys[i]))
                    {
                        current = i.ToString();
                        break;
                    }
                }

                selectSubKey = current + selectSubKey.Substring(0, 1);

                return randomKey + selectSubKey;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Digits 1–8 are returned unchanged, 0 maps to 1 and 9 maps to 6. "A" gives 5, "B" gives
        /// 1, and any other character falls back to 3.
        /// </summary>
        private int GetAppendIndex(string character)
        {
            var index = 3;

            try
            {
                index = int.Parse(character);
            }
            catch
            {
                if (character.Equals("A"))
                {
                    return 5;
                }
                else if (character.Equals("B"))
                {
                    return 1;
                }
                else
                {
                    return index;
                }
            }

            if (index == 0)
            {
                return 1;
            }

            if (index > 8)
            {
                return 6;
            }

            return index;
        }

        private bool CheckLicenseKey(string licenseKey)
        {
            // Posts an object whose only property is key, with a timeout argument of 10000. Any
            // result other than RESULT_ENUM.C_OK counts as rejected.
            var obj = new { key = licenseKey };
            var checkKeyResult = HttpController.SendPostRequest(defaultCheckLicenseUrl, obj, (string)null, 10000);
            return checkKeyResult.Result == RESULT_ENUM.C_OK;
        }

        /// <summary>
        /// Each flag button re-runs ApplyLanguage, which refreshes the texts and moves the
        /// highlight.
        /// </summary>
        private void enButton_Click(object sender, EventArgs e)
        {
            ApplyLanguage(LANGUAGE_ENUM.EN);
        }

        private void viButton_Click(object sender, EventArgs e)
        {
            ApplyLanguage(LANGUAGE_ENUM.VI);
        }

        private void jaButton_Click(object sender, EventArgs e)
        {
            ApplyLanguage(LANGUAGE_ENUM.JA);
        }
    }

    /// <summary>
    /// The defaults apply when an option is missing. AppType then holds the enum's zero value, and
    /// Language falls back to EN.
    /// </summary>
    public class MyArguments
    {
        public APP_TYPE_ENUM AppType { get; set; }
        public string AppName { get; set; } = "Kích hoạt ứng dụng";
        public LANGUAGE_ENUM Language { get; set; } = LANGUAGE_ENUM.EN;
        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public string ProcessName { get; set; } = "";
    }
}
