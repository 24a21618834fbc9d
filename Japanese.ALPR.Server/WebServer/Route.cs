/*
 * Maps request paths by prefix: paths beginning with /api/recognition go to the controller, other
 * slash paths get a welcome text, and anything else is not found.
 */
using System;
using System.Net;
using ObdeNix.WebServer.Core.Base;

namespace Japanese.ALPR.Server.WebServer
{
    public static class Route
    {
        public static FQHttpResponse Process(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;

            // Prefix match, so paths like /api/recognitionX also reach the controller.
            if (path.StartsWith("/api/recognition"))
            {
                return RecognitionController.Instance.Recognition(context);
            }

            if (path.StartsWith("/"))
            {
                return FQHttpResponse.Ok("Welcome to http://www.vendor.example");
            }

            return FQHttpResponse.NotFound();
        }
    }
}
