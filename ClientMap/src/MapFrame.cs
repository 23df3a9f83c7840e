/*
 * Hosts a GMap.NET map in a user control and keeps it in step with an HTTP service that is polled
 * once a second. The constructor builds the map and six overlays, then hands the map, overlays and
 * checked list boxes to the static DriverHandler, ObjectHandler, ZoneHandler and HistoryHandler
 * classes. Run loads saved settings, applies Configuration and starts the timer; each tick
 * downloads text from URL, splits it into lines headed "Name:" and passes each line to a handler
 * on the UI thread. Button actions send commands back through SendToServer. Splitter positions are
 * saved through SettingsController whenever a splitter moves, are restored in Run, and DisposeMap
 * undoes Run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Collections.Generic;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.ToolTips;
using Translator;
using Components;

namespace ClientMap
{
  internal partial class MapFrame : UserControl
  {
    /// <summary>
    /// Guards fUrl so that URL can be read and written from different threads; it is static, so
    /// every MapFrame instance shares this one lock.
    /// </summary>
    private static object Sync = new object();

    /// <summary>
    /// Base address of the polling service; while it is empty, a timer tick returns without making
    /// a request.
    /// </summary>
    private string fUrl = string.Empty;

    /// <summary>
    /// Created in code rather than by the designer, and added to splitRightMiddle.Panel1 by the
    /// constructor.
    /// </summary>
    private GMapControl FMap;

    #region Overlays

    /// <summary>
    /// Each overlay is created and added to FMap in the constructor and then handed to the handler
    /// that fills it.
    /// </summary>
    private GMapOverlay DriversOverlay;
    private GMapOverlay ObjectsOverlay;
    private GMapOverlay ZoneOverlay;
    private GMapOverlay HistoryOverlay;
    private GMapOverlay ClickPointOverlay;
    private GMapOverlay TrackOverlay;
    #endregion

    /// <summary>
    /// A WinForms timer, so Tick runs on the UI thread, and the InvokeThis calls made inside the
    /// tick run their delegates directly.
    /// </summary>
    private System.Windows.Forms.Timer FRefreshWorker;
    private string FLanguage = "English";
    /// <summary>
    /// Stays null until Run creates and loads it; the splitter handlers skip saving while it is
    /// null.
    /// </summary>
    private SettingsController FSettings;
   
    public MapFrame()
    {
      InitializeComponent();
      LogHandler.Log("Initializing...");
      Translation.SetRelativePath("Language");
      Translation.SetTranslationFile("MapLanguage.csv");
      Translation.LoadTranslationFor(FLanguage);

      FMap = new GMapControl();
      FMap.ShowCenter = false;
      FMap.Dock = System.Windows.Forms.DockStyle.Fill;
      FMap.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionWithoutCenter;
      // The map opens at this centre at zoom 7, which lies inside the allowed range of 4 to 18.
      FMap.Position = new GMap.NET.PointLatLng(54.903704, 23.947323);
      FMap.MinZoom = 4;
      FMap.MaxZoom = 18;
      FMap.Zoom = 7;
      // Tiles are fetched from the server and also read from and stored in the local cache.
      FMap.Manager.Mode = GMap.NET.AccessMode.ServerAndCache;
      FMap.ScaleMode = ScaleModes.ScaleUp;
      FMap.DisableFocusOnMouseEnter = false;
      FMap.IgnoreMarkerOnMouseWheel = true;
      FMap.Enabled = true;
      FMap.CanDragMap = true;
      FMap.DragButton = System.Windows.Forms.MouseButtons.Left;
      FMap.MapProvider = GMap.NET.MapProviders.GMapProviders.GoogleMap;
      splitRightMiddle.Panel1.Controls.Add(FMap);
      FMap.OnMarkerClick += new MarkerClick(FMap_OnMarkerClick);

      // The overlays are added in this order, and GMap.NET draws them in collection order, so
      // zones lie underneath and the click marker is drawn on top.
      ZoneOverlay = new GMapOverlay();
      FMap.Overlays.Add(ZoneOverlay);
      HistoryOverlay = new GMapOverlay();
      HistoryOverlay.Id = "hist_ovl";
      FMap.Overlays.Add(HistoryOverlay);
      DriversOverlay = new GMapOverlay();
      FMap.Overlays.Add(DriversOverlay);
      ObjectsOverlay = new GMapOverlay();
      FMap.Overlays.Add(ObjectsOverlay);
      TrackOverlay = new GMapOverlay();
      FMap.Overlays.Add(TrackOverlay);
      ClickPointOverlay = new GMapOverlay("clickOverlay");
      FMap.Overlays.Add(ClickPointOverlay);

      // These starting heights are what the header click handlers restore when they leave the
      // collapsed view, until a later click stores newer heights.
      Preferences.ObjectListHeight = objectListLst.Height;
      Preferences.DriverListHeight = driverListLst.Height;

      // The handlers keep these references and use them later when they parse server data, so they
      // must be set before the timer starts delivering sections.
      DriverHandler.MapControl = FMap;
      DriverHandler.DriverList = driverListLst;
      DriverHandler.MarkerOverlay = DriversOverlay;
      DriverHandler.DriverUpdated += new Action(DriverHandler_DriverUpdated);

      ObjectHandler.MapControl = FMap;
      ObjectHandler.ObjectList = objectListLst;
      ObjectHandler.MarkerOverlay = ObjectsOverlay;
      ObjectHandler.TrackOverlay = TrackOverlay;

      ZoneHandler.MapControl = FMap;
      ZoneHandler.MarkerOverlay = ZoneOverlay;
      ZoneHandler.ZoneList = zoneListLst;
      ZoneHandler.OnZoneFinished += new Action<string>(ZoneHandler_OnZoneFinished);

      HistoryHandler.MapControl = FMap;
      HistoryHandler.MarkerOverlay = HistoryOverlay;

      // Row 1 holds newZonePnl; a height of 0 hides it until addZoneBtn_Click sets it to 26.
      zoneLayout.RowStyles[1].Height = 0;
      FRefreshWorker = new System.Windows.Forms.Timer();
      FRefreshWorker.Interval = 1000;
      FRefreshWorker.Tick += new EventHandler(FRefreshWorker_Tick);
      // Runs one tick at once; if URL is still empty here, the call returns without sending a
      // request.
      FRefreshWorker_Tick(null, null);

      // Fix for vertical scrollbar problem
      driverDetailPnl.AutoScroll = false;
      // The horizontal bar is switched off while AutoScroll is off, and AutoScroll is then turned
      // back on, which leaves only vertical scrolling on the details panel.
      driverDetailPnl.HorizontalScroll.Enabled = false;
      driverDetailPnl.HorizontalScroll.Visible = false;
      driverDetailPnl.HorizontalScroll.Maximum = 0;
      driverDetailPnl.AutoScroll = true;
      LogHandler.Log("OK");
    }

    /// <summary>
    /// Starts polling and restores the layout; FActive turns a second call into a no-op. Settings
    /// are loaded before ApplySettings reads them, and the SplitterMoved handlers are attached only
    /// after ApplySettings, so restoring the saved positions does not write them back to the file.
    /// </summary>
    public void Run()
    {
      if (FActive)
        return; // Already running.

      FSettings = new SettingsController();
      FSettings.Load();

      FActive = true;
      Log("Starting...");
      driverListLst.Items.Clear();
      // Shows a single placeholder entry with an indeterminate check box before any driver data
      // has been handled.
      driverListLst.Items.Add("loading", CheckState.Indeterminate);
      Translation.TranslateControls(this);

      // Configuration has to be set before Run, because ApplyConfiguration reads it here to choose
      // which panes are shown.
      ApplyConfiguration();

      if (FRefreshWorker == null)
        return;
      FRefreshWorker.Start();
      ApplySettings();
      
      splitRightMiddle.SplitterMoved += new SplitterEventHandler(splitRightMiddle_SplitterMoved);
      rightContainer.SplitterMoved += new SplitterEventHandler(rightVertical_SplitterMoved);
      splitLeftMiddle.SplitterMoved += new SplitterEventHandler(leftHorizontal_SplitterMoved);
      leftContainer.SplitterMoved += new SplitterEventHandler(leftVertical_SplitterMoved);
      
      Log("Ok.");
    }

    /// <summary>
    /// Reverses Run by stopping the timer, detaching the four splitter handlers and disposing the
    /// map. Detaching with new delegate instances works because delegates compare equal by target
    /// and method.
    /// </summary>
    public void DisposeMap()
    {
      if (!FActive)
        return;

      FActive = false;
      FRefreshWorker.Stop();

      splitRightMiddle.SplitterMoved -= new SplitterEventHandler(splitRightMiddle_SplitterMoved);
      rightContainer.SplitterMoved -= new SplitterEventHandler(rightVertical_SplitterMoved);
      splitLeftMiddle.SplitterMoved -= new SplitterEventHandler(leftHorizontal_SplitterMoved);
      leftContainer.SplitterMoved -= new SplitterEventHandler(leftVertical_SplitterMoved);
      
      FMap.Dispose();
    }

    private void HandleObjectSplitter(int ACurrentPosition)
    {
    }

    /// <summary>
    /// Switches the right-hand split between its two states. When CombinedView is true, the object
    /// list height is stored and the splitter moves so that only one header remains: clicking the
    /// object header leaves just that header, 25 + 2 = 27 pixels high, in the top pane, while
    /// clicking the zone header leaves just the zone header at the bottom. Otherwise the split is
    /// restored to the header plus the stored height plus 2, for example 25 + 224 + 2 = 251. The
    /// flag then flips, and the splitter can be dragged only while CombinedView is true.
    /// </summary>
    private void HandleObjectZoneHeaderClick(bool AObjectClicked)
    {
      if (Preferences.CombinedView)
      {
        Preferences.ObjectListHeight = objectListLst.Height;
        if (AObjectClicked)
          rightContainer.SplitterDistance = objectListHeaderPnl.Height + 2;
        else
          rightContainer.SplitterDistance = rightContainer.Height - zoneListHeaderPnl.Height - 2;
      }
      else
        rightContainer.SplitterDistance = objectListHeaderPnl.Height + Preferences.ObjectListHeight + 2;

      Preferences.CombinedView = !Preferences.CombinedView;
      rightContainer.IsSplitterFixed = !Preferences.CombinedView;
      LogHandler.Log(String.Format("Object or zone header clicked. Combined view? [{0}]", Preferences.CombinedView));
    }

    private void objectListHeaderPnl_MouseClick(object sender, MouseEventArgs e)
    {
      HandleObjectZoneHeaderClick(true);
    }

    private void zoneListHeaderPnl_MouseClick(object sender, MouseEventArgs e)
    {
      HandleObjectZoneHeaderClick(false);
    }

    /// <summary>
    /// Does the same for the left-hand split, but only the details pane collapses: its header alone
    /// remains at the bottom. Restoring sets the header plus the stored list height plus 2, for
    /// example 25 + 308 + 2 = 335. The splitter can be dragged only while CombinedViewDriver is
    /// true.
    /// </summary>
    private void driverDetailsHeaderPnl_MouseClick(object sender, MouseEventArgs e)
    {
      if (Preferences.CombinedViewDriver)
      {
        Preferences.DriverListHeight = driverListLst.Height;
        leftContainer.SplitterDistance = leftContainer.Height - driverDetailsHeaderPnl.Height - 2;
      }
      else
        leftContainer.SplitterDistance = driverListHeaderPnl.Height + Preferences.DriverListHeight + 2;

      Preferences.CombinedViewDriver = !Preferences.CombinedViewDriver;
      leftContainer.IsSplitterFixed = !Preferences.CombinedViewDriver;
      LogHandler.Log(String.Format("Driver details header clicked. Combined view? [{0}]", Preferences.CombinedViewDriver));
    }

    /// <summary>
    /// Both the getter and the setter take Sync, so the timer tick and SendToServer read one
    /// consistent reference.
    /// </summary>
    public string URL
    {
      get
      {
        lock (Sync)
        {
          return fUrl;
        }
      }
      set
      {
        lock (Sync)
        {
          fUrl = value;
        }
      }
    }

    /// <summary>
    /// Runs AFunction on AOwner's thread. When the caller is on another thread, Invoke marshals the
    /// call and blocks until it finishes; otherwise the function runs directly. Every exception,
    /// including one thrown inside AFunction, is logged and not rethrown.
    /// </summary>
    public static void InvokeThis(Control AOwner, Action AFunction)
    {
      try
      {
        if (AOwner.InvokeRequired)
          AOwner.Invoke(new MethodInvoker(delegate() { AFunction(); }));
        else
          AFunction();
      }
      catch (Exception e)
      {
        LogHandler.Log(String.Format("Error occured while invoking '{2}'. Ivoke was required? - {0}. E:{1}", AOwner.InvokeRequired, e.Message, AOwner.Name));
      }
    }

    /// <summary>
    /// Cuts the query string off for logging, for example "srv/?usr=a&amp;c=x" becomes "srv/?...".
    /// A null or empty value is returned unchanged.
    /// </summary>
    private static string HideQuery(string AUrl)
    {
      if (String.IsNullOrEmpty(AUrl))
        return AUrl;
      int p = AUrl.IndexOf('?');
      return p >= 0 ? AUrl.Substring(0, p) + "?..." : AUrl;
    }

    /// <summary>
    /// Requests URL synchronously, reads the whole body and handles it line by line. An error in
    /// the request or while reading is logged and ends this tick, and the next tick tries again;
    /// errors inside the section handlers are caught and logged by InvokeThis.
    /// </summary>
    private void FRefreshWorker_Tick(object sender, EventArgs e)
    {
      HttpWebRequest request = null;
      HttpWebResponse response = null;

      try
      {
        if (String.IsNullOrEmpty(URL))
          return;
        Log("Opening URL: " + HideQuery(URL));
        request = (HttpWebRequest)WebRequest.Create(URL);
        response = (HttpWebResponse)request.GetResponse();
        
        // The body is decoded with Encoding.Default, while SendToServer reads its replies with the
        // StreamReader default encoding.
        using (StreamReader w = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default))
        {
          string txt = w.ReadToEnd();
          // The whole body is written to the log, with "\r\n" pairs shown as "[n]" so that it
          // stays on one line.
          Log("Response: " + txt.Replace("\r\n", "[n]"));
          // Service can send multiple lists separated by a \n character
          string[] allParts = txt.Split('\n');
          int p;

          foreach (string part in allParts)
          {
            // Trimming also removes the '\r' that is left at the end of each line when the body is
            // split on '\n'.
            string sectionName = part.Trim();
            // A line without a colon is skipped. For example, "Zones: a;b" gives the section name
            // "Zones:" and the data "a;b".
            p = sectionName.IndexOf(':');
            if (p >= 0)
            {
              sectionName = sectionName.Substring(0, p+1);
              if (String.IsNullOrEmpty(sectionName))
                continue;

              // The section name keeps its trailing colon, so it is compared as "Drivers:" and so
              // on. The data is cut from the trimmed line, where the colon's position was found.
              string dataPart = part.Trim().Substring(p+1).Trim();
              // The delegate captures sectionName and dataPart, which are declared inside the
              // loop, so each call sees the values of its own line. Section names that are not
              // listed are ignored, and both "Markers:" and "Alarms:" go to ParseObjects.
              InvokeThis(this, delegate()
              {
                if (sectionName.Equals("Drivers:"))
                  DriverHandler.ParseDrivers(dataPart);
                else if (sectionName.Equals("Markers:"))
                  ObjectHandler.ParseObjects(dataPart);
                else if (sectionName.Equals("Alarms:"))
                  ObjectHandler.ParseObjects(dataPart);
                else if (sectionName.Equals("Zones:"))
                  ZoneHandler.ParseZones(dataPart);
                else if (sectionName.Equals("History:"))
                  HistoryHandler.ParseHistory(dataPart);
                else if (sectionName.Equals("Settings:"))
                  ParseSettings(dataPart);
                else if (sectionName.Equals("ObjectTracks:"))
                  ObjectHandler.ParseObjectTracks(dataPart);
              });

            }
          }
        }
      }
      catch (Exception err)
      {
        LogHandler.Log("Error while retrieving general data. " + err.Message);
        if (err.InnerException != null)
          LogHandler.Log("Internal error: " + err.InnerException.Message);
      }
    }

    /// <summary>
    /// Send ACommand string to the server.
    /// </summary>
    /// <param name="ACommand"></param>
    private bool SendToServer(string ACommand)
    {
      // Builds the command URL by inserting "cmd" before the query, so "srv/?usr=a" plus
      // "&c=delZone&p=7" becomes "srv/cmd?usr=a&c=delZone&p=7"; if URL has no "/?usr", the command
      // is simply appended. The request runs synchronously on the caller's thread. The result is
      // true only when the body is exactly "OK", and any exception, including one caused by an
      // empty URL, is logged and gives false.
      try
      {
        string url = URL.Replace("/?usr", "/cmd?usr") + ACommand;
        LogHandler.Log(String.Format("Sending to server: {0}", HideQuery(url)));
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        
        using (StreamReader w = new StreamReader(response.GetResponseStream()))
        {
          string txt = w.ReadToEnd();
          return txt.Equals("OK");
        }
      }
      catch (Exception err)
      {
        LogHandler.Log("Error occured while trying to send command to the server. " + err.Message);
        if (err.InnerException != null)
          LogHandler.Log("Internal error: " + err.InnerException.Message);
        return false;
      }
    }

    /// <summary>
    /// Setting the name that is already loaded does nothing; any other name loads its translation.
    /// </summary>
    public string Language
    {
      get
      {
        return FLanguage;
      }
      set
      {
        if (FLanguage.Equals(value))
          return;
        FLanguage = value;
        Translation.LoadTranslationFor(FLanguage);
      }
    }
    #region Object and zone work

    /// <summary>
    /// Needs a selected zone and a Yes in the confirmation box, then sends delZone with the zone's
    /// PolygonID. On success only the selection is cleared; no item is removed from zoneListLst
    /// here.
    /// </summary>
    private void zoneDeleteBtn_Click(object sender, EventArgs e)
    {
      if (zoneListLst.SelectedIndex == -1)
      {
        MessageBox.Show(Translation.TranslateText("zoneNotSelected"),
          Translation.TranslateText("error"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      // The selected item is expected to be a MeldenixZone, whose Name is shown in the question.
      if (MessageBox.Show(String.Format(Translation.TranslateText("sureToDeleteZone"), (zoneListLst.SelectedItem as MeldenixZone).Name),
        Translation.TranslateText("delete?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        return;

      MeldenixZone zone = (zoneListLst.SelectedItem as MeldenixZone);
      LogHandler.Log("Deleting zone [" + zone.Name + "]");

      if (!SendToServer(String.Format("&c=delZone&p={0}", zone.PolygonID)))
      {
        MessageBox.Show(Translation.TranslateText("failedZoneDeletion"),
          Translation.TranslateText("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      ZoneHandler.Deselect();
      zoneListLst.SelectedIndex = -1;
    }
    private void driverListLst_MouseDown(object sender, MouseEventArgs e)
    {
      // The handler receives the press position here, and the MouseUp handler then asks it to
      // apply the selection.
      DriverHandler.HandleMousePosition(e);
    }

    private void driverListLst_MouseUp(object sender, MouseEventArgs e)
    {
      // Clears the click-point marker, lets DriverHandler apply the selection, then refreshes the
      // detail labels for the driver that is now selected.
      ClickPointOverlay.Markers.Clear();
      DriverHandler.HandleDriverSelection();
      DriverHandler_DriverUpdated();
    }

    private void objectListLst_MouseDown(object sender, MouseEventArgs e)
    {
      ObjectHandler.HandleMousePosition(e);
    }

    private void objectListLst_MouseUp(object sender, MouseEventArgs e)
    {
      // Both flags are reset before HandleObjectSelection runs, so the selection step reads these
      // values.
      ObjectHandler.MapDrag = false;
      ObjectHandler.UserSelection = true;
      ClickPointOverlay.Markers.Clear();
      ObjectHandler.HandleObjectSelection(false);
    }
    /// <summary>
    /// Checks every zone that is still unchecked and passes only those zones to AddZonesToMap, so
    /// zones that were already checked are not added again.
    /// </summary>
    private void showZonesBtn_Click(object sender, EventArgs e)
    {
      LogHandler.Log("Showing all zones.");
      List<MeldenixZone> zones = new List<MeldenixZone>();
      for (int i = 0; i < zoneListLst.Items.Count; i++)
        if (!zoneListLst.GetItemChecked(i))
        {
          zones.Add(zoneListLst.Items[i] as MeldenixZone);
          zoneListLst.SetItemChecked(i, true);
        }
      ZoneHandler.AddZonesToMap(zones);
    }

    /// <summary>
    /// Collects the IDs of the checked zones, unchecks them, and removes only those zones from the
    /// map.
    /// </summary>
    private void hideZonesBtn_Click(object sender, EventArgs e)
    {
      LogHandler.Log("Hiding all zones.");
      List<String> zones = new List<string>();
      for (int i = 0; i < zoneListLst.Items.Count; i++)
        if (zoneListLst.GetItemChecked(i))
        {
          zones.Add((zoneListLst.Items[i] as MeldenixZone).ID);
          zoneListLst.SetItemChecked(i, false);
        }
      ZoneHandler.RemoveZonesFromMap(zones);
    }

    private void zoneListLst_MouseDown(object sender, MouseEventArgs e)
    {
      ZoneHandler.HandleMousePosition(e);
    }

    private void zoneListLst_MouseUp(object sender, MouseEventArgs e)
    {
      ZoneHandler.HandleZoneSelection();
    }

    /// <summary>
    /// Opens the name dialog filled with ZoneHandler.GetNextZoneName. Cancelling, or entering a
    /// blank or whitespace-only name, aborts. Otherwise ZoneHandler starts the new zone and the row
    /// with the name and its cancel button is shown. Drawing ends through OnZoneFinished or
    /// cancelNewZoneBtn_Click.
    /// </summary>
    private void addZoneBtn_Click(object sender, EventArgs e)
    {
      NewZoneNameFrm frm = new NewZoneNameFrm();
      frm.ZoneName = ZoneHandler.GetNextZoneName();
      DialogResult res = frm.ShowDialog();
      if (res != System.Windows.Forms.DialogResult.OK)
        return;
      if (String.IsNullOrWhiteSpace(frm.ZoneName))
      {
        MessageBox.Show(Translation.TranslateText("emptyZoneName"), Translation.TranslateText("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      LogHandler.Log("User has started drawing a new zone [" + frm.ZoneName + "].");
      ZoneHandler.BeginZone(frm.ZoneName);
      newZoneNameLab.Text = frm.ZoneName;
      // A height of 26 shows newZonePnl; the 30 set in the designer was already replaced by 0 in
      // the constructor.
      zoneLayout.RowStyles[1].Height = 26;
    }

    /// <summary>
    /// Asks for confirmation, then calls FinishZone(true) and hides the new-zone row again.
    /// </summary>
    private void cancelNewZoneBtn_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show(Translation.TranslateText("cancelNewZone"), Translation.TranslateText("zone"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
        != System.Windows.Forms.DialogResult.Yes)
        return;
      LogHandler.Log("User cancelled drawing a new zone.");
      ZoneHandler.FinishZone(true);
      zoneLayout.RowStyles[1].Height = 0;
    }

    /// <summary>
    /// ACommand is the query text that ZoneHandler passes with the event. The row change goes
    /// through InvokeThis, so it also works when the event arrives away from the UI thread, while
    /// the command is sent directly on the thread that raised the event.
    /// </summary>
    private void ZoneHandler_OnZoneFinished(string ACommand)
    {
      LogHandler.Log("Zone has been finished drawing.");
      InvokeThis(this, delegate() { zoneLayout.RowStyles[1].Height = 0; });
      if (!SendToServer(ACommand))
        MessageBox.Show(Translation.TranslateText("failedNewZone"), Translation.TranslateText("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private void clearObjectsBtn_Click(object sender, EventArgs e)
    {
      LogHandler.Log("User clicked the 'Clear objects' button.");
      // Passes an empty data string to ParseObjects, the same entry point the poller uses for
      // "Markers:" and "Alarms:" lines.
      ObjectHandler.ParseObjects("");
    }

    private void filterObjectsBtn_Click(object sender, EventArgs e)
    {
      LogHandler.Log("User clicked the 'Object filter' button.");
      // Only sends the command; the true or false result is not used.
      SendToServer("&c=showObjectFilter");
    }


    #endregion
    #region History and driver

    private void imageButton2_Click(object sender, EventArgs e)
    {
      LogHandler.Log("User clicked 'Driver history' button.");
      // Sends the history filter command; the result is not used.
      SendToServer("&c=showHistoryFilter");
    }

    private void clearHistoryBtn_Click(object sender, EventArgs e)
    {
      LogHandler.Log("User clicked 'Clear history' button.");
      // Clearing is done locally by HistoryHandler, with no request to the server.
      HistoryHandler.ClearHistory();
    }

    /// <summary>
    /// Fills the nine detail labels, each with a translated caption followed by a value from the
    /// selected RenmemexDriver. It returns when nothing is selected or when the item is not a
    /// RenmemexDriver, which is the case for the "loading" placeholder string. For example, a speed
    /// of 60 is shown as the caption followed by "60km/h".
    /// </summary>
    private void DriverHandler_DriverUpdated()
    {
      if (driverListLst.SelectedIndex == -1)
        return;
      RenmemexDriver driver = driverListLst.SelectedItem as RenmemexDriver;
      if (driver == null)
        return;
      driverNameLab.Text = String.Format("{0} {1}", Translation.TranslateText("driverName"), driver.Name);
      driverImeiLab.Text = String.Format("{0} {1}", Translation.TranslateText("driverImei"), driver.IMEI);
      driverTimeLab.Text = String.Format("{0} {1}", Translation.TranslateText("driverTime"), driver.AppTime);
      gpstimeLab.Text = String.Format("{0} {1}", Translation.TranslateText("gpstime"), driver.GPSTime);
      driverSpeedLab.Text = String.Format("{0} {1}km/h", Translation.TranslateText("driverSpeed"), driver.Speed);
      driverLightsLab.Text = String.Format("{0} {1}", Translation.TranslateText("driverLights"), driver.Lights ? Translation.TranslateText("on") : Translation.TranslateText("off"));
      driverObjectLab.Text = String.Format("{0} {1}", Translation.TranslateText("driverObject"), driver.Object);
      driverDistanceLab.Text = String.Format("{0} {1}", Translation.TranslateText("driverDistance"), driver.DistanceToZone);
      driverStatusLab.Text = String.Format("{0} {1}", Translation.TranslateText("driverStatus"), driver.Active ? Translation.TranslateText("active") : Translation.TranslateText("inactive"));
      
    }
    #endregion

    #region Settings handling
    
    /// <summary>
    /// Expects "driverZoom;objectZoom;historyMode", for example "15;17;1", which sets zoom 15 for
    /// drivers, zoom 17 for objects and history mode 1. Empty fields are skipped and missing
    /// trailing fields are ignored. A value that does not convert stops the remaining fields, but
    /// the fields before it stay applied. Convert uses the current culture, so the decimal
    /// separator accepted follows the system settings.
    /// </summary>
    private void ParseSettings(string AData)
    {
      if (String.IsNullOrWhiteSpace(AData))
        return;
      LogHandler.Log("Handling settings.");
      string[] allSettingsParts = AData.Split(';');
      try
      {
        if ((allSettingsParts.Length > 0) &&  (!String.IsNullOrWhiteSpace(allSettingsParts[0])))
        {
          double driverZoom = Convert.ToDouble(allSettingsParts[0]);
          if (driverZoom != Preferences.ZoomLevelForDriver)
          {
            Preferences.ZoomLevelForDriver = driverZoom;
            LogHandler.Log(String.Format("Zoom level for driver view is set to: {0}", Preferences.ZoomLevelForDriver));
          }
        }
        if ((allSettingsParts.Length > 1) && (!String.IsNullOrWhiteSpace(allSettingsParts[1])))
        {
            double objZoom = Convert.ToDouble(allSettingsParts[1]);
            if (objZoom != Preferences.ZoomLevelForObject)
            {
                Preferences.ZoomLevelForObject = objZoom;
                LogHandler.Log(String.Format("Zoom level for object view is set to: {0}", Preferences.ZoomLevelForObject));
            }
        }
        if ((allSettingsParts.Length > 2) && (!String.IsNullOrWhiteSpace(allSettingsParts[2])))
        {
          int history=Convert.ToInt32(allSettingsParts[2]);
          if (history != Preferences.HistoryViewMode)
          {
            Preferences.HistoryViewMode=history;
            // Mode 0 and mode 1 are logged separately, and every other value is logged as the
            // speed mode.
            if (Preferences.HistoryViewMode == 0)
              LogHandler.Log("History view mode set to not to show anything.");
            else if (Preferences.HistoryViewMode == 1)
              LogHandler.Log("History view mode set to show time above route points.");
            else
              LogHandler.Log("History view mode set to show speed above route points.");
          }
        }
      }
      catch (Exception err)
      {
        LogHandler.Log("Error while applying settings. " + err.Message);
        if (err.InnerException != null)
          LogHandler.Log("Internal exception: " + err.InnerException.Message);
      }
    }

    #endregion

    /// <summary>
    /// Only a MeldenixObjectMarker reacts to a click: ObjectHandler hides the other markers and the
    /// clicked marker's tooltip is toggled. All other markers are ignored.
    /// </summary>
    private void FMap_OnMarkerClick(GMapMarker item, MouseEventArgs e)
    {
      if (item == null)
        return;
      InvokeThis(this, delegate()
      {
        if (item is MeldenixObjectMarker)
        {
          ObjectHandler.HideAllBut(item as MeldenixObjectMarker);
          (item as MeldenixObjectMarker).ToggleTooltip();
        }
      });
    }

    public void Log(string AText)
    {
      LogHandler.Log(AText);
    }

    /// <summary>
    /// True from Run until DisposeMap; it stops both methods from running twice in a row.
    /// </summary>
    private bool FActive;

    /// <summary>
    /// Creates the save button the first time it is called and places it on top of the map. Its
    /// left edge is recalculated on every call, to 3 pixels from the right edge of the panel, so it
    /// should be called again whenever the panel width changes.
    /// </summary>
    public void CheckAndMakeSaveBtn()
    {
      if (SaveScreenBtn == null)
      {
        SaveScreenBtn = new ImageButton();
        SaveScreenBtn.Size = new Size(20, 20);
        SaveScreenBtn.Margin = new Padding(0);
        SaveScreenBtn.Image = Properties.Resources.save_normal;
        SaveScreenBtn.ImageNormal = Properties.Resources.save_normal;
        SaveScreenBtn.ImageDown = ClientMap.Properties.Resources.save_down;
        SaveScreenBtn.ImageOver = ClientMap.Properties.Resources.save_over;
        SaveScreenBtn.Click += new EventHandler(SaveScreenBtn_Click);
        SaveScreenBtn.Top = 3;
        splitRightMiddle.Panel1.Controls.Add(SaveScreenBtn);
        SaveScreenBtn.BringToFront();
      }
      SaveScreenBtn.Left = splitRightMiddle.Panel1.Width - SaveScreenBtn.Width - 3;
    }

    /// <summary>
    /// Remains null until CheckAndMakeSaveBtn creates it.
    /// </summary>
    ImageButton SaveScreenBtn;

    /// <summary>
    /// Renders the map control into a bitmap the size of the control and saves it in the format of
    /// the filter the user chose. A failed save shows the error text in a message box.
    /// </summary>
    void SaveScreenBtn_Click(object sender, EventArgs e)
    {
      if (FMap == null) return;

      using (var dlg = new SaveFileDialog())
      {
        dlg.DefaultExt = "bmp";
        dlg.AddExtension = true;
        dlg.Filter = "BMP|*.bmp|JPG|*.jpg|PNG|*.png";
        if (dlg.ShowDialog() != DialogResult.OK) return;
        if (String.IsNullOrEmpty(dlg.FileName)) return;

        Bitmap bm = new Bitmap(FMap.Width, FMap.Height);
        FMap.DrawToBitmap(bm, FMap.DisplayRectangle);

        try
        {
          // FilterIndex counts from 1 (BMP=1, JPG=2, PNG=3). 0 and -1 fall back to BMP, the
          // default extension.
          switch (dlg.FilterIndex)
          {
            case -1:
            case 0:
            case 1:
              bm.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
              break;
            case 2:
              bm.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
              break;
            case 3:
              bm.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Png);
              break;
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(String.Format(Translation.TranslateText("failedToSaveMap"), ex.Message),
            Translation.TranslateText("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        bm.Dispose();
      }
    }

    /// <summary>
    /// Copies the coordinate text to the clipboard; nothing is copied when it is empty, and a
    /// clipboard error is only logged.
    /// </summary>
    private void copyCorrdsBtn_Click(object sender, EventArgs e)
    {
      try
      {
        if (String.IsNullOrEmpty(coordinatesEdt.Text))
          return;
        Clipboard.SetText(coordinatesEdt.Text);
      }
      catch (Exception err)
      {
        Log("Klaida bandant kopijuoti i clipboard: " + err.Message);
      }
    }

    /// <summary>
    /// Behaves like a click on the zone header, because the coordinate pane shares the lower half
    /// of the right-hand split.
    /// </summary>
    private void coordinatesHeaderPnl_MouseClick(object sender, MouseEventArgs e)
    {
      HandleObjectZoneHeaderClick(false);
    }


    /// <summary>
    /// Values 0 and 1 select the driver and zone layout and 3 selects the coordinate layout; any
    /// other value leaves the layout as the designer built it.
    /// </summary>
    public int Configuration { get; set; }

    /// <summary>
    /// Attached only in configuration 3. A left click that does not end a drag converts the pixel
    /// position to latitude and longitude, shows it in the coordinate pane and places the single
    /// red click marker there, or moves it there if it already exists.
    /// </summary>
    private void FMap_MouseClick(object sender, MouseEventArgs e)
    {
      if (FMap.IsDragging)
        return;
      if (e.Button != System.Windows.Forms.MouseButtons.Left)
        return;
      GMap.NET.PointLatLng Coordinate = FMap.FromLocalToLatLng(e.X, e.Y);
      SetCoordinateView(Coordinate, false);

      Components.GMapMarkerImage MarkerToShow = null;
      if (ClickPointOverlay.Markers.Count == 0)
      {
        MarkerToShow = new GMapMarkerImage(Coordinate, Properties.Resources.mm_20_red, 1);
        // Moves the image up by its own height, so that the bottom of the marker rests on the
        // clicked point.
        MarkerToShow.Offset = new Point(MarkerToShow.Offset.X, -Properties.Resources.mm_20_red.Height);
        ClickPointOverlay.Markers.Add(MarkerToShow);
      }
      else
      {
        MarkerToShow = ClickPointOverlay.Markers[0] as Components.GMapMarkerImage;
        MarkerToShow.Position = Coordinate;
      }
      FMap.UpdateMarkerLocalPosition(MarkerToShow);
    }

    /// <summary>
    /// Calls with AAuto set are ignored while a click marker exists, so a point the user clicked is
    /// not replaced by an automatic update. For example, 54.903704 and 23.947323 appear in the text
    /// box as "54.903704,23.947323" in the invariant culture, and the labels show seven decimals in
    /// the current culture.
    /// </summary>
    private void SetCoordinateView(PointLatLng APoint, bool AAuto)
    {
      if ((AAuto) && (ClickPointOverlay.Markers.Count>0))
        return;
      coordinatesEdt.Text = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000000},{1:0.000000}", APoint.Lat, APoint.Lng);
      coordLatitudeLab.Text = String.Format("{1}: {0:0.0000000}", APoint.Lat, Translation.Translate("coordLatitude").TextValue);
      coordLongitudeLab.Text = String.Format("{1}: {0:0.0000000}", APoint.Lng, Translation.Translate("coordLongitude").TextValue);
    }

    /// <summary>
    /// Shows or hides the panes and attaches or detaches the map click and coordinate handlers that
    /// match Configuration. Removing a handler that is not attached has no effect.
    /// </summary>
    public void ApplyConfiguration()
    {
      if ((Configuration == 0) || (Configuration == 1))
      {
        markerCoordLayout.Visible = false;
        zoneLayout.Visible = true;
        driverDetailContainerPnl.Visible = true;
        splitLeftMiddle.Panel1Collapsed = false;
        ObjectHandler.SetCoordinateView -= SetCoordinateView;
        FMap.MouseClick -= FMap_MouseClick;
      }
      else if (Configuration == 3)
      {
        markerCoordLayout.Visible = true;
        zoneLayout.Visible = false;
        driverDetailContainerPnl.Visible = false;
        splitLeftMiddle.Panel1Collapsed = true;
        FMap.MouseClick += FMap_MouseClick;
        ObjectHandler.SetCoordinateView += SetCoordinateView;
      }
    }

    /// <summary>
    /// Each splitter handler stores its new position under its own key, adding the key the first
    /// time, and saves the settings file at once on every move. This splitter stores SplitX.
    /// </summary>
    private void splitRightMiddle_SplitterMoved(object sender, SplitterEventArgs e)
    {
      if (FSettings != null)
      {
        if (!FSettings.Settings.ContainsKey("right-panel-w"))
          FSettings.Settings.Add("right-panel-w", e.SplitX.ToString());
        else
          FSettings.Settings["right-panel-w"] = e.SplitX.ToString();
        FSettings.Save();
      }
    }

    /// <summary>
    /// Stores SplitY, the height of the upper pane on the right side.
    /// </summary>
    private void rightVertical_SplitterMoved(object sender, SplitterEventArgs e)
    {
      if (FSettings != null)
      {
        if (!FSettings.Settings.ContainsKey("right-vertical-w"))
          FSettings.Settings.Add("right-vertical-w", e.SplitY.ToString());
        else
          FSettings.Settings["right-vertical-w"] = e.SplitY.ToString();
        FSettings.Save();
      }
    }

    private void leftHorizontal_SplitterMoved(object sender, SplitterEventArgs e)
    {
      if (FSettings != null)
      {
        if (!FSettings.Settings.ContainsKey("left-horizontal-w"))
          FSettings.Settings.Add("left-horizontal-w", e.SplitX.ToString());
        else
          FSettings.Settings["left-horizontal-w"] = e.SplitX.ToString();
        FSettings.Save();
      }
    }

    private void leftVertical_SplitterMoved(object sender, SplitterEventArgs e)
    {
      if (FSettings != null)
      {
        if (!FSettings.Settings.ContainsKey("left-vertical-w"))
          FSettings.Settings.Add("left-vertical-w", e.SplitY.ToString());
        else
          FSettings.Settings["left-vertical-w"] = e.SplitY.ToString();
        FSettings.Save();
      }
    }

    /// <summary>
    /// Restores the four splitter positions saved by the handlers above. Missing keys and values of
    /// zero or less are skipped. An error from Convert, or from a SplitterDistance the container
    /// rejects, is swallowed for that key only, so the other keys are still applied.
    /// </summary>
    private void ApplySettings()
    {
      if (FSettings.Settings.ContainsKey("left-horizontal-w"))
        try
        {
          int val = Convert.ToInt32(FSettings.Settings["left-horizontal-w"]);
          if (val > 0)
            splitLeftMiddle.SplitterDistance = val;
        }
        catch
        {
        }

      if (FSettings.Settings.ContainsKey("left-vertical-w"))
        try
        {
          int val = Convert.ToInt32(FSettings.Settings["left-vertical-w"]);
          if (val > 0)
            leftContainer.SplitterDistance = val;
        }
        catch
        {
        }

      if (FSettings.Settings.ContainsKey("right-panel-w"))
        try
        {
          int val = Convert.ToInt32(FSettings.Settings["right-panel-w"]);
          if (val > 0)
            splitRightMiddle.SplitterDistance = val;
        }
        catch
        {
        }

      if (FSettings.Settings.ContainsKey("right-vertical-w"))
        try
        {
          int val = Convert.ToInt32(FSettings.Settings["right-vertical-w"]);
          if (val > 0)
            rightContainer.SplitterDistance = val;
        }
        catch
        {
        }
    }

  }
}
