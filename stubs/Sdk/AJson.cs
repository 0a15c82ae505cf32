// Stand-in for the AMiscUtils JSON parser (AJson, JsonResult), read with System.Text.Json.
using System.Text.Json;

namespace Zenmetor.Plugins.AMiscUtils.Json
{
    /// <summary>
    /// Parses JSON text.
    /// </summary>
    public static class AJson
    {
        public static JsonResult ParseString(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return new JsonResult(document.RootElement.Clone());
            }
        }
    }

    /// <summary>
    /// A value of a parsed JSON text: an object read by name, an array by index.
    /// </summary>
    public class JsonResult
    {
        readonly JsonElement element;

        internal JsonResult(JsonElement element)
        {
            this.element = element;
        }

        public JsonResult this[string name]
        {
            get { return new JsonResult(element.GetProperty(name)); }
        }

        public JsonResult this[int index]
        {
            get { return new JsonResult(element[index]); }
        }

        public string AsString()
        {
            return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
        }
    }
}
