using Newtonsoft.Json;

namespace ObdeNix.Common.Helpers
{
    public static class JsonConvert2
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// The text as a dynamic JSON object; null when it is no JSON.
        /// </summary>
        public static dynamic DeserializeObject3(string text)
        {
            try
            {
                return JsonConvert.DeserializeObject<dynamic>(text);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
