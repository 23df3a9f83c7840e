/*
 * Keeps string settings in a dictionary and round-trips them through a "map_settings.txt" file in
 * the working directory, one "key:value" line each; Save rewrites the whole file, Load adds parsed
 * lines to the current entries, and file errors are silently ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Text;

namespace ClientMap
{
    public class SettingsController {
        public Dictionary<string, string> Settings;
        public SettingsController() {
            Settings = new Dictionary<string, string>();
        }

        public void Save() {
            StringBuilder builder = new StringBuilder();

            foreach (var setting in Settings) {
                builder.Append(setting.Key).Append(":").Append(setting.Value).Append(Environment.NewLine);
            }			

            try {				
                File.WriteAllText("map_settings.txt", builder.ToString());
            }
            catch (Exception) {                
            }			
        }

        public void Load() {
            try {
                if (!File.Exists("map_settings.txt")) {
                    return;
                }

                string[] lines = File.ReadAllLines("map_settings.txt");
                foreach (string line in lines) {
                    if (!string.IsNullOrEmpty(line) && line.IndexOf(':') != -1) {
                        // Splits at the first colon only, so "zoom:1:2" gives key "zoom" and value
                        // "1:2".
                        string key = line.Substring(0, line.IndexOf(':'));
                        string value = line.Substring(line.IndexOf(':') + 1);
                        // A duplicate key, including one already in Settings, throws here and the
                        // catch below skips all remaining lines.
                        Settings.Add(key, value);
                    }
                }
            }
            catch (Exception) {
                
            }				            
        }

        public void SetRightPanel(int AWidth, bool ACollapsed) {
        }
    }
}
