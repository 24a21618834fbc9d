/*
 * A base HTTP server: Start opens a listener and runs an accept loop on its own thread, and each
 * request goes to a pool thread. Stop closes the listener, which ends that loop. Because several
 * requests can run at once, ProcessRequest in a subclass must cope with parallel calls.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using ObdeNix.WebServer.Core.Base;

namespace ObdeNix.WebServer.Core
{
    /// <summary>
    /// An HttpListener on one port for any host name; every request is handed to ProcessRequest on
    /// a pool thread and the FQHttpResponse it gives is written back.
    /// </summary>
    public abstract class SimpleHttpServer
    {
        private HttpListener _listener;

        protected abstract FQHttpResponse ProcessRequest(HttpListenerContext context);

        public void Start(int port)
        {
            _listener = new HttpListener();
            // The + wildcard binds every host name on the port; on Windows this usually needs
            // administrator rights or a URL reservation, otherwise Start throws
            // HttpListenerException.
            _listener.Prefixes.Add("http://+:" + port + "/");
            _listener.Start();

            // A background thread does not keep the process alive after the main thread ends.
            var thread = new Thread(Listen) { IsBackground = true };
            // The loop gets the listener as its own reference, so it keeps working after Stop sets
            // the field to null.
            thread.Start(_listener);
        }

        public void Stop()
        {
            if (_listener != null)
            {
                _listener.Close();
                _listener = null;
            }
        }

        private void Listen(object state)
        {
            var listener = (HttpListener)state;

            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // GetContext throws once Stop has closed the listener, and returning here ends
                    // the accept thread.
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            FQHttpResponse response;
            try
            {
                response = ProcessRequest(context);
            }
            catch (Exception exception)
            {
                // Any exception from ProcessRequest becomes a 500 reply whose body is the
                // exception message.
                response = new FQHttpResponse(HttpStatusCode.InternalServerError, exception.Message);
            }

            try
            {
                // Null content is sent as an empty body, and ContentLength64 must be set before
                // anything is written to the output stream.
                var body = Encoding.UTF8.GetBytes(response.Content ?? string.Empty);
                context.Response.StatusCode = (int)response.StatusCode;
                context.Response.ContentType = response.ContentType;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away before the reply was written.
            }
        }
    }
}
