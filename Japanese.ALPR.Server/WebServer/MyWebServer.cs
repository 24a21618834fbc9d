/*
 * Hands every HTTP request from the base server to Route.Process and returns its response.
 */
using System.Net;
using ObdeNix.WebServer.Core;
using ObdeNix.WebServer.Core.Base;

namespace Japanese.ALPR.Server.WebServer
{
    public class MyWebServer : SimpleHttpServer
    {
        protected override FQHttpResponse ProcessRequest(HttpListenerContext context)
        {
            return Route.Process(context);
        }
    }
}
