// Stand-in for BepInEx, the mod loader: only what src/ uses.
using System.Globalization;
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// Name and Version are dropped here; BepInEx keeps them on the attribute as properties
        /// too.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
        }

        public string GUID { get; }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            string guid = GetType().GetCustomAttribute<BepInPlugin>().GUID;
            Config = new ConfigFile("BepInEx/config/" + guid + ".cfg");
        }

        public ConfigFile Config { get; }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        /// <summary>
        /// Setting Value here only stores it, whereas in BepInEx it also raises SettingChanged.
        /// </summary>
        public T Value { get; set; }
    }

    public class ConfigFile
    {
        private readonly string _path;

        public ConfigFile(string path)
        {
            _path = path;
        }

        // Where the key is absent, writes its default and description into the file.
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            List<string> lines = File.Exists(_path) ? File.ReadAllLines(_path).ToList() : new List<string>();
            string current = null;
            int end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string[] parts = lines[i].Split('=', 2);
                if (lines[i].StartsWith("["))
                {
                    current = lines[i].Trim().Trim('[', ']');
                }
                else if (current == section && parts.Length == 2 && parts[0].Trim() == key)
                {
                    return new ConfigEntry<T> { Value = (T)Convert.ChangeType(parts[1].Trim(), typeof(T), CultureInfo.InvariantCulture) };
                }
                if (current == section)
                {
                    end = i + 1;
                }
            }
            if (end < 0)
            {
                lines.Add("[" + section + "]");
                end = lines.Count;
            }
            lines.InsertRange(end, new[] { "", "## " + description, key + " = " + Convert.ToString(defaultValue, CultureInfo.InvariantCulture) });
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllLines(_path, lines);
            return new ConfigEntry<T> { Value = defaultValue };
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
    }
}
