using System.IO;
using System.Text.Json;

// Saves objects as JSON of their public fields.
public static class Serializer {

	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	// null when the file is missing or unreadable
	public static T Load<T>(string path) where T : class {
		try {
			return JsonSerializer.Deserialize<T>(File.ReadAllText(path), options);
		} catch {
			return null;
		}
	}

	public static void Save<T>(T obj, string path) {
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, JsonSerializer.Serialize(obj, options));
	}
}
