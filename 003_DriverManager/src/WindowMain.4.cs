using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using LanveRix.RPC;
using External.SelviDex.Messages;
using System.Windows.Forms;
using System.Collections.Concurrent;
using Translator;
using DriverManager.Properties;
using GMap.NET;
using External.SelviDex.TCPMessages;
using Data;
using DT_PosMobileMoving = External.SelviDex.Messages.DT_PosMobileMoving;
using HaversineFormula;
using Microsoft.VisualBasic;
using J14C_PosGoodjob = External.SelviDex.Messages.J14C_PosGoodjob;
using System.Dynamic;

namespace DriverManager
{
    public partial class WindowMain : Form
    {
        /// <summary>
        /// Shared by every form instance because it is static; a lock on it serializes code across
        /// all windows, not just within one.
        /// </summary>
        private static object FCS = new object();
    }
}
