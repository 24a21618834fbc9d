/*
 * Gives controllers a flat map of field names to string values from the request body, which may be
 * a JSON object or form-encoded text. The format is chosen by looking at the body itself, not at
 * the Content-Type header, and the input stream is read to its end.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web;
using Newtonsoft.Json.Linq;

namespace ObdeNix.WebServer.Core.Controlllers
{
    public abstract class BaseController
    {
        /// <summary>
        /// The request's fields as strings, from a JSON object body or a form-encoded body.
        /// </summary>
        protected Dictionary<string, string> GetRequestData(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
            {
                body = reader.ReadToEnd();
            }

            var data = new Dictionary<string, string>();

            // Only a leading brace, after any whitespace, selects JSON, and a body that starts
            // with { but is not valid JSON makes JObject.Parse throw.
            if (body.TrimStart().StartsWith("{"))
            {
                foreach (var property in JObject.Parse(body).Properties())
                {
                    // String values come out without quotes, while nested objects and arrays come
                    // out as their JSON text.
                    data[property.Name] = property.Value.ToString();
                }
            }
            else
            {
                var form = HttpUtility.ParseQueryString(body);
                foreach (string key in form.AllKeys)
                {
                    // ParseQueryString files a bare item with no equals sign, such as "flag" in
                    // "flag&a=1", under a null key, so such items are dropped; a repeated key
                    // gives its values joined by commas.
                    if (key != null)
                    {
                        data[key] = form[key];
                    }
                }
            }

            return data;
        }
    }
}
