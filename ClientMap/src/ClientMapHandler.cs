/*
 * Lets a native host embed two Windows Forms views, a map frame and a driver zone list, inside its
 * own windows through the Win32 SetParent call. Size, language, URL and zone list size can arrive
 * before the views exist; they are parked in fields and applied when SetParent or InitDriverZones
 * creates the view, and otherwise go straight to it. Strings arrive as pointer-plus-length pairs
 * and are decoded by the IntPtr extension at the bottom. Host callbacks, the logger and the
 * zone-checked notification, are function pointers turned into delegates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace ClientMap
{
    /// <summary>
    /// ClassInterfaceType.None exposes no class interface, so COM clients reach these members only
    /// through IClientMapHandler; the fixed Guid keeps the class id stable across registrations.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("9D4410EA-877E-49AF-8DE1-72FEA93AA217")]
    public class ClientMapHandler : IClientMapHandler
    {
        /// <summary>
        /// Created on the first SetParent call and reused afterwards; while it is null the setters
        /// below buffer their values in fields instead.
        /// </summary>
        MapFrame map;

        /// <summary>
        /// Win32 import that does the actual reparenting; the uint overload below is the
        /// host-facing entry point.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        public void SetParent(uint AHandle)
        {
            // Later calls skip creation and only reapply the buffered settings and reparent.
            if (map == null)
            {
                map = new MapFrame();

            }
            // Both dimensions must have been buffered, since -1 means none was requested; the map
            // now exists, so SetSize writes them to the frame.
            if (MapWidth > -1 && MapHeight > -1)
            {
                SetSize(MapWidth, MapHeight);
            }
            // Empty or whitespace-only values count as unset and leave the frame's own value in
            // place.
            if (!String.IsNullOrWhiteSpace(MapLanguage))
            {
                map.Language = MapLanguage;
            }
            if (!String.IsNullOrWhiteSpace(MapURL))
            {
                map.URL = MapURL;
            }
            // Assigned unconditionally, so the frame gets 0 if SetConfiguration was never called.
            map.Configuration = Configuration;
            map.Run();
            // Reparenting is the last step, after the frame is configured and run.
            SetParent(map.Handle, new IntPtr(AHandle));
        }

        private void map_DoLog(string AText)
        {
            LogHandler.Log(AText);
        }

        public void SetLogger(IntPtr ALogger)
        {
            // ALogger must point to a function matching the TExternalLogger signature and stay
            // valid for as long as logging is used.
            TExternalLogger Logger = (TExternalLogger)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(ALogger, typeof(TExternalLogger));
            LogHandler.SetLogger(Logger);
        }

        public void SetSize(int AWidth, int AHeight)
        {
            // Before the map exists the size is only stored for SetParent to apply.
            if (map == null)
            {
                MapWidth = AWidth;
                MapHeight = AHeight;
                return;
            }
            map.Width = AWidth;
            map.Height = AHeight;
            // CheckAndMakeSaveBtn is run through MapFrame.InvokeThis after every resize.
            MapFrame.InvokeThis(map, map.CheckAndMakeSaveBtn);
        }
        /// <summary>
        /// -1 marks that no size has been requested yet.
        /// </summary>
        int MapWidth = -1;
        int MapHeight = -1;
        string MapLanguage = String.Empty;
        string MapURL = String.Empty;
        public void Disable()
        {
            if (map == null)
            {
                return;
            }
            map.DisposeMap();
        }
        public void SetURL(IntPtr AURL, int ALen)
        {
            // Any exception from copying or decoding is swallowed, leaving the previous URL in
            // place.
            try
            {
                string URL = AURL.ToString(ALen);
                // The literal blank:about becomes an empty string, which SetParent then treats as
                // unset.
                if (URL.Equals("blank:about"))
                {
                    URL = String.Empty;
                }
                else
                {
                    // Every occurrence is replaced, so a query such as ?id=5 becomes ?usr=5.
                    URL = URL.Replace("?id=", "?usr=");
                }
                if (map == null)
                {
                    MapURL = URL;
                }
                else
                {
                    map.URL = URL;
                }
            }
            catch
            {
            }
        }
        public void SetLanguage(IntPtr ALanguage, int ALen)
        {
            // Same buffering as SetURL; decoding failures are swallowed.
            try
            {
                if (map == null)
                {
                    MapLanguage = ALanguage.ToString(ALen);
                }
                else
                {
                    map.Language = ALanguage.ToString(ALen);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Created by InitDriverZones; every zone method below returns without effect while it is
        /// null.
        /// </summary>
        ZoneList driverZones;

        #region External driver zone handling

        /// <summary>
        /// Host callback assigned by SetOnItemChecked; it receives the zone list's text as bytes
        /// plus a byte count.
        /// </summary>
        TOnZoneChecked FOnZoneChecked;
        public void InitDriverZones(uint AHandle)
        {
            if (driverZones == null)
            {
                driverZones = new ZoneList();
                driverZones.OnZoneChecked += new Action<string>(driverZones_OnZoneChecked);
            }
            // Applying the buffered size also resets it to -1 inside SetZoneListSize.
            if (zoneListHeigth > -1 && zoneListWidth > -1)
            {
                SetZoneListSize(zoneListWidth, zoneListHeigth);
            }
            SetParent(driverZones.Handle, new IntPtr(AHandle));
        }
        int zoneListWidth = -1;
        int zoneListHeigth = -1;
        /// <summary>
        /// Forwards the zone list's check event to the host only when a callback is set and the
        /// text is not blank; the bytes use Encoding.Default and no terminating zero is added.
        /// </summary>
        void driverZones_OnZoneChecked(string ASql)
        {
            if (FOnZoneChecked == null)
            {
                return;
            }
            if (String.IsNullOrWhiteSpace(ASql))
            {
                return;
            }
            byte[] b = Encoding.Default.GetBytes(ASql);
            FOnZoneChecked(b, b.Length);
        }

        public void ClearDriverList()
        {
            if (driverZones == null)
            {
                return;
            }
            driverZones.Clear();
        }
        public void AddDriverZoneToList(IntPtr AName, int ANameLen, int AZoneID, bool AChecked)
        {
            if (driverZones == null)
            {
                return;
            }
            string zoneName = String.Empty;
            try
            {
                // A failed decode is logged, with the inner exception if present, and the zone is
                // not added.
                zoneName = AName.ToString(ANameLen);
            }
            catch (Exception e)
            {
                LogHandler.Log(String.Format("Error occured when trying to add driver zone. {0}", e.Message));
                if (e.InnerException != null)
                {
                    LogHandler.Log(String.Format("Inner exception: {0}", e.InnerException.Message));
                }
                return;
            }
            driverZones.AddZone(zoneName, AZoneID, AChecked);
        }

        public void SetOnItemChecked(IntPtr AOnItemChecked)
        {
            LogHandler.Log("Assigned OnItemChecked.");
            // Until this runs, zone checks are not forwarded to the host.
            FOnZoneChecked = (TOnZoneChecked)Marshal.GetDelegateForFunctionPointer(AOnItemChecked, typeof(TOnZoneChecked));
        }

        public void SetZoneListSize(int AWidth, int AHeight)
        {
            if (driverZones == null)
            {
                zoneListWidth = AWidth;
                zoneListHeigth = AHeight;
                return;
            }
            // Clearing the buffer keeps a later InitDriverZones call from restoring an older size.
            zoneListHeigth = -1;
            zoneListWidth = -1;
            driverZones.Width = AWidth;
            driverZones.Height = AHeight;
        }

        public void SetDriverID(int ADriverID)
        {
            if (driverZones == null)
            {
                return;
            }
            LogHandler.Log(String.Format("[DriverZoneList] New driver id set: {0}", ADriverID));
            driverZones.DriverID = ADriverID;
        }

        public void SetZoneListState(bool AEnabled)
        {
            if (driverZones == null)
            {
                return;
            }
            LogHandler.Log(String.Format("[DriverZoneList] List state changed to: {0}", AEnabled));
            driverZones.Enabled = AEnabled;
        }
        #endregion

        int Configuration;
        /// <summary>
        /// The value is always stored for the next SetParent; it reaches the live map only when
        /// AApply is true and the map exists.
        /// </summary>
        public void SetConfiguration(int AConfiguration, bool AApply)
        {
            Configuration = AConfiguration;
            if (AApply && map != null)
            {
                map.Configuration = AConfiguration;
                map.ApplyConfiguration();
            }
        }
    }
    static class Extensions
    {
        /// <summary>
        /// Copies exactly ALength bytes and decodes them with Encoding.Default; no terminating zero
        /// is looked for or stripped, a length of 0 gives an empty string, and a negative length
        /// throws.
        /// </summary>
        public static string ToString(this IntPtr AText, int ALength)
        {
            byte[] tmpByte = new byte[ALength];
            Marshal.Copy(AText, tmpByte, 0, ALength);
            return Encoding.Default.GetString(tmpByte);
        }
    }
}
