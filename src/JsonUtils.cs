/*
 * fbc writes a JObject as compact JSON text, without indentation or line breaks.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal static class JsonUtils
{
    internal static class JsonObject
    {
        internal static string fbc(JObject obj)
        {
            return obj.ToString(Formatting.None);
        }
    }
}
