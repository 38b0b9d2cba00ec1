// Replacement for the Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes (a store asset, not served
// by any registry): ObscuredInt and ObscuredBool keep their value XOR-encoded in memory; ObscuredPrefs
// keeps the player's preferences in a plain text file, key=value a line, that lasts between runs.
// The environment variable GAME_PREFS may name the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		static readonly int cryptoKey = Environment.TickCount | 1;
		readonly int hidden, key;

		ObscuredInt(int value)
		{
			key = cryptoKey;
			hidden = value ^ key;
		}

		public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
		public static implicit operator int(ObscuredInt value) => value.hidden ^ value.key;
		public static ObscuredInt operator ++(ObscuredInt value) => (int)value + 1;
		public static ObscuredInt operator --(ObscuredInt value) => (int)value - 1;
		public override string ToString() => ((int)this).ToString();
	}

	public struct ObscuredBool
	{
		static readonly byte cryptoKey = (byte)(Environment.TickCount | 1);
		readonly byte hidden, key;

		ObscuredBool(bool value)
		{
			key = cryptoKey;
			hidden = (byte)((value ? 1 : 0) ^ key);
		}

		public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);
		public static implicit operator bool(ObscuredBool value) => (value.hidden ^ value.key) != 0;
	}

	public static class ObscuredPrefs
	{
		static Dictionary<string, string> prefs;

		static string FilePath => Environment.GetEnvironmentVariable("GAME_PREFS")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game-prefs.txt");

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
			: new Dictionary<string, string>();

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
		public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
		public static bool GetBool(string key) => Prefs.TryGetValue(key, out var v) && v == "1";
		public static void SetBool(string key, bool value) => Prefs[key] = value ? "1" : "0";
		public static string GetString(string key) => Prefs.TryGetValue(key, out var v) ? v : "";
		public static void SetString(string key, string value) => Prefs[key] = value;
		public static void Save() => File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "=" + p.Value));
		/// <summary> Forgets every key and removes the file: a first start. </summary>
		public static void DeleteAll()
		{
			prefs = new Dictionary<string, string>();
			File.Delete(FilePath);
		}
	}
}
