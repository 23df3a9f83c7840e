/*
 * Hosts a GMap.NET map in a user control and keeps its overlays in step with data the host pushes
 * in. These overlays hold driver markers and tracks, event object markers, state-filtered base
 * object markers, zone polygons, and one shared overlay for zoom highlights and polygon vertex
 * handles. Draw and Update methods rebuild or patch overlays from DataTables or single values. A
 * refresher thread started by Start runs a pass every half second: it prunes driver tracks through
 * a time-ordered queue, queues object IDs whose alarm flag disagrees with the host, and applies
 * states returned by the OnRequest events. Most overlay work goes through ManagerClass.InvokeThis
 * with FParent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET;
using System.Threading;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using HaversineFormula;
using DriverManager.Controls;
using Components;
using GMap.NET.WindowsForms.ToolTips;
using DriverManager.Properties;

namespace DriverManager
{
    /// <summary>
    /// Host code changes the overlays only through the public methods below and subscribes the
    /// OnRequest and polygon events. Start is called once, and Parent should be assigned before any
    /// method that passes FParent to ManagerClass.InvokeThis.
    /// </summary>
    public class MapControl : UserControl
    {
        /// <summary>
        /// Static, so one lock is shared by every MapControl instance. It guards only the setters
        /// of MaxHistoryTime, RedrawAfter and MaxInactiveTime and both accessors of
        /// EnabledMapRefresh; the refresh loop reads FRefreshTime and FMaxInactiveTime directly
        /// without taking it.
        /// </summary>
        private static object Sync = new object(); 

        private GMapControl FMap;
        /// <summary>
        /// Current driver positions, one DriverMarker per driver ID; DrawDriverMarkers,
        /// UpdateDriverMarker and the refresh loop add and remove them, and the zoom and centre
        /// methods look drivers up here by ID.
        /// </summary>
        private GMapOverlay FDriverMarkers;
        /// <summary>
        /// Event object markers rebuilt by DrawObjectMarkers; PanToObject, CenterObjectAndDriver
        /// and ZoomToObjectAndClosestDrivers find objects here by ID.
        /// </summary>
        private GMapOverlay FEventObjectMarkers;
        /// <summary>
        /// One GMapRoute per driver, named with the driver ID as text, so UpdateDriverHistory and
        /// DeleteHistory can find and replace it by that name.
        /// </summary>
        private GMapOverlay FDriverHistory;
        /// <summary>
        /// Holds the track points per driver; routes in FDriverHistory are always rebuilt from it
        /// rather than edited point by point.
        /// </summary>
        private HistoryManager FHistoryManager;
        /// <summary>
        /// Zone polygons, each named AName + '_' + ID; every polygon method finds its target by
        /// that combined name.
        /// </summary>
        private GMapOverlay FPolygons;
        /// <summary>
        /// Shared by two features: ZoomToObjectAndClosestDrivers and CenterObjectAndDriver put
        /// highlighted markers here, and SetPolygonMarkers puts the vertex handles of the polygon
        /// being edited here. Each clears the overlay before use, so starting one removes the
        /// other's markers.
        /// </summary>
        private GMapOverlay FCustomZoomMarkers;

        /// <summary>
        /// Base object markers that pass the FStatesToShow filter; markers that fail it wait in
        /// FHiddenObjects. The overlay starts hidden, and DrawBaseObjectMarkers or the refresh loop
        /// turns it on.
        /// </summary>
        private GMapOverlay FBaseObjectMarkers; 

        /// <summary>
        /// Passed to HistoryManager.RemoveOlderThanFor whenever a driver's track is pruned; 0 at
        /// construction.
        /// </summary>
        private Int32 FMaxHistoryTime;
        /// <summary>
        /// The view saved by SaveLocation and ApplyLocationAndSave; GetCurrentLocation reports
        /// these saved values, not the live map view.
        /// </summary>
        private PointLatLng FCurrentMapLocation;
        private Double FCurrentMapZoom;
        private Boolean FMapRefreshEnabled;
        private Boolean FPolygonDrawingMode;
        private GMapPolygon FCurrentPolygon;
        /// <summary>
        /// The vertex handle picked in FMap_MouseDown; its Tag holds the 1-based index of the
        /// polygon point it stands for.
        /// </summary>
        private GMapMarker FCurrentMarker;
        private Boolean FMouseIsDown;
        /// <summary>
        /// Set once a drag has moved a handle, so OnMouseClickMap does not take the end of that
        /// drag as a new polygon point.
        /// </summary>
        private Boolean FMarkerDragging;
        /// <summary>
        /// Object states whose markers are shown. Alarmed markers are shown when
        /// TObjectState.Alarmed is in the list, and others when their own State is. It stays null
        /// until SetObjectMarkerVisibility or ShowBaseObjectMarkers assigns it, and the base object
        /// methods call Contains on it.
        /// </summary>
        private List<TObjectState> FStatesToShow;
        /// <summary>
        /// Base object markers filtered out by FStatesToShow, kept off the map so a later filter or
        /// state change can show them without reloading the table.
        /// </summary>
        private List<ObjectMarker> FHiddenObjects; 

        /// <summary>
        /// Set by SetObjectMarkerVisibility; the next refresh pass clears it and re-sorts markers
        /// between the overlay and FHiddenObjects instead of applying state updates.
        /// </summary>
        private Boolean FBaseObjectMarkerVisibilityUpdate;

        /// <summary>
        /// Created in the constructor but only started by Start.
        /// </summary>
        private Thread FRefresher;
        /// <summary>
        /// Drivers keyed by the time of their last history update, in ascending order so the
        /// refresh loop can stop at the first entry that is too recent. Each driver sits in exactly
        /// one list, at the key recorded for it in FQueueById.
        /// </summary>
        private SortedDictionary<DateTime, List<Int32>> FQueue;
        private Dictionary<Int32, DateTime> FQueueById;
        private ImageButton zoomPlusBtn;
        private ImageButton zoomMinusBtn;
        /// <summary>
        /// IDs of object markers and sub-parts whose state must be fetched. AddObjectToBeUpdated
        /// and _AddObjectMarkerToQueue fill it, and it is emptied after OnRequestObjectStates
        /// consumes it. As a List it can hold the same ID more than once.
        /// </summary>
        private List<Int32> FObjectMarkerQueue;
        /// <summary>
        /// Minimum age a queue entry must reach before the refresh loop re-prunes its drivers; set
        /// through RedrawAfter, 2 seconds by default.
        /// </summary>
        private TimeSpan FRefreshTime;

        private System.ComponentModel.IContainer components;

        private Control FParent;
        /// <summary>
        /// Hides Control.Parent with a plain stored value, so the control's real parent is not
        /// changed. Every ManagerClass.InvokeThis call in this class receives FParent, so the value
        /// assigned here is what all those calls use.
        /// </summary>
        public new Control Parent
        {
            get { return FParent; }
            set { FParent = value; }
        }

        public Int32 MaxHistoryTime
        {
            get
            {
                return FMaxHistoryTime;
            }
            set
            {
                lock (MapControl.Sync)
                {
                    FMaxHistoryTime = value;
                }
            }
        }

        private Boolean FShowBaseObjectMarkers;
        private Int32 FMaxInactiveTime;

        /// <summary>
        /// Read by the refresh loop as its loop condition. Setting it false ends RefreshWorker
        /// after the pass in progress and its half-second sleep; setting it true again does not
        /// restart the thread.
        /// </summary>
        public Boolean EnabledMapRefresh
        {
            get
            {
                Boolean tmp;
                lock (MapControl.Sync)
                {
                    tmp = FMapRefreshEnabled;
                }
                return tmp;
            }
            set
            {
                lock (MapControl.Sync)
                {
                    FMapRefreshEnabled = value;
                }
            }
        }

        /// <summary>
        /// Turning the mode off clears the vertex handles. Turning it on draws nothing by itself;
        /// handles appear once InitializePolygon runs.
        /// </summary>
        public Boolean PolygonDrawingMode
        {
            get { return FPolygonDrawingMode; }
            set
            {
                FPolygonDrawingMode = value;
                if (!FPolygonDrawingMode)
                {
                    FCustomZoomMarkers.Markers.Clear();
                }
            }
        }

        /// <summary>
        /// Only stores the flag. HandleObjectMarkerUpdates shows the base object overlay when this
        /// flag is true and the overlay is hidden, and nothing here hides the overlay.
        /// </summary>
        public Boolean SetShowBaseObjectMarkers
        {
            get { return FShowBaseObjectMarkers; }
            set { FShowBaseObjectMarkers = value; }
        }

        /// <summary>
        /// DateTime.MinValue makes the first HandleObjectMarkerUpdates pass that finds markers run
        /// a full state refresh at once; after that one runs at most every 5 seconds.
        /// </summary>
        private DateTime FLastForcedObjectMarkerStateRefresh = DateTime.MinValue;

        /// <summary>
        /// Seconds between refreshes of a queued driver's track. Values below 1 are ignored and
        /// keep the previous setting. The getter rounds TotalSeconds with Convert.ToInt32, so a
        /// 2.5-second value would read back as 2.
        /// </summary>
        public Int32 RedrawAfter
        {
            get { return Convert.ToInt32(FRefreshTime.TotalSeconds); }
            set
            {
                lock (MapControl.Sync)
                {
                    if (value < 1) { return; }
                    FRefreshTime = TimeSpan.FromSeconds(value);
                }
            }
        }

        /// <summary>
        /// Minutes without a history update after which the refresh loop deletes a driver's track
        /// and marker; 0 turns this off. DrawDriverMarkers takes its own limit as a parameter
        /// instead of reading this one.
        /// </summary>
        public Int32 MaxInactiveTime
        {
            get
            {
                return FMaxInactiveTime;
            }
            set
            {
                lock (MapControl.Sync)
                {
                    FMaxInactiveTime = value;
                }
            }
        }

        /// <summary>
        /// Builds the map, its overlays and the zoom buttons, and wires the mouse and marker
        /// events. The refresher thread is created but not started, and no map provider is
        /// assigned; Start does both.
        /// </summary>
        public MapControl()
        {
            InitializeComponent();
            FMaxHistoryTime = 0;
            FMaxInactiveTime = 0;
            FRefreshTime = TimeSpan.FromSeconds(2);
            FHiddenObjects = new List<ObjectMarker>();

            FMap = new GMapControl();
            FMap.MouseClick += OnMouseClickMap;

            FDriverHistory = new GMapOverlay("History");
            FDriverMarkers = new GMapOverlay("Drivers");
            FEventObjectMarkers = new GMapOverlay("Objects");
            FCustomZoomMarkers = new GMapOverlay("CustomZoom");

            FPolygons = new GMapOverlay("Zones");
            FHistoryManager = new HistoryManager();

            FBaseObjectMarkers = new GMapOverlay("BaseObjects");

            // Overlays are added in this order, and GMap.NET draws them in list order. History
            // routes therefore lie under every marker, and the shared zoom and vertex overlay is
            // drawn last, on top.
            FMap.Overlays.Add(FDriverHistory);
            FMap.Overlays.Add(FDriverMarkers);
            FMap.Overlays.Add(FEventObjectMarkers);
            FMap.Overlays.Add(FBaseObjectMarkers);
            FMap.Overlays.Add(FPolygons);
            FMap.Overlays.Add(FCustomZoomMarkers);

            // Base object markers stay hidden until DrawBaseObjectMarkers or the refresh loop
            // turns this overlay on.
            FBaseObjectMarkers.IsVisibile = false;

            // Initalize MapControl
            FMap.Dock = DockStyle.Fill;
            FMap.Position = new PointLatLng(54.903704, 23.947323);
            // Zoom is limited to levels 2 to 18 and starts at 16.
            FMap.MinZoom = 2;
            FMap.MaxZoom = 18;
            FMap.Zoom = 16;
            // Tiles come from the server and are also kept in the GMap.NET cache.
            FMap.Manager.Mode = AccessMode.ServerAndCache;
            // Fractional scale lets ZoomBy and ZoomAndCenterMarkers leave the map at zoom levels
            // between whole numbers.
            FMap.ScaleMode = ScaleModes.Fractional;
            FMap.Enabled = true;
            FMap.CanDragMap = true;
            FQueue = new SortedDictionary<DateTime, List<Int32>>();
            FQueueById = new Dictionary<Int32, DateTime>();

            FObjectMarkerQueue = new List<Int32>();

            FMapRefreshEnabled = true;

            // Thread is created with its default foreground setting, so while it runs it keeps the
            // process alive until EnabledMapRefresh turns false.
            FRefresher = new Thread(RefreshWorker);
            FRefresher.Name = "MapRefresher";

            FMap.ShowCenter = false;
            FMap.MouseWheelZoomType = MouseWheelZoomType.MousePositionAndCenter;
            FMap.MouseWheel += new MouseEventHandler(FMap_MouseWheel);
            FMap.OnPolygonClick += FMap_OnPolygonClick;
            FMap.MouseDown += FMap_MouseDown;
            FMap.MouseUp += FMap_MouseUp;
            FMap.MouseMove += FMap_MouseMove;
            FMap.OnMarkerEnter += FMap_OnMarkerEnter;
            FMap.OnMarkerLeave += FMap_OnMarkerLeave;
            FMap.OnMarkerClick += FMap_OnMarkerClick;
            FMap.DisableFocusOnMouseEnter = true;
            FMap.DragButton = MouseButtons.Left;

            // Two fixed 30 by 20 buttons are placed on the map itself; FMap_Resize keeps them side
            // by side at the centre of the top edge.
            zoomPlusBtn = new ImageButton();
            zoomPlusBtn.BackColor = System.Drawing.Color.Transparent;
            zoomPlusBtn.Image = DriverManager.Properties.Resources.zoomPlus_normal;
            zoomPlusBtn.ImageNormal = DriverManager.Properties.Resources.zoomPlus_normal;
            zoomPlusBtn.ImageOver = DriverManager.Properties.Resources.zoomPlus_over;
            zoomPlusBtn.ImageDown = DriverManager.Properties.Resources.zoomPlus_Down;
            zoomPlusBtn.Top = 0;
            zoomPlusBtn.Width = 30;
            zoomPlusBtn.Height = 20;
            zoomPlusBtn.Margin = new Padding(0, 0, 0, 0);

            zoomMinusBtn = new ImageButton();
            zoomMinusBtn.BackColor = System.Drawing.Color.Transparent;
            zoomMinusBtn.Image = DriverManager.Properties.Resources.zoomMinus_Normal;
            zoomMinusBtn.ImageNormal = DriverManager.Properties.Resources.zoomMinus_Normal;
            zoomMinusBtn.ImageOver = DriverManager.Properties.Resources.zoomMinus_Over;
            zoomMinusBtn.ImageDown = DriverManager.Properties.Resources.zoomMinus_Down;
            zoomMinusBtn.Top = 0;
            zoomMinusBtn.Width = 30;
            zoomMinusBtn.Height = 20;
            zoomMinusBtn.Margin = new Padding(0, 0, 0, 0);

            zoomPlusBtn.Click += zoomPlusBtn_Click;
            zoomMinusBtn.Click += zoomMinusBtn_Click;

            FMap.Controls.Add(zoomPlusBtn);
            FMap.Controls.Add(zoomMinusBtn);
            zoomPlusBtn.BringToFront();
            zoomMinusBtn.BringToFront();

            FMap.Resize += FMap_Resize;

            this.Controls.Add(FMap);
        }

        private void zoomMinusBtn_Click(Object sender, EventArgs e)
        {
            FMap.Zoom -= 1;
        }
        private void zoomPlusBtn_Click(Object sender, EventArgs e)
        {
            FMap.Zoom += 1;
        }
        /// <summary>
        /// Centres the pair with a 4-pixel gap. With a width of 400 the plus button's Left is 202
        /// and the minus button's is 400/2 - 30 - 2 = 168. It reads this.Width, which matches the
        /// map because the map fills the control.
        /// </summary>
        private void FMap_Resize(Object sender, EventArgs e)
        {
            zoomPlusBtn.Left = this.Width / 2 + 2;
            zoomMinusBtn.Left = this.Width / 2 - zoomMinusBtn.Width - 2;
        }

        /// <summary>
        /// Hover and click events are passed on only to MeldenixNavMarker items, run through
        /// ManagerClass.InvokeThis; other marker types are ignored.
        /// </summary>
        private void FMap_OnMarkerLeave(GMapMarker item)
        {
            ManagerClass.InvokeThis(FParent, FParent, () =>
            {
                if (item is MeldenixNavMarker)
                {
                    (item as MeldenixNavMarker).Leave();
                }
            });
        }

        private void FMap_OnMarkerEnter(GMapMarker item)
        {
            ManagerClass.InvokeThis(FParent, FParent, () =>
            {
                if (item is MeldenixNavMarker)
                {
                    (item as MeldenixNavMarker).Enter();
                }
            });
        }

        /// <summary>
        /// Only the left button reaches the marker's Click; other buttons do nothing.
        /// </summary>
        private void FMap_OnMarkerClick(GMapMarker item, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ManagerClass.InvokeThis(FParent, FParent, () =>
                {
                    if (item is MeldenixNavMarker)
                    {
                        (item as MeldenixNavMarker).Click();
                    }
                });
            }
        }

        /// <summary>
        /// While the left button is held in drawing mode, moves the picked handle and writes its
        /// new position into the matching polygon point. Tag is 1-based, so a handle with Tag 3
        /// updates Points[2]; UpdatePolygonLocalPosition then redraws the polygon from the changed
        /// list.
        /// </summary>
        private void FMap_MouseMove(Object sender, MouseEventArgs e)
        {
            if (FPolygonDrawingMode && FMouseIsDown)
            {
                if (FCurrentMarker != null)
                {
                    if (FCurrentPolygon != null)
                    {
                        FMarkerDragging = true;
                        FCurrentMarker.Position = FMap.FromLocalToLatLng(e.X, e.Y);
                        FCurrentPolygon.Points[Convert.ToInt32(FCurrentMarker.Tag) - 1] = FCurrentMarker.Position;
                        FMap.UpdatePolygonLocalPosition(FCurrentPolygon);
                    }
                }
            }
        }

        /// <summary>
        /// Ends a left press. If a handle was picked, its final position and 1-based index are
        /// reported through OnPolygonPointChange, even when the mouse did not move, and the handle
        /// is forgotten. Both mouse flags are cleared on every left release.
        /// </summary>
        private void FMap_MouseUp(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (FCurrentMarker != null)
                {
                    if (FMouseIsDown)
                    {
                        if (OnPolygonPointChange != null)
                        {
                            OnPolygonPointChange(FCurrentMarker.Position.Lat, FCurrentMarker.Position.Lng, Convert.ToInt32(FCurrentMarker.Tag));
                        }
                    }
                    FCurrentMarker = null;
                }
                FMouseIsDown = false;
                FMarkerDragging = false;
            }
        }

        /// <summary>
        /// Records the press and, in drawing mode, picks the first vertex handle under the mouse.
        /// Pressing on empty map leaves FCurrentMarker null, so FMap_MouseMove changes no polygon
        /// point during that press.
        /// </summary>
        private void FMap_MouseDown(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FMouseIsDown = true;
                if (FPolygonDrawingMode)
                {
                    foreach (GMapMarker fmarker in FCustomZoomMarkers.Markers)
                    {
                        if (fmarker.IsMouseOver)
                        {
                            FCurrentMarker = fmarker;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a state priority to a driver icon: 1 green, 2 l_green, 3 yellow, 4 orange, 5 red.
        /// Any other value, including 0 or a negative one, falls back to green.
        /// </summary>
        private Bitmap IconByPriority(Int32 APriority)
        {
            switch (APriority)
            {
                case 1:
                    return DriverManager.Properties.Resources.green;
                case 2:
                    return DriverManager.Properties.Resources.l_green;
                case 3:
                    return DriverManager.Properties.Resources.yellow;
                case 4:
                    return DriverManager.Properties.Resources.orange;
                case 5:
                    return DriverManager.Properties.Resources.red;
                default:
                    return DriverManager.Properties.Resources.green;
            }
        }

        /// <summary>
        /// Synchronises the driver overlay with a table of drivers. Each row with an ID updates,
        /// adds or removes that driver's marker. After the loop, any marker whose driver was not
        /// placed in this call is removed, so drivers missing from the table disappear.
        /// AMaxInactiveTime is in minutes, and 0 disables the age check. An empty table returns
        /// before any of this and leaves the current markers as they are.
        /// </summary>
        public void DrawDriverMarkers(DataTable ADrivers, Int32 AMaxInactiveTime)
        {
            try
            {
                if (ADrivers.Rows.Count == 0) { return; }

                DataColumn DriverIDCol = ADrivers.Columns["ID"];
                DataColumn StatePriorityCol = ADrivers.Columns["StatePriority"];
                DataColumn LastGPSCol = ADrivers.Columns["LastGPS"];
                DataColumn GSMAliveCol = ADrivers.Columns["GSM"];
                DataColumn DriverNameCol = ADrivers.Columns["DriverName"];

                ManagerClass.InvokeThis(FParent, FParent, () =>
                {
                    // Collects the IDs that end up with a marker in this call; the sweep at the
                    // end removes every other marker.
                    HashSet<Int32> _processedDrivers = new HashSet<Int32>();
                    foreach (DataRow row in ADrivers.Rows)
                    {
                        Int32? DriverID = row.Field<Int32?>(DriverIDCol);
                        Int32? StatePriority = row.Field<Int32?>(StatePriorityCol);
                        String LastGPS = row.Field<String>(LastGPSCol);
                        String GSMAlive = row.Field<String>(GSMAliveCol);
                        String DriverName = row.Field<String>(DriverNameCol);

                        ManagerClass.DoLog("GPS string is " + LastGPS);

                        if (DriverID != null)
                        {
                            GMapMarker _marker = FDriverMarkers.Markers.Where(m => (m as DriverMarker).ID == Convert.ToInt32(DriverID)).FirstOrDefault();

                            // A driver with no GPS string, no GSM value or a GSM value of exactly
                            // OFF is taken off the map. It is not added to _processedDrivers
                            // either, so the final sweep would remove its marker anyway.
                            if (String.IsNullOrEmpty(LastGPS) || String.IsNullOrEmpty(GSMAlive) || GSMAlive.Equals("OFF"))
                            {
                                if (_marker != null)
                                {
                                    FDriverMarkers.Markers.Remove(_marker);
                                }
                            }
                            else
                            {
                                Int32 vStatePriority = StatePriority != null ? (Int32)StatePriority : 1;
                                Int32 DriverIDValue = Convert.ToInt32(DriverID);

                                // LastGPS is used as four '_'-separated parts: date, time,
                                // latitude and longitude. Any other count removes the driver's
                                // marker and skips the row.
                                String[] parts = LastGPS.Split(new Char[] { '_' });

                                if (parts.Length != 4)
                                {
                                    // remove driver if previously displayed
                                    if (_marker != null)
                                    {
                                        FDriverMarkers.Markers.Remove(_marker);
                                    }
                                    continue; // This shouldn't happen.
                                }

                                //fixes date format problem !
                                String[] sparts = parts[1].Split(new Char[] { ':' });
                                // A time with four ':'-separated fields keeps only the first
                                // three, so a:b:c:d becomes a:b:c before it is parsed.
                                if (sparts.Count() == 4)
                                {
                                    parts[1] = sparts[0] + ":" + sparts[1] + ":" + sparts[2];
                                }

                                // The date and time parts are joined with a space and parsed by
                                // Convert.ToDateTime under the current culture. A fix older than
                                // AMaxInactiveTime minutes removes the marker: with a limit of 10,
                                // a fix from 11 minutes ago is dropped and one from 9 minutes ago
                                // is kept.
                                if (AMaxInactiveTime != 0)
                                {
                                    TimeSpan _t = TimeSpan.FromMinutes(AMaxInactiveTime);
                                    if (Convert.ToDateTime(parts[0] + " " + parts[1]) + _t < DateTime.Now)
                                    {
                                        //delete marker
                                        if (_marker != null)
                                        {
                                            FDriverMarkers.Markers.Remove(_marker);
                                        }
                                        continue;
                                    }
                                }

                                Double latitude = ManagerClass.GetDouble(parts[2]);
                                Double longitude = ManagerClass.GetDouble(parts[3]);
                                // Only drivers that reach this point count as processed and
                                // survive the final sweep.
                                _processedDrivers.Add(DriverIDValue);

                                // update marker
                                if (_marker != null)
                                {
                                    (_marker as DriverMarker).Position = new PointLatLng(latitude, longitude);
                                    (_marker as DriverMarker).MarkerImage = IconByPriority(vStatePriority);
                                    (_marker as DriverMarker).TooltipStrokeColor(DriverState.ColorByPriority(vStatePriority));
                                }
                                else
                                {
                                    DriverMarker dm = new DriverMarker(new PointLatLng(latitude, longitude), IconByPriority(vStatePriority), DriverIDValue, DriverName);
                                    dm.TooltipTextFormat = Translator.Translation.TranslateText("driverMarkerFormat");
                                    dm.TooltipCompactTextFormat = Translator.Translation.TranslateText("driverMarkerFormat_compact");
                                    dm.Refresh();
                                    FDriverMarkers.Markers.Add(dm);
                                }
                            }
                        }
                    }

                    // Walks backwards so RemoveAt does not shift markers that are still to be
                    // checked.
                    for (Int32 i = FDriverMarkers.Markers.Count - 1; i > -1; i--)
                    {
                        if (!(_processedDrivers.Contains((FDriverMarkers.Markers[i] as DriverMarker).ID)))
                        {
                            FDriverMarkers.Markers.RemoveAt(i);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("Error occured while trying to draw driver markers. " + ex.Message);
            }
        }

        /// <summary>
        /// Moves or creates a single driver's marker from live values, without the GSM, age or
        /// sweep rules of DrawDriverMarkers. It edits the overlay directly on the calling thread
        /// rather than through ManagerClass.InvokeThis.
        /// </summary>
        public void UpdateDriverMarker(Int32 ADriverID, Int32 AStatePriority, Double ALatitude, Double ALongitude, String ADriverName, float ASpeed)
        {
            GMapMarker _dm = FDriverMarkers.Markers.Where(m => (m as DriverMarker).ID == ADriverID).FirstOrDefault();
            if (_dm == null)
            {
                DriverMarker dm = new DriverMarker(new PointLatLng(ALatitude, ALongitude), IconByPriority(AStatePriority), ADriverID, ADriverName, ASpeed);
                dm.TooltipTextFormat = Translator.Translation.TranslateText("driverMarkerFormat");
                dm.TooltipCompactTextFormat = Translator.Translation.TranslateText("driverMarkerFormat_compact");
                dm.Refresh();
                FDriverMarkers.Markers.Add(dm);
            }
            else
            {
                _dm.Position = new PointLatLng(ALatitude, ALongitude);
                (_dm as DriverMarker).MarkerImage = IconByPriority(AStatePriority);
                (_dm as DriverMarker).Speed = ASpeed;
                (_dm as DriverMarker).TooltipStrokeColor(DriverState.ColorByPriority(AStatePriority));
            }
        }

        /// <summary>
        /// Removes the marker with the given ID if there is one; an unknown ID does nothing, and
        /// errors are logged instead of thrown. The refresh loop calls it for drivers that have
        /// gone inactive.
        /// </summary>
        public void RemoveDriverMarker(Int32 ADriverID)
        {
            try
            {
                GMapMarker _dm = FDriverMarkers.Markers.Where(m => (m as GMapMarkerImage).ID == ADriverID).FirstOrDefault();
                if (_dm != null)
                {
                    FDriverMarkers.Markers.Remove(_dm);
                }
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("Error occured while trying to remove driver marker. " + ex.Message);
            }
        }

        /// <summary>
        /// Centres the map on a driver's marker without changing the zoom. A missing marker, or one
        /// at exactly latitude 0 and longitude 0, is logged and ignored.
        /// </summary>
        public void PanToDriver(Int32 ADriverID)
        {
            ManagerClass.InvokeThis(FParent, FParent, delegate()
            {
                GMapMarker _dm = FDriverMarkers.Markers.Where(m => (m as GMapMarkerImage).ID == ADriverID).FirstOrDefault();

                if (_dm == null)
                {
                    ManagerClass.DoLog(String.Format("No marker on the map. Cannot pan to driver {0}", ADriverID));
                    return;
                }

                ManagerClass.DoLog(String.Format("Panning to driver {0}. Lat:{1}; Lon:{2}.", ADriverID, _dm.Position.Lat, _dm.Position.Lng));

                if (_dm.Position.Lat == 0 && _dm.Position.Lng == 0)
                {
                    ManagerClass.DoLog("Cannot pan. Invalid coordinates.");
                    return;
                }

                FMap.Position = _dm.Position;
            });
        }

        /// <summary>
        /// Replaces all track routes from a table of history points. Every route is cleared first,
        /// so an empty table leaves no tracks. Points are added to FHistoryManager and each driver
        /// is moved to the newest slot of the refresh queue. One route per distinct driver is then
        /// built from the manager, which keeps points added by earlier calls.
        /// </summary>
        public void DrawDriverHistory(DataTable ADrivers)
        {
            try
            {
                FDriverHistory.Routes.Clear();
                if (ADrivers.Rows.Count == 0) { return; }
                DataColumn DriverIDCol = ADrivers.Columns["DriverID"];
                DataColumn PointTimeCol = ADrivers.Columns["Time"];
                DataColumn LatitudeCol = ADrivers.Columns["Latitude"];
                DataColumn LongitudeCol = ADrivers.Columns["Longitude"];
                HashSet<Int32> _drivers = new HashSet<Int32>();
                foreach (DataRow row in ADrivers.Rows)
                {
                    Int32? DriverID = row.Field<Int32?>(DriverIDCol);
                    DateTime? Time = row.Field<DateTime?>(PointTimeCol);
                    Double? Latitude = row.Field<Double?>(LatitudeCol);
                    Double? Longitude = row.Field<Double?>(LongitudeCol);
                    if ((DriverID != null)
                        && (Time != null)
                        && (Latitude != null)
                        && (Longitude != null))
                    {
                        Int32 vDriverID = Convert.ToInt32(DriverID);
                        DateTime vTime = Time.Value;
                        Double vLatitude = ManagerClass.GetDouble(Latitude);
                        Double vLongitude = ManagerClass.GetDouble(Longitude);

                        FHistoryManager.AddPointFor(vDriverID, vTime, vLatitude, vLongitude);

                        if (!(_drivers.Contains(vDriverID)))
                        {
                            _drivers.Add(vDriverID);
                        }

                        // Queuing the driver makes the refresh loop prune and redraw its track
                        // once the entry is older than FRefreshTime.
                        AddDriverToRefreshQueue(vDriverID);
                    }
                }

                foreach (Int32 driver in _drivers)
                {
                    GMapRoute _Route = new GMapRoute(FHistoryManager.GetRouteFor(driver), driver.ToString());
                    FDriverHistory.Routes.Add(_Route);
                }
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("Error occured while trying to draw driver history. " + ex.Message);
            }
        }

        /// <summary>
        /// Adds one live point, then rebuilds that driver's route and requeues the driver at the
        /// current time. Errors are logged, not thrown.
        /// </summary>
        public void UpdateDriverHistory(Int32 ADriverID, DateTime APointTime, Double ALatitude, Double ALongitude, Int32 AMaxHistoryTime)
        {
            try
            {
                FHistoryManager.AddPointFor(ADriverID, APointTime, ALatitude, ALongitude);
                UpdateDriverHistory(ADriverID);
                AddDriverToRefreshQueue(ADriverID);
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("Error occured while trying to update driver history. " + ex.Message);
            }
        }

        /// <summary>
        /// Prunes the driver's points by MaxHistoryTime, then swaps the old route, found by the
        /// driver ID as its name, for a fresh one. If HasRoute reports nothing left, the driver
        /// ends with no track drawn. The refresh loop calls this too, so tracks keep shrinking even
        /// when no new points arrive.
        /// </summary>
        public void UpdateDriverHistory(Int32 ADriverID)
        {
            try
            {
                FHistoryManager.RemoveOlderThanFor(MaxHistoryTime, ADriverID);

                GMapRoute _currRoute = FDriverHistory.Routes.Where(rt => rt.Name == ADriverID.ToString()).FirstOrDefault();
                if (_currRoute != null)
                {
                    FDriverHistory.Routes.Remove(_currRoute);
                }

                if (FHistoryManager.HasRoute(ADriverID))
                {
                    GMapRoute route = new GMapRoute(FHistoryManager.GetRouteFor(ADriverID), ADriverID.ToString());
                    // Round joins and caps give the track smooth corners and ends.
                    route.Stroke.LineJoin = LineJoin.Round;
                    route.Stroke.EndCap = LineCap.RoundAnchor;
                    route.Stroke.StartCap = LineCap.RoundAnchor;
                    FDriverHistory.Routes.Add(route);
                }
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("Error occured while trying to update driver history. " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the event object overlay from a table. Because the overlay is cleared first,
        /// the lookup below only finds a marker added earlier in this same call, which happens when
        /// two rows share an ObjectDbId; the later row then moves that marker. Rows without
        /// coordinates are skipped, and an empty table leaves the overlay empty.
        /// </summary>
        public void DrawObjectMarkers(DataTable AObjects)
        {
            try
            {
                FEventObjectMarkers.Markers.Clear();
                if (AObjects.Rows.Count == 0) { return; }

                DataColumn ObjectIDCol = AObjects.Columns["ObjectDbId"];
                DataColumn LatitudeCol = AObjects.Columns["Latitude"];
                DataColumn LongitudeCol = AObjects.Columns["Longitude"];
                DataColumn NameCol = AObjects.Columns["ObjectName"];
                DataColumn AddressCol = AObjects.Columns["ObjectAddress"];
                DataColumn ObjectNrCol = AObjects.Columns["ObjectID"];

                HashSet<Int32> _processedObjects = new HashSet<Int32>();
                foreach (DataRow row in AObjects.Rows)
                {
                    Int32? ObjectID = row.Field<Int32?>(ObjectIDCol);
                    Double? Latitude = row.Field<Double?>(LatitudeCol);
                    Double? Longitude = row.Field<Double?>(LongitudeCol);
                    String Name = row.Field<String>(NameCol);
                    String Address = row.Field<String>(AddressCol);
                    String ObjectNr = row.Field<String>(ObjectNrCol);

                    if (ObjectID != null)
                    {
                        GMapMarker _om = FEventObjectMarkers.Markers.Where(m => (m as GMapMarkerImage).ID == Convert.ToInt32(ObjectID)).FirstOrDefault();

                        if ((Latitude == null) || (Longitude == null))
                        {
                            if (_om != null)
                            {
                                FEventObjectMarkers.Markers.Remove(_om);
                            }
                        }
                        else
                        {
                            Int32 vObjectID = Convert.ToInt32(ObjectID);
                            Double vLatitude = ManagerClass.GetDouble(Latitude);
                            Double vLongitude = ManagerClass.GetDouble(Longitude);
                            _processedObjects.Add(vObjectID);

                            if (_om != null)
                            {
                                (_om as GMapMarkerImage).Position = new PointLatLng(vLatitude, vLongitude);
                                (_om as GMapMarkerImage).MarkerImage = DriverManager.Properties.Resources.target;
                            }
                            else
                            {
                                ObjectMarker om = new ObjectMarker(new PointLatLng(vLatitude, vLongitude), DriverManager.Properties.Resources.target, vObjectID, Name, ObjectNr, Address);
                                om.TooltipTextFormat = Translator.Translation.TranslateText("objectMarkerFormat");
                                om.TooltipCompactTextFormat = Translator.Translation.TranslateText("objectMarkerFormat_compact");
                                om.TooltipCompact = true;
                                FEventObjectMarkers.Markers.Add(om);
                            }
                        }
                    }
                }

                for (Int32 i = FEventObjectMarkers.Markers.Count - 1; i > -1; i--)
                {
                    if (!(_processedObjects.Contains((int)(FEventObjectMarkers.Markers[i] as GMapMarkerImage).ID)))
                    {
                        FEventObjectMarkers.Markers.RemoveAt(i);
                    }
                }
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("Error occured while trying to draw object markers. " + ex.Message);
            }
        }

        /// <summary>
        /// Removes both the drawn route and the stored points. If only the route were removed, the
        /// next UpdateDriverHistory for this driver would redraw the track from FHistoryManager.
        /// </summary>
        public void DeleteHistory(Int32 ADriverID)
        {
            try
            {
                GMapRoute _currRoute = FDriverHistory.Routes.Where(rt => rt.Name == ADriverID.ToString()).FirstOrDefault();
                if (_currRoute != null)
                {
                    FDriverHistory.Routes.Remove(_currRoute);
                }
                FHistoryManager.RemoveRoute(ADriverID);
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("Error occured while trying to delete driver history. " + ex.Message);
            }
        }

        /// <summary>
        /// Centres the map on an event object marker without changing the zoom; an unknown ID does
        /// nothing. Like UpdateDriverMarker, it acts directly rather than through
        /// ManagerClass.InvokeThis.
        /// </summary>
        public void PanToObject(Int32 AObjectID)
        {
            GMapMarker _om = FEventObjectMarkers.Markers.Where(m => (m as GMapMarkerImage).ID == AObjectID).FirstOrDefault();
            if (_om == null) { return; }
            FMap.Position = _om.Position;
        }

        /// <summary>
        /// Body of the refresher thread. Each pass runs through ManagerClass.InvokeThis and walks
        /// the driver queue from the oldest entry. It drops drivers idle longer than
        /// FMaxInactiveTime minutes and re-prunes the rest. It then checks object alarms and either
        /// re-sorts object markers after a filter change or applies state updates. The thread
        /// sleeps half a second and repeats while EnabledMapRefresh is true.
        /// </summary>
        private void RefreshWorker()
        {
            while (EnabledMapRefresh)
            {
                ManagerClass.InvokeThis(FParent, FParent, () =>
                {
                    List<DateTime> forRemoval = new List<DateTime>();
                    //Drivers
                    foreach (KeyValuePair<DateTime, List<Int32>> Pair in FQueue)
                    {
                        // Entries are in ascending time, so the first one newer than now minus
                        // FRefreshTime ends the walk. With the default 2 seconds, an entry stamped
                        // 1 second ago stops the loop, and it and every later entry wait for a
                        // later pass.
                        DateTime now = DateTime.Now;

                        if (Pair.Key > (now - FRefreshTime))
                        {
                            break;
                        }

                        // With FMaxInactiveTime 5, an entry stamped 6 minutes ago loses its
                        // drivers' tracks, markers and queue records. One stamped 3 minutes ago
                        // only has its tracks pruned again. Pruned entries stay queued, so their
                        // tracks keep shrinking on every pass until the drivers turn inactive or
                        // send new points.
                        Boolean IsInactive = FMaxInactiveTime != 0 && Pair.Key < now - TimeSpan.FromMinutes(FMaxInactiveTime);
                        if (IsInactive)
                        {
                            foreach (Int32 driver in Pair.Value)
                            {
                                DeleteHistory(driver);
                                RemoveDriverMarker(driver);
                                FQueueById.Remove(driver);
                            }
                            // Keys are collected here and removed after the walk, because a
                            // SortedDictionary cannot be changed while it is being enumerated.
                            forRemoval.Add(Pair.Key);
                        }
                        else
                        {
                            foreach (Int32 driver in Pair.Value)
                            {
                                UpdateDriverHistory(driver);
                            }
                        }
                    }
                    foreach (DateTime DateTimeEntry in forRemoval)
                    {
                        FQueue.Remove(DateTimeEntry);
                    }
                    
                    // Runs before the object branch, which is where FObjectMarkerQueue, filled by
                    // this check, is consumed.
                    CheckObjectAlarmStates();

                    //Objects
                    if (FBaseObjectMarkerVisibilityUpdate)
                    {
                        // The flag is cleared before the re-sort, and a pass that re-sorts skips
                        // HandleObjectMarkerUpdates, so state updates wait until the next pass
                        // half a second later.
                        FBaseObjectMarkerVisibilityUpdate = false;
                        HandleObjectMarkerVisibilityChange();
                    }
                    else
                    {
                        HandleObjectMarkerUpdates();
                    }
                });
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Moves a driver to the bucket for the current time and keeps FQueue and FQueueById in
        /// step. The old bucket loses the driver and is deleted once empty, and the ID map gets the
        /// new time. Drivers stamped with the same DateTime.Now value share one bucket. For
        /// example, if driver 5 is alone at T1 and is updated at T2, no T1 key remains and the T2
        /// bucket holds 5.
        /// </summary>
        private void AddDriverToRefreshQueue(Int32 ADriverID)
        {
            try
            {
                ManagerClass.InvokeThis(FParent, FParent, () =>
                {
                    DateTime now = DateTime.Now;

                    if (FQueueById.ContainsKey(ADriverID))
                    {
                        DateTime key = FQueueById[ADriverID];
                        if (FQueue.ContainsKey(key) && FQueue[key].Contains(ADriverID))
                        {
                            FQueue[key].Remove(ADriverID);
                            if (FQueue[key].Count == 0)
                            {
                                FQueue.Remove(key);
                            }
                        }
                        FQueueById[ADriverID] = now;
                    }
                    else
                    {
                        FQueueById.Add(ADriverID, now);
                    }
                    if (FQueue.ContainsKey(now))
                    {
                        FQueue[now].Add(ADriverID);
                    }
                    else
                    {
                        FQueue.Add(now, new List<Int32>() { ADriverID }); ;
                    }
                });
            }
            catch (Exception ex)
            {
                ManagerClass.DoLog("Error occured while trying to add to refresh queue. " + ex.Message);
            }
        }

        private void FMap_MouseWheel(Object sender, MouseEventArgs e)
        {
        }

        public void Zoom(Boolean AZoom)
        {
            if (AZoom) { FMap.Zoom += 1; }
            else { FMap.Zoom -= 1; }
        }
        /// <summary>
        /// Adds a possibly fractional amount to the zoom, such as 0.5 or -1.5; fractional scale
        /// mode lets the map keep levels between whole numbers.
        /// </summary>
        public void ZoomBy(Double AZoom)
        {
            FMap.Zoom += AZoom;
        }

        /// <summary>
        /// Stores the live position and zoom so that RestoreLocation can return to them later.
        /// </summary>
        public void SaveLocation()
        {
            FCurrentMapLocation = FMap.Position;
            FCurrentMapZoom = FMap.Zoom;
        }

        /// <summary>
        /// Returns to the saved view and clears the shared zoom and vertex overlay, which removes
        /// zoom highlights and polygon handles alike. Before the first save, the stored values are
        /// the field defaults.
        /// </summary>
        public void RestoreLocation()
        {
            ManagerClass.InvokeThis(FParent, FParent, () =>
            {
                FMap.SuspendLayout();
                try
                {
                    FMap.Position = FCurrentMapLocation;
                    FMap.Zoom = FCurrentMapZoom;
                    FCustomZoomMarkers.Markers.Clear();
                }
                finally
                {
                    FMap.ResumeLayout();
                }
            });
        }

        /// <summary>
        /// Moves the map and saves the result. The saved zoom is whatever FMap.Zoom reports after
        /// the assignment, since SaveLocation reads it back from the map.
        /// </summary>
        public void ApplyLocationAndSave(Double ALatitude, Double ALongitude, Double AZoomLevel)
        {
            FMap.Position = new PointLatLng(ALatitude, ALongitude);
            FMap.Zoom = AZoomLevel;
            SaveLocation();
        }

        /// <summary>
        /// Reports the saved view, not the live one; after panning without a save, the values still
        /// describe the last saved view.
        /// </summary>
        public void GetCurrentLocation(out Double ALatitude, out Double ALongitude, out Double AZoom)
        {
            ALatitude = FCurrentMapLocation.Lat;
            ALongitude = FCurrentMapLocation.Lng;
            AZoom = FCurrentMapZoom;
        }

        /// <summary>
        /// Shows a site together with up to ADriverCount drivers near it. The site's marker comes
        /// from the event object overlay, or is built from AObject if absent. Each driver's
        /// distance from it is measured with the Haversine formula in kilometres. The chosen
        /// markers go into the shared zoom overlay, which is then fitted on screen. This runs
        /// directly on the calling thread.
        /// </summary>
        public void ZoomToObjectAndClosestDrivers(MeldenixObject AObject, Int32 ADriverCount)
        {
            ManagerClass.DoLog(String.Format("[MAP][ZoomObjectAndDrivers] Zooming to object {0} and {1} closest drivers around it.", AObject.DbId, ADriverCount));
            FCustomZoomMarkers.Markers.Clear();

            ObjectMarker _objectMarker;
            GMapMarker _om = FEventObjectMarkers.Markers.Where(m => (m as GMapMarkerImage).ID == AObject.DbId).FirstOrDefault();
            if (_om == null)
            {
                _objectMarker = new ObjectMarker(new PointLatLng(AObject.Latitude, AObject.Longitude), DriverManager.Properties.Resources.target, AObject.DbId, AObject.Name, AObject.ObjectNr_Full, AObject.Address);
                _objectMarker.TooltipTextFormat = Translator.Translation.TranslateText("objectMarkerFormat");
                _objectMarker.TooltipCompactTextFormat = Translator.Translation.TranslateText("objectMarkerFormat_compact");
                _objectMarker.TooltipCompact = true;
                ManagerClass.DoLog(String.Format("[MAP][ZoomObjectAndDrivers] Object marker was not found in the object markers. Created new with Lat:{0}, Lon:{1}", AObject.Latitude, AObject.Longitude));
            }
            else
            {
                _objectMarker = (_om as ObjectMarker);
                ManagerClass.DoLog(String.Format("[MAP][ZoomObjectAndDrivers] Object marker found in the object markers. Lat:{0}, Lon:{1}", _objectMarker.Position.Lat, _objectMarker.Position.Lng));
            }

            // Pairs of distance in kilometres and marker; two drivers may share a distance. While
            // fewer than ADriverCount drivers are held, each one is added. After that, a driver
            // replaces the farthest held entry when that is farther than it. For example, with
            // ADriverCount 2 holding 6 km and 8 km, a driver at 5 km replaces the 8 km entry, not
            // the 6 km one.
            List<KeyValuePair<Double, GMapMarkerImage>> _dc = new List<KeyValuePair<Double, GMapMarkerImage>>();

            Position pos2 = new Position() { Latitude = _objectMarker.Position.Lat, Longitude = _objectMarker.Position.Lng };
            foreach (GMapMarker gm in FDriverMarkers.Markers)
            {
                Position pos1 = new Position() { Latitude = gm.Position.Lat, Longitude = gm.Position.Lng };
                Double distance = Haversine.Distance(pos2, pos1, DistanceType.Kilometers);

                if (_dc.Count < ADriverCount)
                {
                    _dc.Add(new KeyValuePair<Double, GMapMarkerImage>(distance, gm as GMapMarkerImage));
                }
                else
                {
                    KeyValuePair<Double, GMapMarkerImage> kvp = _dc.Where(m => m.Key > distance).OrderByDescending(m => m.Key).FirstOrDefault();
                    if (kvp.Value != null)
                    {
                        _dc.Remove(kvp);
                        _dc.Add(new KeyValuePair<Double, GMapMarkerImage>(distance, gm as GMapMarkerImage));
                    }
                }
            }

            FCustomZoomMarkers.Markers.Add(_objectMarker);
            foreach (KeyValuePair<Double, GMapMarkerImage> gmir in _dc)
            {
                FCustomZoomMarkers.Markers.Add(gmir.Value);
                ManagerClass.DoLog(String.Format("[MAP][ZoomObjectAndDrivers] Driver marker added. Lat:{0}, Lon:{1}", gmir.Value.Position.Lat, gmir.Value.Position.Lng));
            }

            // With ADriverCount 0, or no drivers at all, only the site marker is added, the count
            // stays 1 and the view is left unchanged. Otherwise the map fits all markers, and a
            // fit closer than 16, say 18 for nearby markers, is set back to 16.
            if (FCustomZoomMarkers.Markers.Count > 1)
            {
                FMap.ZoomAndCenterMarkers(FCustomZoomMarkers.Id);
                if (FMap.Zoom > 16) { FMap.Zoom = 16; }
            }
        }

        /// <summary>
        /// Makes the polygon named AName_APolygonID the one being edited, creating an empty one in
        /// the zones overlay if none exists, and lays out its vertex handles. With two or more
        /// points the map fits the handles; a new or single-point polygon leaves the view as it is.
        /// </summary>
        public void InitializePolygon(string AName, Int32 APolygonID)
        {
            // Names join AName and the ID with '_', so AName Yard with ID 4 looks up Yard_4; the
            // Tag of a new polygon keeps the numeric ID.
            var _currpolygon = FPolygons.Polygons.Where(p => p.Name.Equals(AName + '_' + APolygonID.ToString())).FirstOrDefault();
            Boolean AddToMap = false;

            if (_currpolygon != null)
            {
                FCurrentPolygon = _currpolygon;
            }
            else
            {
                FCurrentPolygon = new GMapPolygon(new List<PointLatLng>(), AName + '_' + APolygonID.ToString()) { Tag = APolygonID };
                AddToMap = true;
            }

            if (AddToMap) FPolygons.Polygons.Add(FCurrentPolygon);

            SetPolygonMarkers(FCurrentPolygon);

            if (FCustomZoomMarkers.Markers.Count > 1)
            {
                FMap.ZoomAndCenterMarkers(FCustomZoomMarkers.Id);
            }
        }

        /// <summary>
        /// Clears every point of FCurrentPolygon, the polygon picked by the latest
        /// InitializePolygon, and removes its handles, leaving an empty polygon in the overlay.
        /// Does nothing until a polygon has been initialised.
        /// </summary>
        public void ResetPolygon(string AName, Int32 APolygonID)
        {
            if (FCurrentPolygon == null) { return; }
            FCurrentPolygon.Points.Clear();
            FCustomZoomMarkers.Markers.Clear();
            FMap.UpdatePolygonLocalPosition(FCurrentPolygon);
        }


        /// <summary>
        /// Removes the named polygon; its vertex handles are cleared only when it is the polygon
        /// being edited. An unknown name does nothing.
        /// </summary>
        public void DeletePolygon(string AName, Int32 APolygonID)
        {
            var _currpolygon = FPolygons.Polygons.Where(p => p.Name.Equals(AName + '_' + APolygonID.ToString())).FirstOrDefault();

            if (_currpolygon == null)
            {
                return;
            }

            if (FCurrentPolygon != null && _currpolygon.Name.Equals(FCurrentPolygon.Name))
            {
                FCustomZoomMarkers.Markers.Clear();
            }

            FPolygons.Polygons.Remove(_currpolygon);
        }

        /// <summary>
        /// Adds a finished polygon without handles and without checking for an existing one of the
        /// same name; the name lookups in the other methods return the first match.
        /// </summary>
        public void AddPolygon(string AName, Int32 APolygonID, List<PointLatLng> APoints)
        {
            GMapPolygon Polygon = new GMapPolygon(APoints, AName + '_' + APolygonID.ToString()) { Tag = APolygonID };
            FPolygons.Polygons.Add(Polygon);
        }

        /// <summary>
        /// Keeps the ID suffix and replaces the name part, so renaming Yard to Gate for ID 4 turns
        /// Yard_4 into Gate_4. An unknown name does nothing.
        /// </summary>
        public void RenamePolygon(string ACurrent, string ANew, Int32 APolygonID)
        {
            var _currpolygon = FPolygons.Polygons.Where(p => p.Name.Equals(ACurrent + '_' + APolygonID.ToString())).FirstOrDefault();
            if (_currpolygon != null)
            {
                _currpolygon.Name = ANew + '_' + APolygonID.ToString();
            }
        }

        /// <summary>
        /// Removes every zone polygon; FCurrentPolygon and the vertex handles are left as they are.
        /// </summary>
        public void ClearPolygons()
        {
            FPolygons.Polygons.Clear();
        }

        /// <summary>
        /// Adds a clicked point to the polygon being edited. This needs a left click, drawing mode,
        /// an initialised polygon and a subscriber to OnAddPolygonPoint. That subscriber sees the
        /// point first and can refuse it by returning false.
        /// </summary>
        private void OnMouseClickMap(Object ASender, MouseEventArgs AE)
        {
            if (AE.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            if (!FPolygonDrawingMode)
            {
                return;
            }

            if (FCurrentPolygon == null)
            {
                return;
            }

            if (OnAddPolygonPoint == null)
            {
                return;
            }

            // if currently dragging a marker, ignore
            if (FMarkerDragging)
            {
                return;
            }

            // The click's screen coordinates are turned into latitude and longitude using the
            // map's current view.
            PointLatLng _clickedPoint = FMap.FromLocalToLatLng(AE.X, AE.Y);

            if (!OnAddPolygonPoint(_clickedPoint))
            {
                return;
            }

            FCurrentPolygon.Points.Add(_clickedPoint);
            FMap.UpdatePolygonLocalPosition(FCurrentPolygon);
            // Handles are rebuilt from scratch, so the new point gets the finish image and the
            // previous last point becomes a middle one.
            SetPolygonMarkers(FCurrentPolygon);
        }

        /// <summary>
        /// Reports a clicked zone by its full name, such as Yard_4, when a subscriber is attached.
        /// </summary>
        private void FMap_OnPolygonClick(GMapPolygon item, MouseEventArgs e)
        {
            if (OnPolygonSelect == null)
            {
                return;
            }
            OnPolygonSelect(item.Name);
        }

        /// <summary>
        /// Replaces the shared overlay with one handle per polygon point, numbered from 1 in point
        /// order. That number is both the marker ID and its Tag, which the drag handlers use as the
        /// 1-based index into Points. The first point gets the start image, the last the finish
        /// image and the rest the middle image. A single-point polygon gets the start image,
        /// because the first test wins.
        /// </summary>
        private void SetPolygonMarkers(GMapPolygon APolygon)
        {
            FCustomZoomMarkers.Markers.Clear();
            Int32 PointCounter = 1;
            foreach (PointLatLng _pointLL in APolygon.Points)
            {
                if (_pointLL == APolygon.Points.First())
                {
                    GMapMarkerImage m = new GMapMarkerImage(_pointLL, DriverManager.Properties.Resources.circle_blue_start, PointCounter);
                    m.Tag = PointCounter;
                    FCustomZoomMarkers.Markers.Add(m);
                }
                else if (_pointLL == APolygon.Points.Last())
                {
                    GMapMarkerImage m = new GMapMarkerImage(_pointLL, DriverManager.Properties.Resources.circle_blue_finish, PointCounter);
                    m.Tag = PointCounter;
                    FCustomZoomMarkers.Markers.Add(m);
                }
                else
                {
                    GMapMarkerImage m = new GMapMarkerImage(_pointLL, DriverManager.Properties.Resources.circle_blue__1_, PointCounter);
                    m.Tag = PointCounter;
                    FCustomZoomMarkers.Markers.Add(m);
                }
                PointCounter += 1;
            }
        }


        /// <summary>
        /// Puts one event object and one driver into the shared zoom overlay and fits both on
        /// screen with a margin. If either marker is missing, the overlay is cleared, the reason is
        /// logged and the view is left unchanged. A return inside try still runs finally, so
        /// ResumeLayout always follows SuspendLayout.
        /// </summary>
        public void CenterObjectAndDriver(Int32 AObjectId, Int32 ADriverId)
        {
            ManagerClass.InvokeThis(FParent, FParent, delegate ()
            {
                ManagerClass.DoLog(String.Format("Center object '{0}' and driver '{1}'.", AObjectId, ADriverId));

                FMap.SuspendLayout();
                try
                {
                    FCustomZoomMarkers.Markers.Clear();

                    GMapMarker _om = FEventObjectMarkers.Markers.Where(m => (m as GMapMarkerImage).ID == AObjectId).FirstOrDefault();

                    if (_om == null)
                    {
                        ManagerClass.DoLog("Cannot center. No object marker on the map.");
                        return;
                    }
                    FCustomZoomMarkers.Markers.Add(_om);

                    GMapMarker _dm = FDriverMarkers.Markers.Where(dm => (dm as GMapMarkerImage).ID == ADriverId).FirstOrDefault();

                    if (_dm == null)
                    {
                        FCustomZoomMarkers.Markers.Clear();
                        ManagerClass.DoLog("Cannot center. No driver marker on the map.");
                        return;
                    }
                    FCustomZoomMarkers.Markers.Add(_dm);
                }
                finally
                {
                    FMap.ResumeLayout();
                }

                // Both markers are present once execution gets here, so indexes 0 and 1 are valid.
                ManagerClass.DoLog(String.Format("Zooming to LAt:{0}, Lon:{1} and Lat:{2}, Lon:{3} markers on the map.", FCustomZoomMarkers.Markers[0].Position.Lat, FCustomZoomMarkers.Markers[0].Position.Lng, FCustomZoomMarkers.Markers[1].Position.Lat, FCustomZoomMarkers.Markers[1].Position.Lng));

                /// Ensure there's extra space around the pair of markers.
                RectLatLng? rectangleWithExtraSpareSpace = FMap.GetRectOfAllMarkers(FCustomZoomMarkers.Id);

                // A null result clears the overlay and leaves the view unchanged.
                if (rectangleWithExtraSpareSpace == null)
                {
                    ManagerClass.DoLog("Unable to get rectangle for zoom markers.");
                    FCustomZoomMarkers.Markers.Clear();
                    return;
                }

                RectLatLng rectangle = rectangleWithExtraSpareSpace.Value;

                // Grows the rectangle by a tenth of its height and width so that neither marker
                // sits on the screen edge; a box 0.05 degrees tall and 0.08 wide is inflated by
                // 0.005 and 0.008.
                SizeLatLng inflationSize = new SizeLatLng(rectangle.HeightLat / 10, rectangle.WidthLng / 10);
                rectangle.Inflate(inflationSize);

                FMap.SetZoomToFitRect(rectangle);
            });
        }

        /// <summary>
        /// Rebuilds the base object markers from a table. Both the overlay and FHiddenObjects are
        /// emptied, and the state images are regenerated. Each usable row becomes a marker that
        /// goes to the overlay or to FHiddenObjects according to FStatesToShow. A row at the same
        /// coordinates as the preceding kept marker is merged into it as sub-information instead.
        /// Errors are logged.
        /// </summary>
        public void DrawBaseObjectMarkers(DataTable AObjects)
        {
            ManagerClass.InvokeThis(FParent, FParent, () =>
            {
                try
                {
                    ManagerClass.DoLog("[OB_MARKERS] Clearing markers.");
                    FBaseObjectMarkers.Markers.Clear();
                    FHiddenObjects.Clear();
                    ManagerClass.DoLog("[OB_MARKERS] OK");
                    if (AObjects.Rows.Count == 0)
                    {
                        ManagerClass.DoLog("No objects to display. Exit function.");
                        return;
                    }

                    ManagerClass.DoLog(String.Format("[OB_MARKERS] {0} object(s) are going to be displayed on the map.", AObjects.Rows.Count));

                    // Regenerates the shared state images before any marker calls UpdateImage;
                    // this step needs an OnRequestObjectStateColors subscriber.
                    UpdateObjectStateImages();

                    DataColumn ObjectIDCol = AObjects.Columns["Id"];
                    DataColumn LatitudeCol = AObjects.Columns["Latitude"];
                    DataColumn LongitudeCol = AObjects.Columns["Longitude"];
                    DataColumn NameCol = AObjects.Columns["Name"];
                    DataColumn AddressCol = AObjects.Columns["Address"];
                    DataColumn LineNrCol = AObjects.Columns["receivernr"];
                    DataColumn ObjectNrCol = AObjects.Columns["linenr"];
                    DataColumn SubIDCol = AObjects.Columns["objectid2"];
                    DataColumn StateCol = AObjects.Columns["status"];
                    DataColumn Alarm = AObjects.Columns["alarms"];

                    ManagerClass.DoLog("[OB_MARKERS] Handle markers.");

                    String tooltipFormat = Translator.Translation.TranslateText("objectMarkerFormat");
                    String tooltipCompactFormat = Translator.Translation.TranslateText("objectMarkerFormat_compact");

                    ObjectMarker _currentOb = null;

                    // Counters used only for the summary log line: rows with ID 0, rows without
                    // coordinates, and rows merged into the preceding marker.
                    Int32 badId = 0;
                    Int32 badCo = 0;
                    Int32 sub = 0;
                    
                    foreach (DataRow row in AObjects.Rows)
                    {
                        Int32 ObjectID = row.Field<Int32>(ObjectIDCol);
                        if (ObjectID == 0)
                        {
                            badId++;
                            continue;
                        }

                        Double? Latitude = row.Field<Double?>(LatitudeCol);
                        Double? Longitude = row.Field<Double?>(LongitudeCol);
                        if ((Latitude == null) || (Longitude == null))
                        {
                            badCo++;
                            continue;
                        }

                        String Name = row.Field<String>(NameCol);
                        String Address = row.Field<String>(AddressCol);
                        Int32 SubID = row.Field<Int32>(SubIDCol);
                        String LineNr = row.Field<String>(LineNrCol);
                        String ObjectNr = row.Field<String>(ObjectNrCol);
                        Int16? State = row.Field<Int16?>(StateCol);
                        // A missing status becomes state 0, and a missing or zero alarm count
                        // means not alarmed; any count above 0 marks the object alarmed.
                        TObjectState ObjectState = (TObjectState)(State != null ? (Int16)State : 0);
                        Int32? Alarmed = row.Field<Int32?>(Alarm);
                        Int32 vAlarm = Alarmed != null ? (Int32)Alarmed : 0;

                        Int32 vObjectID = ObjectID;
                        Double vLatitude = Latitude.Value;
                        Double vLongitude = Longitude.Value;
                        // Builds the displayed number from the receivernr and linenr values and
                        // the sub ID in hexadecimal, with each '_' turned into '?'. For example,
                        // 12, A_7 and 26 give 12-A?7-1A.
                        String vObjectName = (LineNr.Replace('_', '?') + "-" + ObjectNr.Replace('_', '?') + "-" + SubID.ToString("X"));

                        // Only the immediately preceding marker is compared, and coordinates must
                        // match exactly, so co-located objects merge only when their rows are
                        // adjacent in the table.
                        if (_currentOb != null)
                        {
                            if ((_currentOb.Position.Lat == vLatitude) && (_currentOb.Position.Lng == vLongitude))
                            {
                                _currentOb.AddSubInfo(vObjectID, Name, vObjectName, Address, (vAlarm > 0), ObjectState);
                                sub++;
                                continue;
                            }
                        }

                        // A new location starts here, so the previous marker is asked to refresh
                        // its image now that all its sub-parts have been added.
                        if (_currentOb != null)
                        {
                            _currentOb.UpdateImage();
                        }

                        ObjectMarker om = new ObjectMarker(new PointLatLng(vLatitude, vLongitude), null, vObjectID, Name, vObjectName, Address);
                        om.TooltipTextFormat = tooltipFormat;
                        om.TooltipCompactTextFormat = tooltipCompactFormat;
                        om.TootipHidden = true;
                        om.TooltipCompact = true;

                        om.State = ObjectState;
                        om.Alarmed = vAlarm > 0;
                        om.UpdateImage();

                        // Alarmed objects are shown only when Alarmed is among the wanted states,
                        // whatever their own State; other objects are shown when their State is
                        // wanted. Both Handle methods below apply the same rule.
                        if (om.Alarmed && FStatesToShow.Contains(TObjectState.Alarmed))
                        {
                            FBaseObjectMarkers.Markers.Add(om);
                        }
                        else if (!om.Alarmed && FStatesToShow.Contains(om.State))
                        {
                            FBaseObjectMarkers.Markers.Add(om);
                        }
                        else
                        {
                            FHiddenObjects.Add(om);
                        }

                        // The new marker becomes the merge target for the following rows, whether
                        // it was shown or hidden.
                        _currentOb = om;
                    }
                    // The last marker gets its image from all its sub-parts too.
                    if (_currentOb != null)
                    {
                        _currentOb.UpdateImage();
                    }
                    ManagerClass.DoLog(String.Format("[OB_MARKERS] Bad ID: {0}; Bad coords: {1}; Total subs: {2}; Total main: {3}", badId, badCo, sub, FBaseObjectMarkers.Markers.Count));

                    ManagerClass.DoLog("[OB_MARKERS] Make visible.");
                    // Turns the overlay on and sets FShowBaseObjectMarkers, which the refresh loop
                    // checks to keep the overlay visible.
                    if (!FBaseObjectMarkers.IsVisibile)
                    {
                        FShowBaseObjectMarkers = true;
                        FBaseObjectMarkers.IsVisibile = true;
                    }

                    ManagerClass.DoLog("[OB_MARKERS] Done.");
                }
                catch (Exception ex)
                {
                    ManagerClass.DoLog("Error occured while trying to draw base object markers. " + ex.Message);
                }
            });
        }

        /// <summary>
        /// Raised for each clicked point while drawing; returning false drops the point. When
        /// several handlers are attached, only the last one's return value is used.
        /// </summary>
        public event Func<PointLatLng, Boolean> OnAddPolygonPoint;
        public event Action<string> OnPolygonSelect;
        /// <summary>
        /// Reports latitude, longitude and the 1-based point index after a handle is released.
        /// </summary>
        public event Action<Double, Double, Int32> OnPolygonPointChange;

        /// <summary>
        /// Queues an object ID so that its state is fetched through OnRequestObjectStates on a
        /// later refresh pass.
        /// </summary>
        public void AddObjectToBeUpdated(Int32 AID)
        {
            ManagerClass.InvokeThis(FParent, FParent, () =>
            {
                FObjectMarkerQueue.Add(AID);
            });
        }

        /// <summary>
        /// Stores the new wanted states and flags the change. The refresh loop applies it on its
        /// next pass through HandleObjectMarkerVisibilityChange, not immediately.
        /// </summary>
        public void SetObjectMarkerVisibility(List<TObjectState> AStates)
        {
            FStatesToShow = AStates;
            FBaseObjectMarkerVisibilityUpdate = true;
        }

        /// <summary>
        /// Rebuilds the four shared object images in ManagerClass from clones of the alarmed image,
        /// and the alarmed image is kept as it is. When OnRequestObjectStateColors returns exactly
        /// three values, the other three images are recoloured from them; otherwise those three are
        /// replaced with their own stock images.
        /// </summary>
        public void UpdateObjectStateImages()
        {
            ManagerClass.DoLog("[OB_MARKERS] Generating images.");

            ManagerClass.ObjectAlarmed = (Bitmap)DriverManager.Properties.Resources.object_alarmed.Clone();
            ManagerClass.ObjectUnknown = (Bitmap)DriverManager.Properties.Resources.object_alarmed.Clone();
            ManagerClass.ObjectOpen = (Bitmap)DriverManager.Properties.Resources.object_alarmed.Clone();
            ManagerClass.ObjectClosed = (Bitmap)DriverManager.Properties.Resources.object_alarmed.Clone();


            Color color1 = System.Drawing.Color.FromArgb(255, 255, 0, 0);
            Color color2 = System.Drawing.Color.FromArgb(255, 255, 130, 130);

            // Index 0 colours the open image, index 1 the closed image and index 2 the unknown
            // image.
            List<Int32> prc = OnRequestObjectStateColors();

            if (prc.Count != 3)
            {
                ManagerClass.ObjectUnknown = (Bitmap)DriverManager.Properties.Resources.object_unknown.Clone();
                ManagerClass.ObjectOpen = (Bitmap)DriverManager.Properties.Resources.object_open.Clone();
                ManagerClass.ObjectClosed = (Bitmap)DriverManager.Properties.Resources.object_closed.Clone();
                return;
            }

            // BitConverter.GetBytes uses the machine's byte order. On a little-endian machine byte
            // 0 is the lowest byte, so 0x00336699 gives red 0x99, green 0x66 and blue 0x33; the
            // highest byte is not used.
            byte[] ObjectOther = BitConverter.GetBytes(prc[2]);
            byte[] ObjectNo = BitConverter.GetBytes(prc[0]);
            byte[] ObjectYes = BitConverter.GetBytes(prc[1]);

            Color unknownColorA = System.Drawing.Color.FromArgb(255, ObjectOther[0], ObjectOther[1], ObjectOther[2]);
            // The B colour lies halfway from each A channel to 255, rounded down: a channel of 100
            // gives floor(77.5 + 100) = 177, and a channel of 0 gives 127.
            Color unknownColorB = System.Drawing.Color.FromArgb(255, (int)Math.Floor(((255 - ObjectOther[0]) / 2.0) + ObjectOther[0]), (int)Math.Floor(((255 - ObjectOther[1]) / 2.0) + ObjectOther[1]), (int)Math.Floor(((255 - ObjectOther[2]) / 2.0) + ObjectOther[2]));
            Color OpenColorA = System.Drawing.Color.FromArgb(255, ObjectNo[0], ObjectNo[1], ObjectNo[2]);
            Color OpenColorB = System.Drawing.Color.FromArgb(255, (int)Math.Floor(((255 - ObjectNo[0]) / 2.0) + ObjectNo[0]), (int)Math.Floor(((255 - ObjectNo[1]) / 2.0) + ObjectNo[1]), (int)Math.Floor(((255 - ObjectNo[2]) / 2.0) + ObjectNo[2]));
            Color ClosedColorA = System.Drawing.Color.FromArgb(255, ObjectYes[0], ObjectYes[1], ObjectYes[2]);
            Color ClosedColorB = System.Drawing.Color.FromArgb(255, (int)Math.Floor(((255 - ObjectYes[0]) / 2.0) + ObjectYes[0]), (int)Math.Floor(((255 - ObjectYes[1]) / 2.0) + ObjectYes[1]), (int)Math.Floor(((255 - ObjectYes[2]) / 2.0) + ObjectYes[2]));

            // Each image is passed to ManagerClass.ChangeColour twice, once with color1 and its A
            // replacement and once with color2 and its B replacement.
            ManagerClass.ChangeColour(ManagerClass.ObjectUnknown, color1, unknownColorA);
            ManagerClass.ChangeColour(ManagerClass.ObjectUnknown, color2, unknownColorB);
            ManagerClass.ChangeColour(ManagerClass.ObjectOpen, color1, OpenColorA);
            ManagerClass.ChangeColour(ManagerClass.ObjectOpen, color2, OpenColorB);
            ManagerClass.ChangeColour(ManagerClass.ObjectClosed, color1, ClosedColorA);
            ManagerClass.ChangeColour(ManagerClass.ObjectClosed, color2, ClosedColorB);

            ManagerClass.DoLog("[OB_MARKERS] OK");
        }

        /// <summary>
        /// Re-sorts base object markers after the wanted states change. Visible markers that no
        /// longer pass the filter move to FHiddenObjects, and hidden ones that now pass move to the
        /// overlay, each as a Copy rather than the same instance. Both scans run backwards so
        /// RemoveAt leaves unvisited indexes valid. Moves are applied only after both scans, so a
        /// marker just hidden is not checked again in the hidden scan.
        /// </summary>
        private void HandleObjectMarkerVisibilityChange()
        {
            ManagerClass.InvokeThis(FParent, FParent, () =>
            {
                if (FBaseObjectMarkers.Markers.Count == 0 && FHiddenObjects.Count == 0)
                {
                    return;
                }

                ManagerClass.DoLog("Handling base object marker visibility change.");
                ManagerClass.DoLog(String.Format("Currently there are {0}/{1} object markers.", FBaseObjectMarkers.Markers.Count, FHiddenObjects.Count));

                List<ObjectMarker> propagate_hide = new List<ObjectMarker>();
                List<ObjectMarker> propagate_show = new List<ObjectMarker>();

                //check visible markers first
                for (int i = FBaseObjectMarkers.Markers.Count - 1; i > -1; i--)
                {
                    ObjectMarker om = (FBaseObjectMarkers.Markers[i] as ObjectMarker);

                    if (om.Alarmed && FStatesToShow.Contains(TObjectState.Alarmed))
                    {
                        continue;
                    }
                    else if (!om.Alarmed && FStatesToShow.Contains(om.State))
                    {
                        continue;
                    }

                    //MUST HIDE
                    ObjectMarker nom = om.Copy();
                    propagate_hide.Add(nom);
                    FBaseObjectMarkers.Markers.RemoveAt(i);
                }
                ManagerClass.DoLog(String.Format("{0} object markers left.", FBaseObjectMarkers.Markers.Count));

                //check hidden markers now
                for (int i = FHiddenObjects.Count - 1; i > -1; i--)
                {
                    ObjectMarker om = FHiddenObjects[i];

                    if (om.Alarmed && FStatesToShow.Contains(TObjectState.Alarmed))
                    {
                        //MUST SHOW
                        ObjectMarker nom = om.Copy();
                        propagate_show.Add(nom);
                        FHiddenObjects.RemoveAt(i);
                    }
                    else if (!om.Alarmed && FStatesToShow.Contains(om.State))
                    {
                        //MUST SHOW
                        ObjectMarker nom = om.Copy();
                        propagate_show.Add(nom);
                        FHiddenObjects.RemoveAt(i);
                    }
                }
                ManagerClass.DoLog(String.Format("{0} hidden object markers left.", FHiddenObjects.Count));

                //Add all to be hidden
                foreach (var nom in propagate_hide)
                {
                    FHiddenObjects.Add(nom);
                }
                ManagerClass.DoLog(String.Format("Additional {0} object(s) hidden.", propagate_hide.Count));
                propagate_hide.Clear();

                //Add all to be shown
                foreach (var nom in propagate_show)
                {
                    FBaseObjectMarkers.Markers.Add(nom);
                }
                ManagerClass.DoLog(String.Format("Additional {0} object(s) shown.", propagate_show.Count));
                propagate_show.Clear();
            });
        }

        /// <summary>
        /// Applies fetched object states to base object markers. A full state list is fetched at
        /// most every 5 seconds, and queued IDs are fetched whenever the queue is not empty;
        /// neither fetch happens without markers. Markers whose state, own alarm flag or sub-part
        /// alarms changed get a new image. The filter then keeps, re-adds, shows or hides each
        /// marker, with all moves applied after both scans.
        /// </summary>
        private void HandleObjectMarkerUpdates()
        {
            ManagerClass.InvokeThis(FParent, FParent, () =>
           {
               Dictionary<Int32, Tuple<TObjectState, Boolean>> states = null;
               Boolean wasUpdated = false;

               List<ObjectMarker> propagate_show = new List<ObjectMarker>();
               List<ObjectMarker> propagate_hide = new List<ObjectMarker>();
               List<ObjectMarker> propagate_readd = new List<ObjectMarker>();

               if (OnRequestSimplifiedObjectStates != null)
               {
                   if (FBaseObjectMarkers.Markers.Count > 0 || FHiddenObjects.Count > 0)
                   {
                       if ((DateTime.Now - FLastForcedObjectMarkerStateRefresh).TotalSeconds >= 5)
                       {
                           ManagerClass.DoLog(String.Format("Refreshing all object states. Current state: {0} - visible, {1} - hidden.", FBaseObjectMarkers.Markers.Count, FHiddenObjects.Count));
                           FLastForcedObjectMarkerStateRefresh = DateTime.Now;
                           states = OnRequestSimplifiedObjectStates();
                           ManagerClass.DoLog(String.Format("Loaded {0} objects, which had coordinates, for state updates.", states.Count));
                           wasUpdated = true;
                       }
                   }
               }

               if (OnRequestObjectStates != null)
               {
                   if (FBaseObjectMarkers.Markers.Count > 0 || FHiddenObjects.Count > 0)
                   {
                       if (FObjectMarkerQueue.Count > 0)
                       {
                           ManagerClass.DoLog(String.Format("Handling object marker updates. Current state: {0} - visible, {1} - hidden.", FBaseObjectMarkers.Markers.Count, FHiddenObjects.Count));
                           // Joined to a full list fetched in this pass rather than replacing it.
                           Dictionary<Int32, Tuple<TObjectState, Boolean>> queued = OnRequestObjectStates(FObjectMarkerQueue);
                           if (states == null) states = queued; else foreach (var q in queued) states[q.Key] = q.Value;
                           ManagerClass.DoLog(String.Format("Got {0} state updates from db.", queued.Count));
                           // The queue is cleared only after its IDs have been passed to
                           // OnRequestObjectStates.
                           FObjectMarkerQueue.Clear();
                           wasUpdated = true;
                       }
                   }
               }

               if (wasUpdated)
               {
                   if (states == null) { return; }
                   //check visible markers first
                   for (int i = FBaseObjectMarkers.Markers.Count - 1; i > -1; i--)
                   {
                       // Works on a copy. An unchanged marker that still passes the filter is
                       // skipped at the end, so the original stays in place. A changed one is
                       // removed, and its updated copy is re-added at the end of the overlay.
                       ObjectMarker om = (FBaseObjectMarkers.Markers[i] as ObjectMarker).Copy();
                       Boolean wasRowUpdated = false;

                       if (states.ContainsKey(om.ID))
                       {
                           // A change is a new State, or an own alarm flag (AlarmedSelf) that
                           // differs from the fetched one; both fetched values are then written to
                           // the copy.
                           wasRowUpdated = (om.State != states[om.ID].Item1) || (om.AlarmedSelf != states[om.ID].Item2);

                           om.State = states[om.ID].Item1;
                           om.Alarmed = states[om.ID].Item2;
                       }
                       else if (!om.IsMultiPart)
                       {
                           //nothing to update
                           continue;
                       }

                       // Multi-part markers are checked even without an entry of their own,
                       // because any sub ID may be in the fetched states; UpdateSubInfo returning
                       // true counts as a change.
                       if (om.IsMultiPart)
                       {
                           List<Int32> subIds = om.GetSubIds();
                           foreach (Int32 id in subIds)
                           {
                               if (states.ContainsKey(id))
                               {
                                   if (om.UpdateSubInfo(id, states[id].Item2))
                                   {
                                       wasRowUpdated = true;
                                   }
                               }
                           }
                       }

                       if (wasRowUpdated)
                       {
                           om.UpdateImage();
                       }

                       if (om.Alarmed && FStatesToShow.Contains(TObjectState.Alarmed))
                       {
                           if (wasRowUpdated)
                           {//update
                               propagate_readd.Add(om);
                           }
                       }
                       else if (!om.Alarmed && FStatesToShow.Contains(om.State))
                       {
                           if (wasRowUpdated)
                           {//update
                               propagate_readd.Add(om);
                           }
                       }
                       else
                       {
                           //MUST HIDE
                           propagate_hide.Add(om);
                           // A marker that fails the filter moves to FHiddenObjects whether or not
                           // it changed, so the flag is forced true to remove it from the overlay.
                           wasRowUpdated = true;
                       }

                       if (wasRowUpdated)
                       {
                           FBaseObjectMarkers.Markers.RemoveAt(i);
                       }
                   }
                   ManagerClass.DoLog(String.Format("{0} object markers left after first operation.", FBaseObjectMarkers.Markers.Count));

                   //Now hidden ones
                   for (int i = FHiddenObjects.Count - 1; i > -1; i--)
                   {
                       // Hidden markers are edited in place, since they are not on the map; only
                       // those that now pass the filter are copied into the overlay.
                       ObjectMarker om = FHiddenObjects[i];
                       Boolean wasRowUpdated = false;

                       if (states.ContainsKey(om.ID))
                       {
                           wasRowUpdated = (om.State != states[om.ID].Item1) || (om.AlarmedSelf != states[om.ID].Item2);
                           om.State = states[om.ID].Item1;
                           om.Alarmed = states[om.ID].Item2;
                       }
                       else if (!om.IsMultiPart)
                       {
                           //nothing to update
                           continue;
                       }

                       if (om.IsMultiPart)
                       {
                           List<Int32> subIds = om.GetSubIds();
                           foreach (Int32 id in subIds)
                           {
                               if (states.ContainsKey(id))
                               {
                                   if (om.UpdateSubInfo(id, states[id].Item2))
                                   {
                                       wasRowUpdated = true;
                                   }
                               }
                           }
                       }

                       if (wasRowUpdated)
                       {
                           om.UpdateImage();
                       }

                       if (om.Alarmed && FStatesToShow.Contains(TObjectState.Alarmed))
                       {
                           //MUST SHOW
                           ObjectMarker nom = om.Copy();
                           propagate_show.Add(nom);
                           FHiddenObjects.RemoveAt(i);
                       }
                       else if (!om.Alarmed && FStatesToShow.Contains(om.State))
                       {
                           //MUST SHOW
                           ObjectMarker nom = om.Copy();
                           propagate_show.Add(nom);
                           FHiddenObjects.RemoveAt(i);
                       }
                   }
                   ManagerClass.DoLog(String.Format("{0} hidden markers left after second operation.", FHiddenObjects.Count));

                   // Re-added and newly shown markers join the end of the overlay, and hidden ones
                   // join the end of FHiddenObjects.
                   foreach (ObjectMarker nom in propagate_readd)
                   {
                       FBaseObjectMarkers.Markers.Add(nom);
                   }
                   ManagerClass.DoLog(String.Format("Readded {0} marker(s).", propagate_readd.Count));
                   propagate_readd.Clear();

                   foreach (ObjectMarker nom in propagate_show)
                   {
                       FBaseObjectMarkers.Markers.Add(nom);
                   }
                   ManagerClass.DoLog(String.Format("Shown {0} marker(s).", propagate_show.Count));
                   propagate_show.Clear();

                   foreach (ObjectMarker nom in propagate_hide)
                   {
                       FHiddenObjects.Add(nom);
                   }
                   ManagerClass.DoLog(String.Format("Hid {0} marker(s).", propagate_hide.Count));
                   propagate_hide.Clear();
               }

               // The FShowBaseObjectMarkers flag set by ShowBaseObjectMarkers or
               // DrawBaseObjectMarkers takes effect here, on the next refresh pass.
               if (FShowBaseObjectMarkers && !FBaseObjectMarkers.IsVisibile)
               {
                   ManagerClass.DoLog("Object marker overlay was not visible - showing.");
                   FBaseObjectMarkers.IsVisibile = true;
               }
           });
        }

        /// <summary>
        /// Turns the base object overlay off at once, or asks for it to be on. AShow false hides it
        /// and clears the flag. When the overlay is already visible, the new states are handed to
        /// SetObjectMarkerVisibility for the next pass. Otherwise, given a non-empty state list and
        /// loaded markers, it only sets FShowBaseObjectMarkers, and HandleObjectMarkerUpdates then
        /// shows the overlay.
        /// </summary>
        public void ShowBaseObjectMarkers(Boolean AShow, List<TObjectState> AStatesToShow)
        {
            ManagerClass.InvokeThis(FParent, FParent, () =>
            {
                if (!AShow)
                {
                    ManagerClass.DoLog("Hiding object markers.");
                    FBaseObjectMarkers.IsVisibile = false;
                    FShowBaseObjectMarkers = false;
                    return;
                }

                FStatesToShow = AStatesToShow;
                if (AShow && FBaseObjectMarkers.IsVisibile)
                {
                    ManagerClass.DoLog("Object markers are already visible. Assigning new visible states.");
                    SetObjectMarkerVisibility(AStatesToShow);
                    return;
                }

                if (AStatesToShow == null || AStatesToShow.Count == 0)
                {
                    if (FBaseObjectMarkers.IsVisibile)
                    {
                        ManagerClass.DoLog("Object markers were visible, but new state list is empty. Hiding all.");
                        FBaseObjectMarkers.IsVisibile = false;
                        FShowBaseObjectMarkers = false;
                    }
                    return;
                }
                if (FBaseObjectMarkers.Markers.Count == 0 && FHiddenObjects.Count == 0)
                {
                    ManagerClass.DoLog("No object markers to show.");
                    return;
                }

                ManagerClass.DoLog("Preparing to show object markers.");                

                FShowBaseObjectMarkers = true;
            });
        }

        /// <summary>
        /// Receives the queued IDs and returns, per ID, a state and an alarm flag; IDs missing from
        /// the result leave their markers unchanged.
        /// </summary>
        public event Func<List<Int32>, Dictionary<Int32, Tuple<TObjectState, Boolean>>> OnRequestObjectStates;
        /// <summary>
        /// Same result shape as OnRequestObjectStates but for all objects, called at most every 5
        /// seconds.
        /// </summary>
        public event Func<Dictionary<Int32, Tuple<TObjectState, Boolean>>> OnRequestSimplifiedObjectStates;
        /// <summary>
        /// Returns a list of IDs that _AddObjectMarkerToQueue compares with each marker's alarm
        /// flags.
        /// </summary>
        public event Func<List<Int32>> OnRequestObjectAlarms;
        /// <summary>
        /// Expected to return three packed colour values for the open, closed and unknown images;
        /// any other count falls back to the stock images.
        /// </summary>
        public event Func<List<Int32>> OnRequestObjectStateColors;

        /// <summary>
        /// Runs only while a subscriber to OnRequestObjectAlarms is attached, the base object
        /// overlay is visible, and markers exist, shown or hidden. It fetches the list once and
        /// checks every marker in both collections against it.
        /// </summary>
        private void CheckObjectAlarmStates()
        {
            ManagerClass.InvokeThis(FParent, FParent, () =>
            {
                if (OnRequestObjectAlarms != null)
                {
                    if (FBaseObjectMarkers.Markers.Count > 0 || FHiddenObjects.Count > 0)
                    {
                        if (FBaseObjectMarkers.IsVisibile)
                        {
                            List<Int32> alarmedObjects = OnRequestObjectAlarms();
                            foreach (ObjectMarker om in FBaseObjectMarkers.Markers)
                            {
                                _AddObjectMarkerToQueue(om, alarmedObjects);
                            }
                            foreach (ObjectMarker om in FHiddenObjects)
                            {
                                _AddObjectMarkerToQueue(om, alarmedObjects);
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Queues IDs whose alarm flag disagrees with AAlarmedList. A single-part marker with ID 7
        /// is queued when it is Alarmed but absent from the list, or not Alarmed but present; when
        /// flag and list agree, nothing is queued. For a multi-part marker, IDs from
        /// GetSubIds(true) absent from the list and IDs from GetSubIds(false) present in it are
        /// queued.
        /// </summary>
        private void _AddObjectMarkerToQueue(ObjectMarker AMarker, List<Int32> AAlarmedList)
        {
            Boolean NeedsRefresh = false;

            if (AMarker.IsMultiPart)
            {//For all subs
                List<Int32> subIds = AMarker.GetSubIds(true);
                foreach (Int32 id in subIds)
                {
                    if (!AAlarmedList.Contains(id))
                    {
                        FObjectMarkerQueue.Add(id);
                        NeedsRefresh = true;
                    }
                }

                if (AMarker.AlarmedSelf && !AAlarmedList.Contains(AMarker.ID))
                {
                    NeedsRefresh = true;
                }
            }
            else if (AMarker.Alarmed && !AAlarmedList.Contains(AMarker.ID))
            {
                FObjectMarkerQueue.Add(AMarker.ID);
            }

            if (AMarker.IsMultiPart)
            {//For all non-subs
                List<Int32> subIds = AMarker.GetSubIds(false);
                foreach (Int32 id in subIds)
                {
                    if (AAlarmedList.Contains(id))
                    {
                        FObjectMarkerQueue.Add(id);
                        NeedsRefresh = true;
                    }
                }
                if (!AMarker.AlarmedSelf && AAlarmedList.Contains(AMarker.ID))
                {
                    NeedsRefresh = true;
                }
            }
            else if (!AMarker.Alarmed && AAlarmedList.Contains(AMarker.ID))
            {
                FObjectMarkerQueue.Add(AMarker.ID);
            }

            // A multi-part marker's own ID is queued once here if any sub ID was queued or its
            // AlarmedSelf disagrees with the list. Since this check runs on every pass, IDs keep
            // being queued until fetched states make the marker agree with the list.
            if (AMarker.IsMultiPart)
            {//MultiPart must always be updated to be shown correctly
                if (NeedsRefresh)
                {
                    FObjectMarkerQueue.Add(AMarker.ID);
                }
            }
        }

        /// <summary>
        /// Assigns the map provider and starts the refresher thread. Call it only once, since
        /// Thread.Start throws ThreadStateException for a thread that was already started.
        /// </summary>
        public void Start()
        {
            ManagerClass.DoLog("Starting map refresher.");
            SetProvider();
            FRefresher.Start();
        }

        /// <summary>
        /// Picks the provider by its index in GMapProviders.List from the stored settings; an index
        /// outside the list throws ArgumentOutOfRangeException. It can be called again to switch
        /// providers.
        /// </summary>
        public void SetProvider()
        {
            FMap.MapProvider = GMapProviders.List[ManagerClass.Settings.Settings.MapProviderIndex];
        }

        /// <summary>
        /// Ends the refresher and disposes the designer container; the map and buttons are
        /// disposed with the child controls by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            EnabledMapRefresh = false;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup that creates the component container and sets font-based auto
        /// scaling.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
