// Stand-in for the JsonFx bundled with the A* Pathfinding Project (Pathfinding.Serialization.JsonFx), handing on to Newtonsoft.Json.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Pathfinding.Serialization.JsonFx
{
    public class JsonReader
    {
        /// <summary>Reads JSON into a new T; empty or blank text gives default(T).</summary>
        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return default(T);
            return JsonConvert.DeserializeObject<T>(value, JsonFxSettings.Settings);
        }
    }

    public class JsonWriter
    {
        public static string Serialize(object data)
        {
            return JsonConvert.SerializeObject(data, JsonFxSettings.Settings);
        }
    }

    /// <summary>JsonFx's rules: public fields and public read/write properties, enums by name (names or numbers read back),
    /// collections read into new instances rather than added to the ones a constructor made.</summary>
    static class JsonFxSettings
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new StringEnumConverter() },
            Formatting = Formatting.None
        };

        class Resolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                PropertyInfo info = member as PropertyInfo;
                if (info != null && (info.GetGetMethod() == null || info.GetSetMethod() == null)) property.Ignored = true;
                return property;
            }
        }
    }
}
