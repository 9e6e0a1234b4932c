// Stand-in for UnityEngine.PlayerPrefs: string values kept in a JSON file (PlayerPrefs.FilePath, taken from
// the environment variable PLAYERPREFS_PATH), written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
			?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json");

		static Dictionary<string, string> data;
		static string dataPath;

		// Read from the file when first used, and again whenever FilePath changes.
		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null || dataPath != FilePath)
				{
					dataPath = FilePath;
					data = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return data;
			}
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Data.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Data[key] = value ?? ""; Save(); }

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			JsonSerializerOptions o = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, o));
		}

		internal static void Forget() { data = null; }
	}
}
