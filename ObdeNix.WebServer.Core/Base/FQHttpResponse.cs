/*
 * An immutable reply that SimpleHttpServer writes back, holding a status code, body text and
 * content type, with factory methods for the usual cases. Text replies default to UTF-8 plain
 * text, while Json serializes any object with Newtonsoft.Json and marks the reply as JSON.
 */
using System.Net;
using Newtonsoft.Json;

namespace ObdeNix.WebServer.Core.Base
{
    public class FQHttpResponse
    {
        public HttpStatusCode StatusCode { get; }

        public string ContentType { get; }

        public string Content { get; }

        public FQHttpResponse(HttpStatusCode statusCode, string content, string contentType = "text/plain; charset=utf-8")
        {
            StatusCode = statusCode;
            Content = content;
            ContentType = contentType;
        }

        public static FQHttpResponse Ok(string text)
        {
            return new FQHttpResponse(HttpStatusCode.OK, text);
        }

        public static FQHttpResponse NotFound()
        {
            return new FQHttpResponse(HttpStatusCode.NotFound, "Not Found");
        }

        public static FQHttpResponse MethodNotAllowed()
        {
            return new FQHttpResponse(HttpStatusCode.MethodNotAllowed, "Method Not Allowed");
        }

        public static FQHttpResponse BadRequest(string text)
        {
            return new FQHttpResponse(HttpStatusCode.BadRequest, text);
        }

        public static FQHttpResponse Json(object value)
        {
            // The status is always 200, and a null value serializes to the four-letter text null
            // rather than an empty body.
            return new FQHttpResponse(HttpStatusCode.OK, JsonConvert.SerializeObject(value), "application/json; charset=utf-8");
        }
    }
}
