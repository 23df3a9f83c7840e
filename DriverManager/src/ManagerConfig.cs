/*
 * Holds every setting saved to and loaded from the XML file: connection, timing, language, map
 * view, tooltip and map provider options. The constructor's values are the defaults a field keeps
 * when a loaded file omits it. Copy gives an independent copy, including the two tooltip
 * configurations.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DriverManager
{
    public class ManagerConfig
    {
        public ushort ServerPort { get; set; }      // Server port
        public string ServerIP { get; set; }        // Server IP address
        
        public string SQLServer { get; set; }       // Server to use with database
        public string SQLUserName { get; set; }     // User to connect to SQL server with
        public string SQLPassword { get; set; }     // Password to connect to SQL server with

        // The file keeps the password protected for the current user; a plain SQLPassword is still
        // read from a file written before, but never written.
        public bool ShouldSerializeSQLPassword() { return false; }
        public string SQLPasswordProtected
        {
            get { return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(SQLPassword), null, DataProtectionScope.CurrentUser)); }
            set { SQLPassword = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser)); }
        }

        public ushort HistoryTime { get; set; }     // Seconds within request
        public ushort InactiveTime { get; set; }    // Seconds data for object is valid
        public string Language { get; set; }

        // Map settings
        public double MapLatitude { get; set; }
        public double MapLongitude { get; set; }
        public double MapZoom { get; set; }

        public bool ShowDriverTooltip { get; set; }
        public bool ShowObjectTooltip { get; set; }

        /// <summary>
        /// Both are created in the constructor so Copy can call Copy on them; a null assigned here
        /// would make Copy throw.
        /// </summary>
        public DriverTooltipConfig DriverTooltipElements { get; set; }
        public ObjectTooltipConfig ObjectTooltipElements { get; set; }

        public string MapProviderName { get; set; }
        public int MapProviderIndex { get; set; }

        public bool EventFinishAction { get; set; }

        public ManagerConfig()
        {
            ServerPort = 0;
            ServerIP = "";
            SQLPassword = "";
            SQLUserName = "";
            SQLServer = "";
            HistoryTime = 0;
            InactiveTime = 0;
            Language = string.Empty;
            MapLatitude = 0.0;
            MapLongitude = 0.0;
            MapZoom = 0.0;
            ShowDriverTooltip = false;
            ShowObjectTooltip = false;
            DriverTooltipElements = new DriverTooltipConfig();
            ObjectTooltipElements = new ObjectTooltipConfig();
            MapProviderName = "Open street map";
            MapProviderIndex = 1;
            EventFinishAction = false;
        }

        public object Copy()
        {
            // MemberwiseClone copies numbers, flags and string references, which is enough because
            // strings are immutable. The tooltip objects would otherwise be shared, so they are
            // replaced with their own copies.
            object result = this.MemberwiseClone();
            (result as ManagerConfig).DriverTooltipElements = (DriverTooltipConfig)this.DriverTooltipElements.Copy();
            (result as ManagerConfig).ObjectTooltipElements = (ObjectTooltipConfig)this.ObjectTooltipElements.Copy();
            return result;
        }
    }
}
