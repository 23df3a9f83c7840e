using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GMap.NET.WindowsForms;
using GMap.NET;
using ClientMap.Properties;
using ClientMap;
using Translator;
using System.Globalization;
using Components;

namespace ClientMap
{
    /// <summary>
    /// class for handling objects and displaying them on the map
    /// </summary>
    public static class ObjectHandler
    {
        /// <summary>
        /// Our own Action
        /// </summary>
        /// <param name="APosition">The position</param>
        /// <param name="AReSetMapPosition">if map should be repositioned</param>
        public static event Action<PointLatLng, Boolean> SetCoordinateView;

        /// <summary>
        /// check box list containing the objects
        /// </summary>
        public static CheckedListBox ObjectList = null;
        /// <summary>
        /// GMapOverlay for current position markers
        /// </summary>
        public static GMapOverlay MarkerOverlay = null;
        /// <summary>
        /// GMapOverlay for track markers
        /// </summary>
        public static GMapOverlay TrackOverlay = null;
        /// <summary>
        /// map control requested to handle map related processes
        /// </summary>
        public static GMapControl FMapControl = null;

        /// <summary>
        /// list containing all objects
        /// </summary>
        private static List<MeldenixObject> FObjects;
        /// <summary>
        /// last selected object
        /// </summary>
        private static int FCurrentlySelectedObject = -1;
        /// <summary>
        /// marker indicating if current or track position was selected
        /// </summary>
        private static MeldenixObjectMarker FSelected = null;
        /// <summary>
        /// mouse down indicator for current position check box
        /// </summary>
        private static Boolean FMouseDownAtObjectCheckBox = false;

        /// <summary>
        /// indicates if static or dynamic coordinates are selected
        /// </summary>
        private enum SelectionTarget
        {
            None = 0,
            StaticCoordinate = 1,
            DynamiCoordinate = 2
        }

        /// <summary>
        /// selection target (primary goal)
        /// </summary>
        private static SelectionTarget FSelectionTarget = SelectionTarget.None;

        /// <summary>
        /// general map drag state
        /// </summary>
        private static bool FMapDrag = false;

        /// <summary>
        /// user selection status
        /// </summary>
        private static bool FUserSelection = false;

        /// <summary>
        /// constructor
        /// </summary>
        static ObjectHandler()
        {
            // create object list
            FObjects = new List<MeldenixObject>();
        }

        /// <summary>
        /// map control getter and setter
        /// </summary>
        public static GMapControl MapControl
        {
            // Returns the control last assigned through the setter, or null if none was set yet.
            get        // getter: returns the map control
            {
                return FMapControl;
            }
            set        // setter: sets the map control
            {
                // The drag handler is attached on every assignment, so setting the same control
                // twice makes it fire twice per drag.
                FMapControl = value;
                MapControl.OnMapDrag += new MapDrag(MapControl_OnMapDrag);
            }
        }

        /// <summary>
        /// map drag callback
        /// </summary>
        static void MapControl_OnMapDrag()
        {
            // While this flag is set, HandleObjectSelection ignores list selections; only the
            // MapDrag setter clears it again.
            FMapDrag = true;
            // A drag also marks the selection as not user-made, so the next track update may
            // reselect the live marker by itself.
            FUserSelection = false;
        }

        /// <summary>
        /// Any value assigned here clears the drag flag; assigning true does not set it.
        /// </summary>
        public static bool MapDrag
        {
            set
            {
                FMapDrag = false;
            }
        }

        public static bool UserSelection
        {
            set
            {
                // While true, ParseObjectTracks stops moving the selection to the live marker on
                // its own.
                FUserSelection = value;
            }
        }

