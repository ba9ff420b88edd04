// Stand-in for the JsonFx reader: it hands the text on to Newtonsoft.Json, which fills the public
// fields of the type asked for.
namespace JsonFx.Json
{
    public class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value);
        }
    }
}
