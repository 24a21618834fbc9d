/*
 * Runs the server's MainForm and web server in-process, and checks the HTTP recognition route, the
 * order and messages of the recognition steps, and result mapping. ServerFixture is shared by all
 * ServerTests. It creates the form on an STA thread running a message loop, reads the form's
 * private wrapper by reflection, and starts MyWebServer on a free port. Tests either post to
 * /api/recognition or call AxRenbedorAlprAPI.Instance directly with StepAx. StepAx records each
 * call and fails at a chosen step. Form labels are read back through Invoke. InitializeLib on the
 * shared Instance sets the wrapper that later recognition calls use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AxAxRenbedorAlprLib;
using Japanese.ALPR.Server;
using Japanese.ALPR.Server.AxRenbedorAlpr;
using Japanese.ALPR.Server.AxRenbedorAlpr.Models;
using Japanese.ALPR.Server.WebServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALPR.Tests
{
    /// <summary>
    /// The real MainForm, its handle created but not shown, on a thread that pumps messages as
    /// the program's UI thread does.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// Form and Ax are assigned on the UI thread before ready is set, and the constructor waits
        /// on ready, so both are set when it returns.
        /// </summary>
        public MainForm Form;
        public AxAxRenbedorAlpr Ax;
        public int Port = TestNet.FreePort();
        private readonly MyWebServer _server = new MyWebServer();

        public ServerFixture()
        {
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                Form = new MainForm();
                // Reading Handle creates the window without showing it, which gives Invoke a
                // handle to marshal calls to.
                var handle = Form.Handle;
                Ax = (AxAxRenbedorAlpr)typeof(MainForm).GetField("axRenbedorAlpr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
                ready.Set();
                // A message loop with no main form. It runs until Dispose posts ExitThread.
                Application.Run();
            });
            // Windows Forms and ActiveX hosting need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive if the loop never ends.
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            // The web server starts only once the form exists, because requests update its labels.
            _server.Start(Port);
        }

        public string[] Labels()
        {
            // Labels are read on the UI thread in the order plate, confidence, time.
            return (string[])Form.Invoke((Func<string[]>)(() => new[] { Form.LicensePlateLabel.Text, Form.ConfidenceLabel.Text, Form.TimeLabel.Text }));
        }

        public void Dispose()
        {
            _server.Stop();
            // ExitThread runs through Invoke on the UI thread and ends that thread's
            // Application.Run.
            Form.Invoke((Action)Application.ExitThread);
        }
    }

    /// <summary>
    /// The wrapper with a control whose calls succeed, or fail at the named step.
    /// </summary>
    public class StepAx : AxAxRenbedorAlpr
    {
        public string FailAt;
        public List<string> Calls = new List<string>();

        /// <summary>
        /// Every call is recorded, so after a failure the last entry is the failing step. Only the
        /// step named in FailAt returns the error code; with FailAt null, all steps succeed.
        /// </summary>
        private int Step(string name)
        {
            Calls.Add(name);
            return name == FailAt ? Const.NALPR_ERROR_FUNCTION : Const.NALPR_SUCCESS;
        }

        public override int InitializeLib() => Step("InitializeLib");
        public override int vGetEngineParam(int intptr) => Step("vGetEngineParam");
        public override int vSetEngineParam(int intptr) => Step("vSetEngineParam");
        public override int LoadImageFromFile(string szFileName) => Step("LoadImageFromFile");
        public override int GetLoadImageSize(ref int width, ref int height) => Step("GetLoadImageSize");
        public override int ResetROI() => Step("ResetROI");
        public override int DrawImage() => Step("DrawImage");
        public override int CreateImageForProcessing() => Step("CreateImageForProcessing");
        public override int DetectNumberPlate() => Step("DetectNumberPlate");
        public override int ClassifyNumberPlate() => Step("ClassifyNumberPlate");
        public override int vGetNumberData(int intptr) => Step("vGetNumberData");
    }

    public class ServerTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public ServerTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        private HttpResponseMessage Send(HttpMethod method, string path, HttpContent content = null)
        {
            using (var client = new HttpClient())
            {
                return client.SendAsync(new HttpRequestMessage(method, "http://127.0.0.1:" + _fixture.Port + path) { Content = content }).Result;
            }
        }

        private JObject PostRecognition(HttpContent content)
        {
            var response = Send(HttpMethod.Post, "/api/recognition", content);
            // Recognition failures still come back as 200, with success false in the JSON.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Recognition_SavesImageAndStopsAtTheEngineWithTheWrappersMessage()
        {
            // As MainForm_Load joins it; the wrapper has no control attached here.
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => AxRenbedorAlprAPI.Instance.InitializeLib(_fixture.Ax));
            // The posted image is written to this file before recognition. Deleting it first
            // proves this request wrote it.
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ja.recognition.jpg");
            File.Delete(file);

            var reply = PostRecognition(new StringContent("{\"base64Data\":\"" + Convert.ToBase64String(TestNet.Png()) + "\"}", Encoding.UTF8, "application/json"));

            Assert.False((bool)reply["success"]);
            // The reply carries the message of the exception the wrapper throws for
            // LoadImageFromFile without a control.
            Assert.Equal(new AxHost.InvalidActiveXStateException("LoadImageFromFile", AxHost.ActiveXInvokeKind.MethodInvoke).Message, (string)reply["message"]);
            Assert.True(File.Exists(file));
            // A failed recognition resets the plate and confidence labels.
            Assert.Equal(new[] { "Not recognized", "0.0%" }, new[] { _fixture.Labels()[0], _fixture.Labels()[1] });
        }

        [Fact]
        public void Recognition_BadInputGivesTheMessageInJson()
        {
            // Three failures: base64 that does not decode, bytes that are not an image, and
            // imgData sent as text.
            var badBase64 = PostRecognition(new FormUrlEncodedContent(new Dictionary<string, string> { { "base64Data", "@@@" } }));
            var notAnImage = PostRecognition(new FormUrlEncodedContent(new Dictionary<string, string> { { "base64Data", Convert.ToBase64String(Encoding.ASCII.GetBytes("no image")) } }));
            var imgDataText = PostRecognition(new FormUrlEncodedContent(new Dictionary<string, string> { { "imgData", "abcd" } }));

            foreach (var reply in new[] { badBase64, notAnImage, imgDataText })
            {
                Assert.False((bool)reply["success"]);
                Assert.False(string.IsNullOrEmpty((string)reply["message"]));
                Assert.Null(reply["data"]);
            }
        }

        [Fact]
        public void Routes_AnswerByPathAndMethod()
        {
            // With neither key present the reply is 400 with a plain-text message, not JSON.
            var noKey = Send(HttpMethod.Post, "/api/recognition", new StringContent("{\"other\":\"x\"}", Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.BadRequest, noKey.StatusCode);
            Assert.Equal("Vui lòng truyền base64Data(base64) hoặc imgData(byte)", noKey.Content.ReadAsStringAsync().Result);

            // A GET on the route and a PUT on a path below it both give 405. Any other path gets
            // 200 and a fixed welcome text.
            Assert.Equal(HttpStatusCode.MethodNotAllowed, Send(HttpMethod.Get, "/api/recognition").StatusCode);
            Assert.Equal(HttpStatusCode.MethodNotAllowed, Send(HttpMethod.Put, "/api/recognition/x").StatusCode);

            var other = Send(HttpMethod.Get, "/anything");
            Assert.Equal(HttpStatusCode.OK, other.StatusCode);
            Assert.Equal("Welcome to http://www.vendor.example", other.Content.ReadAsStringAsync().Result);
        }

        [Theory]
        [InlineData("LoadImageFromFile", "LoadImageFromFile fail")]
        [InlineData("GetLoadImageSize", "GetLoadImageSize fail")]
        [InlineData("ResetROI", "ResetROI fail")]
        [InlineData("DrawImage", "DrawImage fail")]
        [InlineData("CreateImageForProcessing", "CreateImageForProcessing fail")]
        [InlineData("DetectNumberPlate", "Not found number plate")]
        [InlineData("ClassifyNumberPlate", "ClassifyNumberPlate fail")]
        [InlineData("vGetNumberData", "vGetNumberData fail!")]
        public void Recognition_StopsAtTheFirstFailingStepAndResetsTheLabels(string failAt, string message)
        {
            // FailAt is still unset, so the three setup calls succeed. It is set afterwards and
            // Calls is cleared, leaving only recognition steps in the record.
            var ax = new StepAx();
            AxRenbedorAlprAPI.Instance.InitializeLib(ax);
            ax.FailAt = failAt;
            ax.Calls.Clear();
            // Setting the label to "x" makes the reset visible.
            _fixture.Form.Invoke((Action)(() => _fixture.Form.LicensePlateLabel.Text = "x"));

            // Assert.Throws needs the exact type, so the failure is a plain Exception.
            var exception = Assert.Throws<Exception>(() => AxRenbedorAlprAPI.Instance.RecognitionInvoke("plate.jpg"));

            // Most steps give "<step> fail". DetectNumberPlate gives "Not found number plate", and
            // vGetNumberData adds "!".
            Assert.Equal(message, exception.Message);
            // The failing step is the last call, so no later step ran.
            Assert.Equal(failAt, ax.Calls[ax.Calls.Count - 1]);
            Assert.Equal(new[] { "Not recognized", "0.0%" }, new[] { _fixture.Labels()[0], _fixture.Labels()[1] });
        }

        [Fact]
        public void InitializeLib_ChecksTheEngineThenReadsAndWritesItsParameters()
        {
            var failing = new StepAx { FailAt = "InitializeLib" };
            Assert.Equal("Initialize AxAxRenbedorAlpr Lib Fail!", Assert.Throws<Exception>(() => AxRenbedorAlprAPI.Instance.InitializeLib(failing)).Message);

            var noParam = new StepAx { FailAt = "vGetEngineParam" };
            Assert.Equal("Get NEngineParam Fail", Assert.Throws<Exception>(() => AxRenbedorAlprAPI.Instance.InitializeLib(noParam)).Message);

            var ax = new StepAx();
            AxRenbedorAlprAPI.Instance.InitializeLib(ax);
            // When InitializeLib succeeds, it reads the engine parameters and then writes them
            // back, in that order.
            Assert.Equal(new[] { "InitializeLib", "vGetEngineParam", "vSetEngineParam" }, ax.Calls);
        }

        [Fact]
        public void Closing_AfterAFailedStartShowsTheErrorAndDoesNotThrow()
        {
            // The global is saved and restored in finally, so it has the same value after this
            // test as before.
            var running = Japanese.ALPR.Server.Base.Global.mainForm;
            try
            {
                Ui.Run(() =>
                {
                    var form = new MainForm();
                    // OnLoad is invoked by reflection to run the form's Load handling. The one
                    // message box shown is ": " followed by the wrapper's InitializeLib error.
                    var shown = Ui.MessageBoxes(() => typeof(Form).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty }));
                    Assert.Equal(new[] { ": " + new AxHost.InvalidActiveXStateException("InitializeLib", AxHost.ActiveXInvokeKind.MethodInvoke).Message }, shown);

                    // Closing after the failed start must not throw.
                    typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new FormClosingEventArgs(CloseReason.UserClosing, false) });
                    form.Dispose();
                });
            }
            finally
            {
                Japanese.ALPR.Server.Base.Global.mainForm = running;
            }
        }

        [Fact]
        public void Result_MapsNumberDataInReadingOrder()
        {
            var data = new NNumberData
            {
                szArea = "品川", szClass = "300", szKana = "さ", szNumber = "12-34",
                fAccArea = 90f, fAccClass = 80f, fAccKana = 70f, fAccNumber = 60f, fAccTotal = 87.5f,
                iPlateColor = Const.NPLATE_COLOR_PRIVATE
            };

            var result = new LicensePlateRecognitionResult(data);

            // The plate is area, class, kana and number joined without separators. The confidences
            // follow the same order, and Confidence is fAccTotal.
            Assert.Equal("品川300さ12-34", result.LicensePlate);
            Assert.Equal(new[] { "品川", "300", "さ", "12-34" }, result.AreaPlates);
            Assert.Equal(new[] { 90f, 80f, 70f, 60f }, result.AreaConfidences);
            Assert.Equal(87.5f, result.Confidence);
            // The plate color comes back as a string.
            Assert.Equal("1", result.PlateColor);
        }

        [Fact]
        public void Wrapper_WithoutControlThrowsAndMulticasterCopiesErrorValuesBack()
        {
            var wrapper = new AxAxRenbedorAlpr();
            // With no control attached, a method call on the wrapper throws
            // InvalidActiveXStateException.
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => wrapper.vGetNumberData(0));

            object sender = null;
            wrapper.Error += (s, e) =>
            {
                sender = s;
                Assert.Equal(7, e.number);
                e.description = "handled";
                e.cancelDisplay = true;
            };
            var description = "engine error";
            var cancelDisplay = false;

            // The multicaster raises Error with the wrapper as sender. The handler's changes to
            // description and cancelDisplay are copied back into the ref arguments.
            new AxAxRenbedorAlprEventMulticaster(wrapper).Error(7, ref description, 0, "src", "help", 0, ref cancelDisplay);

            Assert.Same(wrapper, sender);
            Assert.Equal("handled", description);
            Assert.True(cancelDisplay);
        }
    }
}
