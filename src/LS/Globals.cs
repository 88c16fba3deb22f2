using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	/// <summary>
	/// The library's app-wide values, and the saved stores the game keeps its progress in.
	/// </summary>
	public class Globals
	{
		public static string UUID = string.Empty;
		public static string dornetroAppId = string.Empty;
		public static string dornetroAppCategory = string.Empty;
		public static string androidPackage = string.Empty;
		public static string appAppleId = string.Empty;

		/// <summary>Loads the user's UUID from the save, making and saving one on the first run.</summary>
		public static void init()
		{
			UUID = PlayerPrefs.GetString("UUID");
			if (UUID == string.Empty)
			{
				UUID = Guid.NewGuid().ToString();
				PlayerPrefs.SetString("UUID", UUID);
				PlayerPrefs.Save();
			}
		}

		/// <summary>The app's ids on the maker's server; the game runs as its Android build.</summary>
		public static void SetDornetroAppIDs(string androidAppId, string iOSAppId)
		{
			dornetroAppId = androidAppId;
		}

		/// <summary>
		/// A named store of values, saved as one entry of the save on every write. A key never
		/// written reads as the type's default, false or 0.
		/// </summary>
		public class Savable<T>
		{
			readonly string name;
			readonly Dictionary<string, T> values = new Dictionary<string, T>();

			protected Savable(string name)
			{
				this.name = name;
				foreach (string entry in PlayerPrefs.GetString(name).Split(';', StringSplitOptions.RemoveEmptyEntries))
				{
					string[] pair = entry.Split('=');
					values[pair[0]] = (T)Convert.ChangeType(pair[1], typeof(T));
				}
			}

			public T this[string key]
			{
				get
				{
					values.TryGetValue(key, out T value);
					return value;
				}
				set
				{
					values[key] = value;
					Save();
				}
			}

			public void deleteAll()
			{
				values.Clear();
				Save();
			}

			void Save()
			{
				List<string> entries = new List<string>();
				foreach (KeyValuePair<string, T> pair in values)
				{
					entries.Add(pair.Key + "=" + pair.Value);
				}
				PlayerPrefs.SetString(name, string.Join(";", entries));
				PlayerPrefs.Save();
			}
		}

		public class SavableBool : Savable<bool>
		{
			static readonly Dictionary<string, SavableBool> instances = new Dictionary<string, SavableBool>();

			SavableBool(string name) : base(name) { }

			public static SavableBool GetInstance(string name)
			{
				if (!instances.ContainsKey(name)) instances[name] = new SavableBool(name);
				return instances[name];
			}
		}

		public class SavableInt : Savable<int>
		{
			static readonly Dictionary<string, SavableInt> instances = new Dictionary<string, SavableInt>();

			SavableInt(string name) : base(name) { }

			public static SavableInt GetInstance(string name)
			{
				if (!instances.ContainsKey(name)) instances[name] = new SavableInt(name);
				return instances[name];
			}

			public int this[int index]
			{
				get { return this[index.ToString()]; }
				set { this[index.ToString()] = value; }
			}
		}
	}
}
