// Stand-in for the Unity engine: RemoteSettings, Unity's remote-settings service. The settings
// come from a key=value file that ships with the game (src/RemoteSettings.txt): the file named by
// REMOTE_SETTINGS_FILE, else RemoteSettings.txt in the program's folder, else src/RemoteSettings.txt
// found by walking up from the current directory. It is read on first use; Updated fires once, on
// the first frame after a handler subscribes. A key that is absent reads the caller's default (0/false).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        static Dictionary<string, string> values;
        static UpdatedEventHandler handlers;
        static bool hooked, fired;
        static int subscribedFrame;

        static RemoteSettings()
        {
            Engine.ResetHooks += () =>
            {
                values = null;
                handlers = null;
                fired = false;
                if (hooked) Engine.UpdateHooks -= Fire;
                hooked = false;
            };
        }

        public static event UpdatedEventHandler Updated
        {
            add
            {
                handlers += value;
                if (fired || hooked) return;
                hooked = true;
                subscribedFrame = Time.frameCount;
                Engine.UpdateHooks += Fire;
            }
            remove { handlers -= value; }
        }

        static void Fire()
        {
            if (Time.frameCount <= subscribedFrame) return;
            Engine.UpdateHooks -= Fire;
            hooked = false;
            fired = true;
            Load();
            try { handlers?.Invoke(); }
            catch (Exception e) { Engine.Report(e); }
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            return Load().TryGetValue(key, out string v) && bool.TryParse(v, out bool b) ? b : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Load().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        static Dictionary<string, string> Load()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            string file = FindFile();
            if (file == null || !File.Exists(file))
            {
                Debug.LogWarning("RemoteSettings: no settings file" + (file == null ? "" : " at " + file) + "; every key reads its default");
                return values;
            }
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("#") || eq <= 0) continue;
                values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return values;
        }

        static string FindFile()
        {
            string env = Environment.GetEnvironmentVariable("REMOTE_SETTINGS_FILE");
            if (!string.IsNullOrEmpty(env)) return env;
            string beside = Path.Combine(AppContext.BaseDirectory, "RemoteSettings.txt");
            if (File.Exists(beside)) return beside;
            for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
            {
                string f = Path.Combine(d.FullName, "src", "RemoteSettings.txt");
                if (File.Exists(f)) return f;
            }
            return null;
        }
    }
}
