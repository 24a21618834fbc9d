/*
 * Serves POST recognition requests. The image arrives as base64 or raw text in the request data,
 * is decoded and saved to a fixed file beside the executable, and is recognized on the UI thread.
 * The outcome is always returned as JSON wrapped in APIResponse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using ObdeNix.Common.Base;
using ObdeNix.WebServer.Core.Base;
using ObdeNix.WebServer.Core.Controlllers;
using Japanese.ALPR.Server.AxRenbedorAlpr;

namespace Japanese.ALPR.Server.WebServer
{
    /// <summary>
    /// A single instance, made before any request, is shared by all request threads, so one lock
    /// covers every request.
    /// </summary>
    public class RecognitionController : BaseController
    {
        /// <summary>
        /// Created eagerly, so the null branch in Instance does not run unless the field is
        /// cleared.
        /// </summary>
        private static RecognitionController _instance = new RecognitionController();

        private object _lockCS = new object();


        public FQHttpResponse Recognition(HttpListenerContext context)
        {
            if (context.Request.HttpMethod == "POST")
            {
                return LicensePlateRecognitionProc(context);
            }
            else
            {
                // Any method other than POST is refused before the request data is read.
                return FQHttpResponse.MethodNotAllowed();
            }
        }

        private FQHttpResponse LicensePlateRecognitionProc(HttpListenerContext context)
        {
            Dictionary<string, string> data = GetRequestData(context);

            // A request needs at least one of the two keys.
            if (!(data.ContainsKey("base64Data") || data.ContainsKey("imgData")))
            {
                return FQHttpResponse.BadRequest("Vui lòng truyền base64Data(base64) hoặc imgData(byte)");
            }

            APIResponse apiResponse = null;

            try
            {

                // The lock stops concurrent requests from overwriting the shared file while
                // another request is recognizing it.
                lock (_lockCS)
                {
                    var fileName = "ja.recognition.jpg";

                    // When both keys are present, base64Data wins.
                    byte[] imageBytes = data.ContainsKey("base64Data") ? Convert.FromBase64String(data["base64Data"]) : Encoding.Unicode.GetBytes(data["imgData"]);

                    using (var ms = new MemoryStream(imageBytes, 0, imageBytes.Length))
                    {
                        // Bytes that are not an image make FromStream throw, and this surfaces as
                        // a false APIResponse carrying the message.
                        using (var img = Image.FromStream(ms))
                        {
                            img.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
                        }
                    }

                    var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);

                    // Blocks until the UI thread finishes recognition.
                    var rs = AxRenbedorAlprAPI.Instance.RecognitionInvoke(filePath);

                    apiResponse = new APIResponse(true, rs);
                }
            }
            catch (Exception exception)
            {
                // Decode, save and recognition errors all end here, carrying only the message.
                apiResponse = new APIResponse(false, exception.Message);
            }

            return FQHttpResponse.Json(apiResponse);
        }
        public static RecognitionController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RecognitionController();
                }

                return _instance;
            }
        }
    }
}
