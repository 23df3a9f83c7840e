// Plays the native client program that embeds ClientMap (there through COM): it creates the handler,
// passes strings as ANSI bytes plus length and callbacks as function pointers, and puts the map and
// the driver-zone checklist into its own window.
// Usage: ClientMapHost.exe [url] [configuration] [language]
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ClientMap;

namespace ClientMapHost
{
    static class Program
    {
        // Kept in fields, so the function pointers stay valid while the map uses them. (Mono hands
        // back the delegate itself for such a pointer, so it has the map's delegate types.)
        static readonly TExternalLogger FLogger = (d, n) => Console.WriteLine("[map] " + Encoding.Default.GetString(d, 0, n));
        static readonly TOnZoneChecked FOnItemChecked = (d, n) => Console.WriteLine("[driver zones] SQL: " + Encoding.Default.GetString(d, 0, n));

        static void PassText(Action<IntPtr, int> AMethod, string AText)
        {
            byte[] b = Encoding.Default.GetBytes(AText);
            IntPtr p = Marshal.AllocHGlobal(b.Length);
            Marshal.Copy(b, 0, p, b.Length);
            AMethod(p, b.Length);
            Marshal.FreeHGlobal(p);
        }

        [STAThread]
        static void Main(string[] AArgs)
        {
            string url = AArgs.Length > 0 ? AArgs[0] : "http://127.0.0.1:8088/?id=1";
            int configuration = AArgs.Length > 1 ? Convert.ToInt32(AArgs[1]) : 0;
            string language = AArgs.Length > 2 ? AArgs[2] : "English";

            Form form = new Form { Text = "ClientMap host", Width = 1200, Height = 750 };
            Panel mapPnl = new Panel { Dock = DockStyle.Fill };
            Panel zonesPnl = new Panel { Dock = DockStyle.Right, Width = 180 };
            form.Controls.Add(mapPnl);
            form.Controls.Add(zonesPnl);

            ClientMapHandler map = new ClientMapHandler();
            map.SetLogger(Marshal.GetFunctionPointerForDelegate(FLogger));
            PassText(map.SetURL, url);
            PassText(map.SetLanguage, language);
            map.SetConfiguration(configuration, false);
            form.Shown += (s, e) =>
            {
                map.SetSize(mapPnl.Width, mapPnl.Height);
                map.SetParent((uint)mapPnl.Handle);

                map.SetZoneListSize(zonesPnl.Width, zonesPnl.Height);
                map.InitDriverZones((uint)zonesPnl.Handle);
                map.SetOnItemChecked(Marshal.GetFunctionPointerForDelegate(FOnItemChecked));
                map.ClearDriverList();
                PassText((p, n) => map.AddDriverZoneToList(p, n, 1, true), "Centre");
                PassText((p, n) => map.AddDriverZoneToList(p, n, 2, false), "North%20zone");
                map.SetDriverID(7);
            };
            mapPnl.Resize += (s, e) => map.SetSize(mapPnl.Width, mapPnl.Height);
            form.FormClosing += (s, e) => map.Disable();
            Application.Run(form);
        }
    }
}
