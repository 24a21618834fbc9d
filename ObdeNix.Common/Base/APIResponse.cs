using Newtonsoft.Json;

namespace ObdeNix.Common.Base
{
    /// <summary>
    /// The JSON reply of the web APIs: success and data, or success false and the message.
    /// </summary>
    public class APIResponse
    {
        [JsonProperty("success")]
        public bool Success { get; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public object Data { get; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; }

        public APIResponse(bool success, object data)
        {
            Success = success;

            if (success)
            {
                Data = data;
            }
            else
            {
                Message = data?.ToString();
            }
        }
    }
}
