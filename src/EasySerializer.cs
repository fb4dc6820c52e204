using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

/// <summary>
/// Caches a data table as JSON in GameConfig.CACHE_ASSETS_PATH + name + ".dat". Only public
/// fields are kept, as Unity serializes the rows; properties are worked out from them.
/// </summary>
public class EasySerializer
{
    private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
    {
        IncludeFields = true,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { _FieldsOnly } }
    };

    private static void _FieldsOnly(JsonTypeInfo info)
    {
        if (info.Kind != JsonTypeInfoKind.Object) return;
        for (int i = info.Properties.Count - 1; i >= 0; i--)
        {
            if (info.Properties[i].AttributeProvider is PropertyInfo) info.Properties.RemoveAt(i);
        }
    }

    public static void SerializeObjectToFile(object obj, string name)
    {
        Directory.CreateDirectory(GameConfig.CACHE_ASSETS_PATH);
        File.WriteAllText(GameConfig.CACHE_ASSETS_PATH + name + ".dat", JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), _options));
    }

    public static T[] DeserializeObjectFromFile<T>(string name)
    {
        return JsonSerializer.Deserialize<T[]>(File.ReadAllText(GameConfig.CACHE_ASSETS_PATH + name + ".dat"), _options);
    }
}