        /// <summary>
        /// parses raw object data
        /// </summary>
        /// <param name="AData">raw data string</param>
        public static void ParseObjects(string AData)
        {
            // first clear all objects
            ClearObjects();
            // ClearObjects has already run, so an empty report leaves the list, the markers and
            // the routes all empty.
            LogHandler.Log("Handling object list.");
            // check if object report is empty
            if(String.IsNullOrWhiteSpace(AData))
            {
                return;
            }
            // index counter
            int ci = 0;
            // split string into individual objects
            String[] lObjects = AData.Split('|');
            // flag for checking if there is a latest selected object
            MeldenixObject lSelectedObject = null;
            // go through list of objects
            foreach(string lEntry in lObjects)
            {
                // split into parts
                String[] lParts = lEntry.Split(';');
                // Split always returns at least one element, so every entry, even an empty one,
                // becomes an object.
                if(lParts.Length >= 1)
                {
                    // create a new object
                    MeldenixObject o = new MeldenixObject(ci++);
                    // apply the data
                    o.Apply(lParts);
                    // add object to object list
                    FObjects.Add(o);
                    // When several objects are SELECTED or ALARM, the last one in the report wins
                    // the selection.
                    if((o.Status == (int)MeldenixObject.ObjectStatus.SELECTED)
                        ||  (o.Status == (int)MeldenixObject.ObjectStatus.ALARM))
                    {
                        lSelectedObject = o;
                    }
                }
            }
            // Every object is added checked, matching the markers placed on the map in the next
            // step.
            AddObjectsToList(FObjects);
            AddObjectsToMap(FObjects);
            if(lSelectedObject != null)
            {
                // no mouse click event
                FMouseDownAtObjectCheckBox = false;
                // The checkbox flag was cleared just above, so this selection takes the text click
                // path, not the check toggle path.
                SelectObject(lSelectedObject);
            }
        }

