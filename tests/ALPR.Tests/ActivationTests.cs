/*
 * Drive the activation window, MainForm, through its constructor arguments, its buttons and a few
 * private or static members, and check the texts, icon, colours and message boxes it produces. UI
 * tests run their bodies inside Ui.Run and pass control names to Ui.Field. The registration
 * program's path beside the test binaries is shared disk state. One test deletes it to reach the
 * not-found message. Another writes an empty file there to pass that check, and deletes it again
 * in a finally block.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ObdeNix.Common.Base;
using ObdeNix.Common.Internationalization;
using ObdeNix.LicenseKey.Activation;
using Xunit;

namespace ALPR.Tests
{
    public class ActivationTests
    {
        /// <summary>
        /// Short flags are used here, while the first test's second form uses the long forms; both
        /// must parse the same way. With "-lang 1" the texts come out in English.
        /// </summary>
        private static readonly string[] StartArgs = { "-type", "1", "-name", "ALPR", "-lang", "1", "--process-name", "X" };
        private static readonly string RegeditApp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObdeNix.LicenseKey.Regedit.exe");

        private static string Text(Form form, string control) => Ui.Field<Control>(form, control).Text;

        /// <summary>
        /// Button.PerformClick does nothing unless the button can be selected, which needs a
        /// visible form, so the tests that click first create the form through Shown.
        /// </summary>
        private static void Click(Form form, string button) => Ui.Field<Button>(form, button).PerformClick();

        private static MainForm Shown(string[] args)
        {
            var form = new MainForm(args);
            form.Show();
            return form;
        }

        private static void Activate(Form form, string key)
        {
            Ui.Field<TextBox>(form, "licenseKeyTextBox").Text = key;
            Click(form, "activationButton");
        }

        /// <summary>
        /// Type 1 gives the window its own icon, while type 2 keeps the default Form icon. Language
        /// 2 gives Japanese texts, as the close button shows.
        /// </summary>
        [Fact]
        public void Start_TitlesTheWindowAndShowsTheLanguageAndIcon()
        {
            Ui.Run(() =>
            {
                var alpr = new MainForm(StartArgs);
                Assert.Equal("ALPR", alpr.Text);
                Assert.Equal("Enter the activation key to use the software", Text(alpr, "titleLabel"));
                Assert.Equal("Activate", Text(alpr, "activationButton"));
                Assert.NotSame(new Form().Icon, alpr.Icon);

                var other = new MainForm(new[] { "--app-type", "2", "--app-name", "Other", "--language", "2" });
                Assert.Equal("Other", other.Text);
                Assert.Equal("閉じる", Text(other, "closeButton"));
                Assert.Same(new Form().Icon, other.Icon);
            });
        }

        /// <summary>
        /// Each case fails inside the constructor. A missing type value gives the Vietnamese usage
        /// text, and a non-numeric type or language gives the FormatException message of int.Parse.
        /// The expected entry has nothing before ": ".
        /// </summary>
        [Theory]
        [InlineData(new[] { "-type" }, "Vui lòng truyền app type vào arguments: ObdeNix Activation.exe -type [app type]")]
        [InlineData(new[] { "-type", "ALPR" }, "Input string was not in a correct format.")]
        [InlineData(new[] { "-type", "1", "--language", "vi" }, "Input string was not in a correct format.")]
        public void Start_WithBadArgumentsShowsTheMessageThenCloses(string[] args, string message)
        {
            Ui.Run(() =>
            {
                MainForm form = null;
                Assert.Equal(new[] { ": " + message }, Ui.MessageBoxes(() => form = new MainForm(args)));

                // The form closes itself once it is shown and its messages are pumped, so after
                // DoEvents it is already disposed.
                form.Show();
                Application.DoEvents();

                Assert.True(form.IsDisposed);
            });
        }

        /// <summary>
        /// A flag with no value after it is ignored. The language stays English and, with no name
        /// given, the title falls back to the Vietnamese default.
        /// </summary>
        [Fact]
        public void Start_ValueMissingAtTheEndKeepsTheDefault()
        {
            Ui.Run(() =>
            {
                var form = new MainForm(new[] { "-name", "A", "-lang" });
                Assert.Equal("A", form.Text);
                Assert.Equal(LANGUAGE_ENUM.EN, StringResources.CurLang);

                form = new MainForm(new[] { "-type", "1", "-name" });
                Assert.Equal("Kích hoạt ứng dụng", form.Text);
            });
        }

        [Fact]
        public void LanguageButtons_SwitchEveryTextAndHighlightTheActiveOne()
        {
            Ui.Run(() =>
            {
                var form = Shown(StartArgs);
                // The colour viButton has before any click, with English as the start language, is
                // the unhighlighted colour that every inactive button must return to.
                var normal = Ui.Field<Button>(form, "viButton").BackColor;

                Click(form, "jaButton");
                Assert.Equal("ソフトウェアを使用するにはアクティベーションキーを入力してください", Text(form, "titleLabel"));
                Assert.Equal("有効化", Text(form, "activationButton"));
                Assert.Equal(Color.LightGray, Ui.Field<Button>(form, "jaButton").BackColor);
                Assert.Equal(normal, Ui.Field<Button>(form, "enButton").BackColor);

                Click(form, "viButton");
                Assert.Equal("Nhập mã kích hoạt để sử dụng phần mềm", Text(form, "titleLabel"));
                Assert.Equal("Đóng", Text(form, "closeButton"));
                Assert.StartsWith("Nếu bạn không có mã kích hoạt", Text(form, "descLabel"));
                Assert.Equal(Color.LightGray, Ui.Field<Button>(form, "viButton").BackColor);
                Assert.Equal(normal, Ui.Field<Button>(form, "jaButton").BackColor);

                Click(form, "enButton");
                Assert.Equal("Close", Text(form, "closeButton"));
                Assert.Equal(Color.LightGray, Ui.Field<Button>(form, "enButton").BackColor);
                Assert.Equal(normal, Ui.Field<Button>(form, "viButton").BackColor);
            });
        }

        [Fact]
        public void Activation_EmptyKeyOrNoRegistrationProgram()
        {
            Ui.Run(() =>
            {
                // With the registration program removed, a key of only spaces still gets the
                // empty-key message, so the blank check comes before the file check. A non-blank
                // key then reaches the not-found message.
                File.Delete(RegeditApp);
                var form = Shown(StartArgs);

                Assert.Equal(new[] { "Information: Please enter the activation key!" }, Ui.MessageBoxes(() => Activate(form, "   ")));
                Assert.Equal(new[] { "Information: The licence registration program ObdeNix.LicenseKey.Regedit.exe was not found!" }, Ui.MessageBoxes(() => Activate(form, "1-AB-CD")));
            });
        }

        [Theory]
        [InlineData("1")]
        [InlineData("1-2")]
        [InlineData("A-ZZ-GG-HH-II-JJ-KK")]
        [InlineData("3-41424344-45464748-2A2B-C1")]
        [InlineData("B-4D4E-4F50-5152-E3")]
        public void Activation_KeyThatDoesNotDecodeIsInvalid(string key)
        {
            Ui.Run(() =>
            {
                // An empty file by that name is enough to pass the existence check, so each key
                // here must be turned down as invalid. The finally block removes the file so that
                // the missing-program test is not affected.
                File.WriteAllText(RegeditApp, "");
                try
                {
                    var form = Shown(StartArgs);
                    Assert.Equal(new[] { "Information: The activation key is invalid!" }, Ui.MessageBoxes(() => Activate(form, key)));
                }
                finally
                {
                    File.Delete(RegeditApp);
                }
            });
        }

        [Fact]
        public void Close_ByButtonOrEscape()
        {
            Ui.Run(() =>
            {
                var byButton = Shown(StartArgs);
                Click(byButton, "closeButton");
                Assert.True(byButton.IsDisposed);

                var byEscape = Shown(StartArgs);
                // ProcessDialogKey is protected on Form, so reflection calls it with Escape as a
                // key press would. The form must then dispose itself, as it does with the close
                // button.
                typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(byEscape, new object[] { Keys.Escape });
                Assert.True(byEscape.IsDisposed);
            });
        }

        [Theory]
        [InlineData("0", 1)]
        [InlineData("4", 4)]
        [InlineData("9", 6)]
        [InlineData("A", 5)]
        [InlineData("B", 1)]
        [InlineData("Z", 3)]
        public void GetAppendIndex_MapsTheFirstCharacter(string character, int index)
        {
            // GetUninitializedObject makes a MainForm without running its constructor, so no
            // window or argument parsing happens. GetAppendIndex must therefore work without any
            // state the constructor sets.
            var method = typeof(MainForm).GetMethod("GetAppendIndex", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(index, method.Invoke(System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MainForm)), new object[] { character }));
        }

        [Fact]
        public void Decrypt_GivesNullForTextThatIsNoCipherText()
        {
            // Text that is not base64, a 5-byte blob and a 16-byte blob under the key "key" must
            // all give null rather than an exception.
            Assert.Null(Crypt.Decrypt("not base64!", ""));
            Assert.Null(Crypt.Decrypt(Convert.ToBase64String(new byte[5]), ""));
            Assert.Null(Crypt.Decrypt(Convert.ToBase64String(new byte[16]), "key"));
        }
    }
}
