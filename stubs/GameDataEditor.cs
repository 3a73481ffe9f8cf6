// Stand-in for GameDataEditor's runtime: reads the JSON data file under Resources/ (key -> fields,
// with "_gdeSchema" naming the schema) and builds one object of the generated class
// GDE<schema>Data per key. A look-up always hands back that same object, so a change to it is seen
// by the next look-up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();
        static Dictionary<string, string> schemas = new Dictionary<string, string>();

        public static void Init(string dataFile)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", dataFile + ".txt");
            List<JsonProperty> entries = JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject().ToList();
            DataDictionary = new Dictionary<string, object>();
            schemas = new Dictionary<string, string>();
            foreach (JsonProperty e in entries)
            {
                schemas[e.Name] = e.Value.GetProperty("_gdeSchema").GetString();
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("GameDataEditor.GDE" + schemas[e.Name] + "Data")).First(t => t != null);
                DataDictionary[e.Name] = Activator.CreateInstance(type);
            }
            // A string in a field whose type is a generated class names the key of that object.
            foreach (JsonProperty e in entries)
            {
                object data = DataDictionary[e.Name];
                data.GetType().GetField("Key").SetValue(data, e.Name);
                foreach (JsonProperty p in e.Value.EnumerateObject())
                {
                    FieldInfo f = data.GetType().GetField(p.Name);
                    if (f == null)
                    {
                        continue;
                    }
                    object value;
                    if (p.Value.ValueKind == JsonValueKind.String)
                    {
                        value = f.FieldType == typeof(string) ? p.Value.GetString() : DataDictionary[p.Value.GetString()];
                    }
                    else if (p.Value.ValueKind == JsonValueKind.Number)
                    {
                        value = Convert.ChangeType(p.Value.GetDouble(), f.FieldType);
                    }
                    else
                    {
                        value = p.Value.GetBoolean();
                    }
                    f.SetValue(data, value);
                }
            }
        }

        public static List<string> GetAllDataKeysBySchema(string schema)
        {
            return schemas.Where(s => s.Value == schema).Select(s => s.Key).ToList();
        }
    }

    public static class DataDictionaryExtensions
    {
        public static bool TryGetCustom<T>(this Dictionary<string, object> dictionary, string key, out T data)
        {
            bool found = dictionary.TryGetValue(key, out object value) && value is T;
            data = found ? (T)value : default;
            return found;
        }
    }
}