        /// <summary>
        /// AKeepState true means the check box of the item is not changed; the track update uses it
        /// to move the highlight without toggling visibility.
        /// </summary>
        public static void HandleObjectSelection(Boolean AKeepState = false)
        {
            // no selection at map drag
            if(FMapDrag)
            {
                return;
            }
            // check if none is selected
            if(ObjectList.SelectedIndex == -1)
            {
                return;
            }
            // get the selected object
            MeldenixObject lObject = ObjectList.SelectedItem as MeldenixObject;
            if(lObject == null)
            {
                return;
            }
            // get current and track marker
            MeldenixObjectMarker lCurrentMarker = MarkerOverlay.Markers.FirstOrDefault<GMapMarker>(dm => (dm as GMapMarkerImage).ID == lObject.ID) as MeldenixObjectMarker;
            MeldenixObjectMarker lTrackMarker = TrackOverlay.Markers.FirstOrDefault<GMapMarker>(dm => (dm as MeldenixObjectMarker).ID == lObject.ID) as MeldenixObjectMarker;
            // True when the list index differs from the last handled one, that is, the user moved
            // to another row.
            Boolean lIsSelectedFromList = false;
            // check if checkbox has been selected and
            // add or remove the new marker
            if(FMouseDownAtObjectCheckBox && !AKeepState)
            {
                // check if the same object is selected again
                lIsSelectedFromList = (ObjectList.SelectedIndex != FCurrentlySelectedObject);
                // get the check state
                bool lIsChecked = ObjectList.GetItemChecked(ObjectList.SelectedIndex);
                // check if the selected item was changed
                if(lIsSelectedFromList)
                {
                    // set new check state
                    ObjectList.SetItemChecked(ObjectList.SelectedIndex, !lIsChecked);
                }
                else
                {
                    // invert check state
                    lIsChecked = !lIsChecked;
                }
                // check if a new overlay needs to be added or removed
                if(!lIsChecked
                    &&  lCurrentMarker == null
                    &&  lTrackMarker == null)
                {
                    // The check state read before the click is inverted here, so false now means
                    // the box is becoming checked.
                    AddObjectsToMap(new List<MeldenixObject>() {lObject});
                }
                else if(lIsChecked
                    &&  ((lCurrentMarker != null)
                    ||  (lTrackMarker != null)))
                {
                    // Unchecking hides the route but keeps it in the overlay, so checking again
                    // can rebuild the track marker from it.
                    RemoveObjectsFromMap(new List<long>() {lObject.ID});
                }
                // Restoring the old index fires the selection event again;
                // FCurrentlySelectedObject is unchanged, so the reentrant call sees the same row.
                if(lIsSelectedFromList)
                {
                    // reset select index (triggers yet again this method)
                    ObjectList.SelectedIndex = FCurrentlySelectedObject;
                }
                return;
            }

            // check if the item was checked/unchecked
            // by mouse click at the item text
            // check if the same object is selected again
            lIsSelectedFromList = (ObjectList.SelectedIndex != FCurrentlySelectedObject);
            // get the check state
            bool lIsCheck = ObjectList.GetItemChecked(ObjectList.SelectedIndex);
            // check if the same item was selected again
            // by keys or by mouse
            if(!lIsSelectedFromList)
            {
                // Clicking the text of the row that is already selected toggles its visibility,
                // just as the check box does.
                if(!AKeepState)
                {
                    // set new check state
                    ObjectList.SetItemChecked(ObjectList.SelectedIndex, !lIsCheck);
                }
            }
            // check if there is no item selected
            else if((FCurrentlySelectedObject == -1)
                &&  (!AKeepState))
            {
                // set check state to true
                ObjectList.SetItemChecked(ObjectList.SelectedIndex, true);
            }
            // check if object is going to be hidden
            FCurrentlySelectedObject = ObjectList.SelectedIndex;

            // check which part of the tooltip needs to be displayed
            if(FSelectionTarget == SelectionTarget.None)
            {
                // check if there is something in the track overlay
                if(lTrackMarker != null)
                {
                    // A live track, when present, is the first target for a fresh selection.
                    FSelected = lTrackMarker;
                    FSelectionTarget = SelectionTarget.DynamiCoordinate;
                }
                // use the static object
                else
                {
                    // Without a live track the static marker is used; it may also be null when the
                    // object is hidden.
                    FSelected = lCurrentMarker;
                    FSelectionTarget = SelectionTarget.StaticCoordinate;
                }
            }
            // check if static coordinate are highlighted (again)
            else if((FSelectionTarget == SelectionTarget.StaticCoordinate)
                &&  (lTrackMarker == null))
            {
                FSelected = lCurrentMarker;
            }
            // (re-) highlight static coordinate
            else if(FSelectionTarget == SelectionTarget.StaticCoordinate)
            {
                // Selecting the same row again while static is shown switches to the live marker,
                // so repeated clicks alternate between the two.
                FSelected = lTrackMarker;
                FSelectionTarget = SelectionTarget.DynamiCoordinate;
            }
            // check if live coordinates are not available
            else if((FSelectionTarget ==  SelectionTarget.DynamiCoordinate)
                &&  (!lObject.Dynamic))
            {
                // A non-dynamic object has no live position, so the highlight falls back to
                // static.
                FSelected = lCurrentMarker;
                FSelectionTarget = SelectionTarget.StaticCoordinate;
            }
            // (re-) highlight live coordinate
            else if(lTrackMarker != null)       // dynamiCoordinates are highlighted
            {
                FSelected = lTrackMarker;
            }
            // highlight static coordinates by default
            else
            {
                FSelected = lCurrentMarker;
                FSelectionTarget = SelectionTarget.StaticCoordinate;
            }
            // final check if static coordinates are highlighted
            // but the static marker is hidden any due to whatever...
            if(FSelectionTarget == SelectionTarget.None)
            {
                if(lTrackMarker == null)
                {
                    FSelected = lCurrentMarker;
                    FSelectionTarget = SelectionTarget.StaticCoordinate;
                }
            }
            // same for live
            else if(lTrackMarker == null)
            {
                // get current selection target
                if(FSelectionTarget == SelectionTarget.StaticCoordinate)
                {
                    FSelected = lCurrentMarker;
                }
                else
                {
                    FSelected = lTrackMarker;
                }
            }
            // hide all tooltips but the selected one
            HideAllBut(FSelected);
            // check if an object is selected
            if(FSelected == null)
            {
                // display an error message
                MessageBox.Show(Translation.TranslateText("noObjectOnMap"), Translation.TranslateText("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // check if the position has changed
            Boolean lPositionChanged = false;
            {
                PointLatLng lPosition = new PointLatLng(FSelected.Position.Lat, FSelected.Position.Lng);
                // Exact double comparison: a repeat click on a marker the map is already centred
                // on counts as unchanged and toggles the tooltip instead of recentring.
                lPositionChanged = ((FMapControl.Position.Lat != lPosition.Lat)
                                ||  (FMapControl.Position.Lng != lPosition.Lng));

                // check if object is outside the current displayed part of the map
                if(lPositionChanged)
                {
                    // Zoom is reset only when the map moves, so a user zoom survives repeated
                    // clicks on the same spot.
                    FMapControl.Position = lPosition;
                    // set the map zoom to a default value
                    FMapControl.Zoom = Preferences.ZoomLevelForObject;
                }
                // check if selection was changed before
                if(lIsSelectedFromList || lPositionChanged)
                {
                    // highlight the tooltip
                    FSelected.ShowTooltip();
                }
                else if(!lPositionChanged)
                {
                    // make the element flash
                    FSelected.ToggleTooltip();
                }
                if(SetCoordinateView != null)
                {
                    // Subscribers get the marker position, not the map centre; the two are equal
                    // here after recentring.
                    SetCoordinateView(FSelected.Position, true);
                }
                // refresh the map
                FMapControl.Refresh();
            }
        }

        /// <summary>
        /// hides the tooltips of all installed markers
        /// </summary>
        private static void HideAllTooltips()
        {
            // This overlay must hold only MeldenixObjectMarker items or the cast gives null and
            // throws.
            foreach(GMapMarker lMarker in MarkerOverlay.Markers)
            {
                (lMarker as MeldenixObjectMarker).HideTooltip();
            }
        }

        /// <summary>
        /// mouse handling for list selection
        /// </summary>
        /// <param name="e">original mouse event data</param>
        public static void HandleMousePosition(System.Windows.Forms.MouseEventArgs e)
        {
            if(e.Button != MouseButtons.Left)
            {
                return;
            }
            // Only a left click within the first 14 pixels counts as a check box hit; any other
            // left click clears the flag.
            FMouseDownAtObjectCheckBox = ((e.X > 0) && (e.X < 15));
        }

        /// <summary>
        /// Removes the selected objects from the list
        /// </summary>
        /// <param name="AObjects">IDs of the objects to remove</param>
        private static void RemoveObjectsFromList(List<long> AObjects)
        {
            // remove the objects from the overlays
            foreach(long lObject in AObjects)
            {
                MeldenixObject lObj = null;
                // find the object
                foreach(MeldenixObject o in ObjectList.Items)
                {
                    // Only the first item with this ID is removed.
                    if(o.ID == lObject)
                    {
                        lObj = o;
                        break;
                    }
                }
                if(lObj != null)
                {
                    ObjectList.Items.Remove(lObj);
                }
            }
        }

        /// <summary>
        /// adds the specified objects to the list
        /// </summary>
        /// <param name="AObjects"> list of objects to add</param>
        private static void AddObjectsToList(List<MeldenixObject> AObjects)
        {
            foreach(MeldenixObject o in AObjects)
            {
                // The list shows the object through its own ToString.
                ObjectList.Items.Add(o, true);
            }
        }

        /// <summary>
        /// Removes the selected objects from the map
        /// </summary>
        /// <param name="AObjects">IDs of the objects to remove</param>
        private static void RemoveObjectsFromMap(List<long> AObjects)
        {
            // remove the objects from the overlays
            foreach(long lObject in AObjects)
            {
                // find and remove the marker from the current position overlay
                GMapMarker lMarker = MarkerOverlay.Markers.FirstOrDefault<GMapMarker>(dm => (dm as GMapMarkerImage).ID == lObject);
                // A missing marker is skipped, so IDs that are not on the map are ignored.
                if(lMarker != null)
                {
                    MarkerOverlay.Markers.Remove(lMarker);
                }
                // find and remove the marker from the track overlay
                lMarker = TrackOverlay.Markers.FirstOrDefault<GMapMarker>(dm => (dm as MeldenixObjectMarker).ID == lObject);
                if(lMarker != null)
                {
                    TrackOverlay.Markers.Remove(lMarker);
                    // find and remove the route of the marker
                    GMapRoute lRouteMarker = TrackOverlay.Routes.FirstOrDefault<GMapRoute>(tr => Convert.ToInt64(tr.Name) == lObject);
                    if(lRouteMarker != null)
                    {
                        // The route stays in the overlay, only hidden, so later track updates
                        // still append points to it.
                        lRouteMarker.IsVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// adds the markers with typed icons of specified objects to the static map overlay
        /// </summary>
        /// <param name="AObjects">list of objects to add</param>
        private static void AddObjectsToMap(List<MeldenixObject> AObjects)
        {
           // add the objects to the lists
            foreach(MeldenixObject iObject in AObjects)
            {
                // check if the object is already part of the track overlay
                GMapRoute lRoute = TrackOverlay.Routes.FirstOrDefault<GMapRoute>(rt => rt.Name.Equals(iObject.ID.ToString()));
                // check if it is not a live tracking object
                if(!iObject.Dynamic || (lRoute == null))
                {
                    // create a new meldenix marker
                    MeldenixObjectMarker currentMarker = new MeldenixObjectMarker(
                        new PointLatLng(iObject.Latitude, iObject.Longitude),
                        ((iObject.Status == (int)MeldenixObject.ObjectStatus.ALARM) ? Resources.reddot : Resources.greendot),
                        iObject.ID,
                        iObject.Notes);
                    // Red marks an ALARM object and green any other status.
                    MarkerOverlay.Markers.Add(currentMarker);
                }
                // add to track overlay
                if(lRoute != null)
                {
                    // get the last element in the list
                    PointLatLng lLastElement = lRoute.Points.Last<PointLatLng>();
                    MeldenixObjectMarker lTracMarker = new MeldenixObjectMarker(new PointLatLng(lLastElement.Lat, lLastElement.Lng),
                        ((iObject.Status == (int)MeldenixObject.ObjectStatus.ALARM) ? Resources.reddot : Resources.greendot),
                        iObject.ID, iObject.Notes);
                    TrackOverlay.Markers.Add(lTracMarker);
                    // activate route
                    lRoute.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// clears the current object list
        /// </summary>
        private static void ClearObjects()
        {
            // Selection target and user flags are kept, so the next selection keeps alternating
            // from the old state.
            MarkerOverlay.Markers.Clear();
            ObjectList.Items.Clear();
            FObjects.Clear();
            FCurrentlySelectedObject = -1;
            FMouseDownAtObjectCheckBox = false;
            // clear the track overlay
            TrackOverlay.Routes.Clear();
            TrackOverlay.Markers.Clear();
        }

        /// <summary>
        /// selects the specified object
        /// </summary>
        /// <param name="AObject">the object which should be selected</param>
        private static void SelectObject(MeldenixObject AObject)
        {
            ObjectList.SelectedItem = AObject;
            // This sets the list item and then runs the selection handling directly, with
            // AKeepState false so the check state may change.
            HandleObjectSelection(false);
        }

        public static void HideAllBut(MeldenixObjectMarker AObject)
        {
            // A null marker leaves every tooltip as it is.
            if(AObject == null)
            {
                return;
            }
            foreach(GMapMarker lMarker in MarkerOverlay.Markers)
            {
                // check if the marker is of the same object
                if((lMarker as MeldenixObjectMarker).ID != AObject.ID)
                {
                    (lMarker as MeldenixObjectMarker).HideTooltip();
                }
            }
            foreach(GMapMarker lMarker in TrackOverlay.Markers)
            {
                // check if the marker is of the same object
                if((lMarker as MeldenixObjectMarker).ID != AObject.ID)
                {
                    (lMarker as MeldenixObjectMarker).HideTooltip();
                }
            }
        }

        internal static void ParseObjectTracks(string AData)
        {
            if(string.IsNullOrEmpty(AData))
            {
                return;
            }
            // check if route must be cleared
            if(AData.Equals("clear"))
            {
                TrackOverlay.Routes.Clear();
                TrackOverlay.Markers.Clear();
                return;
            }
            // create an array of GMapRoutes
            List<GMapRoute> lRoutes = new List<GMapRoute>();
            // split string in separate elements
            string[] lElements = AData.Split('|');
            // current object ID
            String lObjectID = "";
            // current GMapRoute
            GMapRoute lRoute = null;
            // Coordinates may come with either '.' or ',' and are normalised to the culture
            // separator before Convert.ToSingle parses them.
            string lDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            foreach(string lElement in lElements)
            {
                if(string.IsNullOrEmpty(lElement))
                {
                    continue;
                }
                // split into id, latitude and longitude
                String[] lData = lElement.Split(';');
                // Only four-field entries are used; the fourth field is never read. Other lengths
                // are skipped.
                if(lData.Length == 4)
                {
                    // check if a new route needs to be added
                    if(!lObjectID.Equals(lData[0]))
                    {
                        // create a new GMap Route
                        lObjectID = lData[0];
                        lRoute = new GMapRoute(lObjectID);
                        lRoutes.Add(lRoute);
                        lRoute.Stroke.Color = System.Drawing.Color.Red;
                    }
                    // convert the coordinates
                    float lLatitude = Convert.ToSingle(lData[1].Replace('.', lDecimalSeparator[0]).Replace(',', lDecimalSeparator[0]));
                    float lLongitude = Convert.ToSingle(lData[2].Replace('.', lDecimalSeparator[0]).Replace(',', lDecimalSeparator[0]));
                    // add the point
                    lRoute.Points.Add(new PointLatLng(lLatitude, lLongitude));
                }
            }
            if(lRoutes.Count > 0)
            {
                foreach(GMapRoute iRoute in lRoutes)
                {
                    // check if route must be added to the existing routes
                    GMapRoute lExistingRoute = TrackOverlay.Routes.FirstOrDefault<GMapRoute>(r => r.Name.Equals(iRoute.Name));
                    // New routes are added whole; known ones get the points appended, so a track
                    // only grows until "clear" or a full object reload.
                    if(lExistingRoute == null)
                    {
                        // add the whole route
                        TrackOverlay.Routes.Add(iRoute);
                        // set route as active route
                        lExistingRoute = iRoute;
                    }
                    else
                    {
                        foreach(PointLatLng lPoint in iRoute.Points)
                        {
                            // add the point to the existing route
                            lExistingRoute.Points.Add(lPoint);
                        }
                    }
                    // find the marker associated with this id
                    GMapMarkerImage lMarker = TrackOverlay.Markers.FirstOrDefault<GMapMarker>(o => (o as GMapMarkerImage).ID == Convert.ToInt64(iRoute.Name)) as GMapMarkerImage;
                    // find the current marker
                    MeldenixObjectMarker lCurrentMarker = MarkerOverlay.Markers.FirstOrDefault<GMapMarker>(om => (om as MeldenixObjectMarker).ID == Convert.ToInt64(iRoute.Name)) as MeldenixObjectMarker;
                    MeldenixObject lObject = null;
                    // The marker sits on the last point of this update, not of the merged route.
                    PointLatLng lLastItem = iRoute.Points.Last<PointLatLng>();
                    // check if a new track marker needs to be inserted
                    if((lMarker == null)
                    &&  (lCurrentMarker == null))
                    {
                        // insert marker at known location for animation
                        lCurrentMarker = new MeldenixObjectMarker(new PointLatLng(lLastItem.Lat, lLastItem.Lng), Resources.reddot, Convert.ToInt64(iRoute.Name), "N/A");
                        TrackOverlay.Markers.Add(lCurrentMarker);
                    }
                    else if(lMarker == null)
                    {
                        // insert marker at known location
                        lMarker = new MeldenixObjectMarker(new PointLatLng(lLastItem.Lat, lLastItem.Lng), Resources.reddot, Convert.ToInt64(iRoute.Name), lCurrentMarker.ToolTipText);
                        // The new track marker copies the tooltip text and the tooltip visibility
                        // of the static marker.
                        TrackOverlay.Markers.Add(lMarker);
                        // restore the showtooltip flag of the object
                        if(lCurrentMarker.ToolTipMode == MarkerTooltipMode.Always)
                        {
                            (lMarker as MeldenixObjectMarker).ShowTooltip();
                        }
                        else
                        {
                            (lMarker as MeldenixObjectMarker).HideTooltip();
                        }
                    }
                    else
                    {
                        // set new position for marker
                        lMarker.Position = new PointLatLng(lLastItem.Lat, lLastItem.Lng);
                    }
                    if(lCurrentMarker != null)
                    {
                        // find the corresponding object
                        foreach(MeldenixObject o in ObjectList.Items)
                        {
                            if(o.ID == lCurrentMarker.ID)
                            {
                                lObject = o;
                                break;
                            }
                        }
                        // check if a position was received
                        if((lObject != null) && lObject.Dynamic)
                        {
                            // remove the static marker
                            MarkerOverlay.Markers.Remove(lCurrentMarker);
                        }
                        // check if this is the initial call
                        if((FSelectionTarget != SelectionTarget.DynamiCoordinate)
                            && (!FUserSelection))
                        {
                            // set initial values to ensure the dynamic marker is selected by default
                            // if there is a dynamic position
                            HandleObjectSelection(true);
                        }
                    }
                    // refresh the route
                    FMapControl.UpdateRouteLocalPosition(lExistingRoute);
                    // execute any required actions to display position on the
                    // map
                    if(SetCoordinateView != null)
                    {
                        // The track marker wins over the static one when both exist.
                        if(lMarker != null)
                        {
                            SetCoordinateView(lMarker.Position, true);
                        }
                        else if(lCurrentMarker != null)
                        {
                            SetCoordinateView(lCurrentMarker.Position, true);
                        }
                    }
                }
            }
        }
    }
}
