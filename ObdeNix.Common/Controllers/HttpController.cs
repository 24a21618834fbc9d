using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ObdeNix.Common.Base;

namespace ObdeNix.Common.Controllers
{
    public static class HttpController
    {
        /// <summary>
        /// Posts the body as JSON; SUCCESS when the server answers 200 OK. The continuation does
        /// not capture the caller's synchronisation context, so a UI thread may wait on Result.
        /// </summary>
        public static async Task<RESULT_ENUM> SendPostRequest(string url, object body, string token, int timeout)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(timeout) })
                {
                    if (token != null)
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    }

                    var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                    using (var response = await client.PostAsync(url, content).ConfigureAwait(false))
                    {
                        return response.StatusCode == HttpStatusCode.OK ? RESULT_ENUM.SUCCESS : RESULT_ENUM.FAIL;
                    }
                }
            }
            catch (Exception)
            {
                return RESULT_ENUM.FAIL;
            }
        }
    }
}
