/*
 * Handles the main form's event cancellation and assignment replies, setting object coordinates,
 * and the map's object markers. Cancelling takes two steps: the menu click stores a tuple of ids
 * and sends only an ownership request, and CancelEvent later reads that tuple to send the unassign
 * and note messages. Whether markers are shown is held in FShowBaseObjectMarkers, which is
 * mirrored by a menu item and a checkbox. Four state menu items are mirrored by toggle buttons,
 * and ManageCheckStates keeps the shared flag in line with them. The SQL helpers use
 * ManagerClass's connection string and query texts, log any exception, and return whatever they
 * collected before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;
using System.Data;
using External.SelviDex.Messages;
using System.Threading;
using GMap.NET;
using GMap.NET.WindowsForms;
using System.Drawing;

namespace DriverManager
{
	public partial class WindowMain : Form
	{ 
    #region Event Assignments
    /// <summary>
    /// This sends the unassign and note messages for the details stored by the cancel menu click.
    /// Item1 is the driver, Item2 the event, Item3 the Meldenix id and Item4 the note type. The
    /// unassign message takes driver, event and Meldenix id. The note takes note type, user, driver
    /// and Meldenix id.
    /// </summary>
    private void CancelEvent()
    {
      // Returns without sending anything when cancelEventMn1_Click has not yet stored any details.
      if (FEventCancellationDetails == null){ return; }
      ManagerClass.Connection.Send(
        new UnassignEvent(FEventCancellationDetails.Item1, 
          FEventCancellationDetails.Item2, 
          FEventCancellationDetails.Item3));
        // Blocks the calling thread for 100 ms between the two sends, so the note goes out that
        // long after the unassign message.
        Thread.Sleep(100);
        ManagerClass.Connection.Send(
          new GenerateEventNote(FEventCancellationDetails.Item4, 
          ManagerClass.UserID, 
          FEventCancellationDetails.Item1, 
          FEventCancellationDetails.Item3));

    }

    /// <summary>
    /// Checks for a selected pending row, then asks for confirmation, and only then reads the ids.
    /// A row with missing ids is therefore still confirmed before it is rejected.
    /// </summary>
    private void cancelEventMn1_Click(object sender, EventArgs e){
      ManagerClass.DoLog("Clicked on 'cancel pending event'.");
      if (pendingEventsGrd.SelectedRows.Count == 0){
        MessageBox.Show(Translator.Translation.Translate("selectRecord", Translator.TranslationType.EventNotification), 
          Translator.Translation.Translate("mustSelect", Translator.TranslationType.EventNotification), 
          MessageBoxButtons.OK, 
          MessageBoxIcon.Error);
        ManagerClass.DoLog("No records selected.");
        return;
      }
      if (MessageBox.Show(Translator.Translation.TranslateText("cancelEventConfirm"), 
          Translator.Translation.TranslateText("cancel"), 
          MessageBoxButtons.YesNo, 
          MessageBoxIcon.Question) == DialogResult.No){ return; }
      object driverIDObj = pendingEventsGrd.SelectedRows[0].Cells["PendingDriverId"].Value;
      // A missing driver id shows an error. A missing event id or Meldenix id returns without a
      // message.
      if (driverIDObj == null || Convert.IsDBNull(driverIDObj)){
        MessageBox.Show(Translator.Translation.Translate("failedGetDriverId", Translator.TranslationType.EventNotification), 
          Translator.Translation.Translate("Error", Translator.TranslationType.EventNotification), 
          MessageBoxButtons.OK, 
          MessageBoxIcon.Error);
        ManagerClass.DoLog("Driver id is NULL.");
          return;
      }

      object eventIDObj = pendingEventsGrd.SelectedRows[0].Cells["PendingEventId"].Value;
      if (eventIDObj == null || Convert.IsDBNull(eventIDObj)){ return; }

      object meldenixIDObj = pendingEventsGrd.SelectedRows[0].Cells["PendingMeldenixId"].Value;
      if (meldenixIDObj == null || Convert.IsDBNull(meldenixIDObj)){ return; }

      // Convert.ToInt32 accepts any convertible cell value, for example a decimal 12.0 becomes 12.
      int driverID = Convert.ToInt32(driverIDObj);
      // Each click replaces any tuple stored by an earlier click, so CancelEvent only ever acts on
      // the most recent selection.
      FEventCancellationDetails = new Tuple<int, int, int, GenerateEventNote.NoteType>(
        driverID, 
        Convert.ToInt32(eventIDObj), 
        Convert.ToInt32(meldenixIDObj),
        GenerateEventNote.NoteType.CancelPendingEvent
        );
      // Cancellation happens in two steps. This sends only an ownership claim for the driver and
      // stores the details, in the order driver, event, Meldenix id and note type. CancelEvent later
      // reads these stored details to send the actual unassign and note messages.
      ManagerClass.Connection.Send(new OwnershipRequest(driverID, true, Operation.EventCancellation, OwneshipType.Acquire, 0));

    }

    /// <summary>
    /// Rebuilds the manager's driver list from the message. It stores the maximum, clears the list,
    /// then adds Drivers[0] to Drivers[Count-1]. Count drives the loop rather than the array
    /// length, so Drivers must hold at least Count entries. A Count of zero leaves the list empty.
    /// </summary>
    internal void HandleDriverCount(Feature_MaxDrivers AMessage)
    {
      ManagerClass.MaxDrivers = AMessage.Max;
      ManagerClass.DoLog(string.Format("MAX {0} driver(s). Have {1}.", AMessage.Max, AMessage.Count));
      ManagerClass.ClearDrivers();
      for (int i = 0; i < AMessage.Count; i++){
        ManagerClass.AddDriver(AMessage.Drivers[i]);
      }
    }




		/// <summary>
		/// Acts on the result of an assignment request. Both assigned outcomes set the manager mode
		/// to Free and raise EventAssigned. The two failures show an error box. A Result value that
		/// matches no case does nothing.
		/// </summary>
		internal void HandleAssignEvent(AssignEvent AMessage)
		{


			switch (AMessage.Result)
			{
				case AssignmentResult.OwnershipNotAcquired:
					MessageBox.Show(Translator.Translation.Translate("failAssignEvent_driverIsTaken", Translator.TranslationType.EventNotification), 
					Translator.Translation.Translate("Error", Translator.TranslationType.EventNotification), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
					break;
				case AssignmentResult.AssignedAsActive:
                    // EventID and Sender are copied into locals before SetManagerMode runs. The
                    // lambda captures these locals, so EventAssigned gets the values read at this
                    // point, not whatever the properties hold when the callback runs.
                    int evID = ManagerClass.EventID;
                    int sndr = ManagerClass.Sender;
					SetManagerMode(ManagerMode.Free);
					ManagerClass.DoLog("Event assigned as Active event. Calling event assigned event.");
					ManagerClass.BeginInvokeThis(this, this, () =>
                    {
                        ManagerClass.EventAssigned(sndr, evID);
                    });
					break;
				// Handled the same way as AssignedAsActive; only the log text differs.
				case AssignmentResult.AssignedAsQueue:
                    int evID1 = ManagerClass.EventID;
                    int sndr1 = ManagerClass.Sender;
					SetManagerMode(ManagerMode.Free);
					ManagerClass.DoLog("Event assigned as Queue event. Calling event assigned event.");
					ManagerClass.BeginInvokeThis(this, this, () =>
					{
                        ManagerClass.EventAssigned(sndr1, evID1);
					});
					break;
				case AssignmentResult.Error:
					MessageBox.Show(Translator.Translation.TranslateText("failAssignEvent_errorOccured"), 
						Translator.Translation.TranslateText("Error"), 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error);
					break;
			} 
		}
    
    #endregion

      /// <summary>
      /// Calls ResetWindow on every stored user message whose DriverID matches. Several messages
      /// may match, and no match leaves everything unchanged.
      /// </summary>
      private void RemoveWindowReferenceFromMessage(int ADriverID)
    {
      foreach (UserMessageItem userMessage in FUserMessages)
      {
        if (userMessage.DriverID == ADriverID){ userMessage.ResetWindow(); }
      }

    }
    #region Obect Coordinates
    
    /// <summary>
    /// Asks for confirmation before checking the selection. It reads DriverID and MeldenixID from
    /// the first selected assigned row, and a zero in either id ends the click without a message.
    /// </summary>
    private void setObjectCoordinatesBtn_Click(object sender, EventArgs e){
      if (MessageBox.Show(Translator.Translation.TranslateText("setObjectCoordsConfirm"), Translator.Translation.TranslateText("setCorrdsTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No){ return;}
      if (assignedEventsGrd.SelectedRows.Count == 0){
        MessageBox.Show(Translator.Translation.TranslateText("selectRecord"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      DataGridViewRow driverRow = assignedEventsGrd.SelectedRows[0];
      // DBNull becomes 0 through the ternary, and a plain null also becomes 0 because
      // Convert.ToInt32(null) returns 0; either way the next line returns.
      int driverID = Convert.IsDBNull(driverRow.Cells["DriverID"].Value) ? 0 : Convert.ToInt32(driverRow.Cells["DriverID"].Value);
      if (driverID == 0){ return; }
      int meldenixID = Convert.IsDBNull(driverRow.Cells["MeldenixID"].Value) ? 0 : Convert.ToInt32(driverRow.Cells["MeldenixID"].Value);
      if (meldenixID == 0){ return; }
      SetObjectCoordinates setObjectCoords = new SetObjectCoordinates(driverID, meldenixID);
      ManagerClass.Connection.Send(setObjectCoords);
    }

    /// <summary>
    /// The success text uses ObjectName, Latitude and Longitude from the reply. The failure texts
    /// use the object name from the row selected now, which may not be the row that sent the
    /// request. With no row selected, the failure text is formatted with string.Empty as the name.
    /// </summary>
    internal void HandleObjectCoorinatesResponse(SetObjectCoordinatesResponse AMessage)
    {
      string objectName = string.Empty;
      if (assignedEventsGrd.SelectedRows.Count > 0)
      {
        DataGridViewRow driverRow = assignedEventsGrd.SelectedRows[0];
        objectName = Convert.IsDBNull(driverRow.Cells["ObjectName"].Value) ? string.Empty : driverRow.Cells["ObjectName"].Value.ToString();
      }
      // A Result outside the five handled values shows no message.
      switch (AMessage.Result)
      {
        case SetObjectCoordinateResult.Success:
          MessageBox.Show(string.Format(
            Translator.Translation.TranslateWithNewLine("setObjectCoords_good", Translator.TranslationType.EventNotification), 
              AMessage.ObjectName,
              AMessage.Latitude,
              AMessage.Longitude),
            Translator.Translation.TranslateText("success"),
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);
          break;
        case SetObjectCoordinateResult.FailedZeros:
          MessageBox.Show(
            string.Format(Translator.Translation.TranslateWithNewLine(
            "setObjectCoords_zeroCoords",
            Translator.TranslationType.EventNotification),
            objectName),
            Translator.Translation.TranslateText("failed"),
            MessageBoxButtons.OK,
          MessageBoxIcon.Error);
          break;
        case SetObjectCoordinateResult.FailedError:
          MessageBox.Show(
            string.Format(Translator.Translation.TranslateWithNewLine(
            "setObjectCoords_dbError",
            Translator.TranslationType.EventNotification),
            objectName),
            Translator.Translation.TranslateText("failed"),
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          break;
        case SetObjectCoordinateResult.FailedNoObject:
          MessageBox.Show(
            string.Format(Translator.Translation.TranslateWithNewLine(
            "setObjectCoords_NoObject",
            Translator.TranslationType.EventNotification),
            objectName),
            Translator.Translation.TranslateText("failed"),
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          break;
        case SetObjectCoordinateResult.FailedNoDriver:
          MessageBox.Show(
            string.Format(Translator.Translation.TranslateWithNewLine(
            "setObjectCoords_NoDriver",
            Translator.TranslationType.EventNotification),
            objectName),
            Translator.Translation.TranslateText("failed"),
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          break;
      }
    }
    #endregion

    #region Object markers
    /// <summary>
    /// Runs the given query into a DataTable, records success or failure in SQLStatus, applies the
    /// four state filters, then draws the markers. If the menu toggle is unchecked, checking the
    /// mirrored checkbox raises its CheckedChanged handler before the query runs, which sets
    /// FShowBaseObjectMarkers and the menu item.
    /// </summary>
    public void ShowObjectsOnMap(string AObjectsQuery){
      if (!togleShowObjectMarkersMnu.Checked){ togleShowObjectMarkersChk.Checked = true; }
      try{
        using (SqlDataAdapter adapter = new SqlDataAdapter(AObjectsQuery, ManagerClass.GConnectionString)){
          DataTable mytable = new DataTable();
          try{
            ManagerClass.DoLog("[OB_MARKERS] Read DB.");
            // Replacing each CRLF with [n] keeps a multi-line query on one log line.
            ManagerClass.DoLog("[OB_MARKERS] Query [" + AObjectsQuery.Replace("\r\n", "[n]") + "]");
            adapter.Fill(mytable);
            ManagerClass.DoLog("[OB_MARKERS] OK.");
            SQLStatus = true;
          }
          catch{
            SQLStatus = false;
            throw;
          }

          // The list is built in the order Alarmed, Close, Open, Unknown. It is empty when no
          // state item is checked.
          List<TObjectState> visibleStates = new List<TObjectState>();
          if (showAlarmsMnu.Checked){ visibleStates.Add(TObjectState.Alarmed); }
          if (showClosedMnu.Checked){ visibleStates.Add(TObjectState.Close); }
          if (showOpenedMnu.Checked){ visibleStates.Add(TObjectState.Open); }
          if (showUnknownMnu.Checked){ visibleStates.Add(TObjectState.Unknown); }
          MainMap.SetObjectMarkerVisibility(visibleStates);
          MainMap.DrawBaseObjectMarkers(mytable);
        }
      }
      catch (Exception e){
        ManagerClass.DoLog("Error occured while trying to display objects on the map: " + e.Message);
      }
    }

    /// <summary>
    /// Invokes the filter delegate held by ManagerClass when one is set, and otherwise only logs.
    /// The filter menu item, the show-objects menu item and the filter button all reach this
    /// method.
    /// </summary>
    private void _ShowObjectsOnMap()
    {
      if (ManagerClass.ShowObjectFilter != null)
      {
        ManagerClass.ShowObjectFilter();
      }
      else
      {
        ManagerClass.DoLog("Was attempting to show object filter, however filter is not set.");
      }
    }

    private void showObjectsMnu_Click(object sender, EventArgs e){
      ManagerClass.DoLog("Show objects menu click.");
      _ShowObjectsOnMap();
    }

    private void useObjectFilterMnu_Click(object sender, EventArgs e)
    {
      ManagerClass.DoLog("Show objects filter menu click.");
      _ShowObjectsOnMap();
    }

    /// <summary>
    /// Storing the all-objects query in FBaseObjectMarkerQuery marks that a query has been run.
    /// _ToggleBaseObjectMarkers then redisplays the existing markers instead of opening the filter.
    /// </summary>
    private void showAllObjectsMnu_Click(object sender, EventArgs e){
      ManagerClass.DoLog("Show all objects menu click.");
      ManagerClass.DoLog(string.Format("Currently showing object markers? : {0}", FShowBaseObjectMarkers));
      FBaseObjectMarkerQuery = ManagerClass.Query_GetAllBaseObjects;
      ShowObjectsOnMap(FBaseObjectMarkerQuery);
    }

    /// <summary>
    /// When showing is on but no query has been stored yet, it opens the object filter instead.
    /// When a query exists, it shows the existing markers with the current state filter and does
    /// not query again. When showing is off, it hides the markers and passes a null state list.
    /// </summary>
    private void _ToggleBaseObjectMarkers(){
      ManagerClass.DoLog("Toggle markers.");
      if (FShowBaseObjectMarkers){
        ManagerClass.DoLog("Set to show object markers.");
        if (string.IsNullOrEmpty(FBaseObjectMarkerQuery)){
          ManagerClass.DoLog("Obejct marker query is empty.");
          _ShowObjectsOnMap();
          return;
        }
        ManagerClass.DoLog("Setting visible states.");
        List<TObjectState> visibleStates = new List<TObjectState>();
        if (showAlarmsMnu.Checked){ visibleStates.Add(TObjectState.Alarmed); }
        if (showClosedMnu.Checked){ visibleStates.Add(TObjectState.Close); }
        if (showOpenedMnu.Checked){ visibleStates.Add(TObjectState.Open); }
        if (showUnknownMnu.Checked){ visibleStates.Add(TObjectState.Unknown); }
        MainMap.ShowBaseObjectMarkers(true, visibleStates);
        return;
      }
      MainMap.ShowBaseObjectMarkers(false, null);
    }
    
    /// <summary>
    /// Only copies the menu state to the checkbox, whose CheckedChanged handler does the rest. If
    /// the checkbox already holds that value, no event fires and nothing is redrawn.
    /// </summary>
    private void togleShowObjectMarkersMnu_Click(object sender, EventArgs e){
      ManagerClass.DoLog("Show objects menu click.");
      FShowBaseObjectMarkers = togleShowObjectMarkersMnu.Checked;
      togleShowObjectMarkersChk.Checked = FShowBaseObjectMarkers;
    }

    /// <summary>
    /// Copies the checkbox into the flag and the menu item. Turning markers on while all four state
    /// items are off first checks every state item and its button, so the markers are never shown
    /// with an empty state filter.
    /// </summary>
    private void togleShowObjectMarkersChk_CheckedChanged(object sender, EventArgs e){
      ManagerClass.DoLog("Show objects checkbox click.");
      ManagerClass.DoLog(string.Format("Currently showing object markers? : {0}", FShowBaseObjectMarkers));
      FShowBaseObjectMarkers = togleShowObjectMarkersChk.Checked;
      togleShowObjectMarkersMnu.Checked = FShowBaseObjectMarkers;
      if (FShowBaseObjectMarkers && !showAlarmsMnu.Checked && !showUnknownMnu.Checked && !showOpenedMnu.Checked && !showClosedMnu.Checked) {
          showAlarmsMnu.Checked = FShowBaseObjectMarkers;
          showAlarmedBtn.SetToggled = FShowBaseObjectMarkers;
          showOpenedMnu.Checked = FShowBaseObjectMarkers;
          showOpenBtn.SetToggled = FShowBaseObjectMarkers;
          showClosedMnu.Checked = FShowBaseObjectMarkers;
          showClosedBtn.SetToggled = FShowBaseObjectMarkers;
          showUnknownMnu.Checked = FShowBaseObjectMarkers;
          showUnknownBtn.SetToggled = FShowBaseObjectMarkers;
          ManagerClass.DoLog("All object marker states are now checked.");
      }
      // Runs after the state items are settled, so the filter it builds reflects any items checked
      // just above.
      _ToggleBaseObjectMarkers(); 
    }
    
    /// <summary>
    /// Only queues the id on the map. The marker is not redrawn in this method.
    /// </summary>
    public void UpdateObjectMarkerState(int AObjectID)
    {
        MainMap.AddObjectToBeUpdated(AObjectID);
    }


    private Dictionary<int, Tuple<TObjectState, bool>> PopulateObjectStates(List<int> AObjects)
    {
      Dictionary<int, Tuple<TObjectState, bool>> latestStates = new Dictionary<int, Tuple<TObjectState, bool>>();
      try
      {
        using (SqlConnection conn = new SqlConnection(ManagerClass.GConnectionString))
        {
          SQLConnect(conn);
          using (SqlCommand comm = new SqlCommand(ManagerClass.Query_GetObjectStates, conn))
          {
            StringBuilder inValues = new StringBuilder();
            bool first = true;
            foreach (var item in AObjects)
            {
              if (first)
              {
                inValues.Append(item);
                first = false;
              }
              else
              {
                inValues.Append("," + item);
              }
            }
            comm.CommandText = comm.CommandText.Replace("@where", inValues.ToString());
            using (SqlDataReader reader = comm.ExecuteReader())
            {
              while (reader.Read())
              {
                int id = Convert.IsDBNull(reader["id"]) ? 0 : Convert.ToInt32(reader["id"]);
                int status = Convert.IsDBNull(reader["status"]) ? 0 : Convert.ToInt32(reader["status"]);
                // A null alarms value counts as not alarmed; a count of 3, for example, gives
                // true.
                bool alarmed = Convert.IsDBNull(reader["alarms"]) ? false : Convert.ToInt32(reader["alarms"]) > 0;
                if (id != 0)
                {
                  latestStates.Add(id, new Tuple<TObjectState, bool>((TObjectState)status, alarmed));
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        ManagerClass.DoLog("Error occured while trying to populate object states: " + e.Message);
      }
      return latestStates;
    }

    /// <summary>
    /// Collects the ids returned by the alarm-state query, skipping null and zero ids. A repeated
    /// id is kept each time, since the result is a List. On an exception, the ids read before it
    /// are returned.
    /// </summary>
    private List<int> PopulateObjectAlarms()
    {
      List<int> alarmedObjects = new List<int>();
      try
      {
        using (SqlConnection conn = new SqlConnection(ManagerClass.GConnectionString))
        {
          SQLConnect(conn);
          using (SqlCommand comm = new SqlCommand(ManagerClass.Query_GetObjectAlarmsStates, conn))
          {
            using (SqlDataReader reader = comm.ExecuteReader())
            {
              while (reader.Read())
              {
                int id = Convert.IsDBNull(reader["id"]) ? 0 : Convert.ToInt32(reader["id"]);
                if (id != 0)
                {
                  alarmedObjects.Add(id);
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        ManagerClass.DoLog("Error occured while trying to collect object alarm state: " + e.Message);
      }
      return alarmedObjects;
    }



    /// <summary>
    /// Flattens val1, val2 and val3 of each row into one list in row order, so row n fills indexes
    /// 3n, 3n+1 and 3n+2. For example, two rows give six entries. Null values become 0. Callers
    /// must read the list in groups of three.
    /// </summary>
    public List<int> PopulateObjectStateColors()
    {
      List<int> colors = new List<int>();
      try
      {
        using (SqlConnection conn = new SqlConnection(ManagerClass.GConnectionString))
        {
          SQLConnect(conn);
          using (SqlCommand comm = new SqlCommand(ManagerClass.Query_GetObjectStateColors, conn))
          {
            using (SqlDataReader reader = comm.ExecuteReader())
            {
              while (reader.Read())
              {
                int val1 = Convert.IsDBNull(reader["val1"]) ? 0 : Convert.ToInt32(reader["val1"]);
                int val2 = Convert.IsDBNull(reader["val2"]) ? 0 : Convert.ToInt32(reader["val2"]);
                int val3 = Convert.IsDBNull(reader["val3"]) ? 0 : Convert.ToInt32(reader["val3"]);
                colors.Add(val1);
                colors.Add(val2);
                colors.Add(val3);
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        ManagerClass.DoLog("Error occured while trying to retrieve object state colors: " + e.Message);
      }
      return colors;
      
    }
    #endregion

    #region Object Marker Image Button Events

    /// <summary>
    /// Keeps the shared flag in line with the four state items. If any item is checked and markers
    /// were off, it sets the filter, turns the flag on and checks both toggles; changing the
    /// checkbox then raises its handler, which calls _ToggleBaseObjectMarkers. If markers were
    /// already on, it reapplies the filter directly. If no item is checked, it clears the flag and
    /// both toggles, and the checkbox handler then hides the markers.
    /// </summary>
    private void ManageCheckStates()
    {
        if (showUnknownMnu.Checked || showOpenedMnu.Checked || showClosedMnu.Checked || showAlarmsMnu.Checked)
        {
          if (!FShowBaseObjectMarkers)
          {
            FShowBaseObjectMarkers = true;
            List<TObjectState> visibleStates = new List<TObjectState>();
            if (showAlarmsMnu.Checked){ visibleStates.Add(TObjectState.Alarmed); }
            if (showClosedMnu.Checked){ visibleStates.Add(TObjectState.Close); }
            if (showOpenedMnu.Checked){ visibleStates.Add(TObjectState.Open); }
            if (showUnknownMnu.Checked){ visibleStates.Add(TObjectState.Unknown); }
            MainMap.SetObjectMarkerVisibility(visibleStates);
            togleShowObjectMarkersMnu.Checked = FShowBaseObjectMarkers;
            togleShowObjectMarkersChk.Checked = FShowBaseObjectMarkers;
          }
          else { _ToggleBaseObjectMarkers(); }
        }
        else
        {
          if (FShowBaseObjectMarkers)
          {
            FShowBaseObjectMarkers = false;
            togleShowObjectMarkersMnu.Checked = FShowBaseObjectMarkers;
            togleShowObjectMarkersChk.Checked = FShowBaseObjectMarkers;
          }
        }
    }

    /// <summary>
    /// Mirrors the menu item's checked state onto its toggle button, then rebalances the shared
    /// flag.
    /// </summary>
    private void showAlarmsMnu_Click(object sender, EventArgs e){
        showAlarmedBtn.SetToggled = showAlarmsMnu.Checked;
        ManageCheckStates();
    }
    private void showOpenedMnu_Click(object sender, EventArgs e){
        showOpenBtn.SetToggled = showOpenedMnu.Checked;
        ManageCheckStates();
    }
    private void showClosedMnu_Click(object sender, EventArgs e){
        showClosedBtn.SetToggled = showClosedMnu.Checked;
        ManageCheckStates();
    }
    private void showUnknownMnu_Click(object sender, EventArgs e){
        showUnknownBtn.SetToggled = showUnknownMnu.Checked;
        ManageCheckStates();
    }

    /// <summary>
    /// Each hover disposes the previous ToolTip and creates a new one, so FTooltip holds at most
    /// one instance. GC.Collect forces a full collection on each hover.
    /// </summary>
    private void showAllObjectsImg_MouseHover(object sender, EventArgs e)
    {
        if (FTooltip != null) { FTooltip.Dispose(); GC.Collect(); }
        FTooltip = new ToolTip();
        FTooltip.SetToolTip(this.showAllObjectsImg, Translator.Translation.Translate("showAllObjects", Translator.TranslationType.Tooltip));
    }

    /// <summary>
    /// Does the same as showAllObjectsMnu_Click, without the logging.
    /// </summary>
    private void showAllObjectsImg_Click(object sender, EventArgs e)
    {
        FBaseObjectMarkerQuery = ManagerClass.Query_GetAllBaseObjects;
        ShowObjectsOnMap(FBaseObjectMarkerQuery);
    }

    private void useObjectFilter_Click(object sender, EventArgs e)
    {
      ManagerClass.DoLog("Show objects filter button click.");
      _ShowObjectsOnMap();
    }

    /// <summary>
    /// Swaps to the highlighted image while the pointer is over the button; MouseLeave restores the
    /// normal image.
    /// </summary>
    private void showAllObjectsImg_MouseEnter(object sender, EventArgs e)
    {
      this.showAllObjectsImg.Image = Properties.Resources.objects_all_over;
    }

    private void showAllObjectsImg_MouseLeave(object sender, EventArgs e)
    {
      this.showAllObjectsImg.Image = Properties.Resources.objects_all;
    }

    private void useObjectFilterImg_MouseHover(object sender, EventArgs e)
    {
        if (FTooltip != null) { FTooltip.Dispose(); GC.Collect(); }
        FTooltip = new ToolTip();
        FTooltip.SetToolTip(this.useObjectFilterImg, Translator.Translation.Translate("useObjectFilter", Translator.TranslationType.Tooltip));
    }

    private void useObjectFilterImg_MouseEnter(object sender, EventArgs e)
    {
      this.useObjectFilterImg.Image = Properties.Resources.objects_filter_over;
    }

    private void useObjectFilterImg_MouseLeave(object sender, EventArgs e)
    {
      this.useObjectFilterImg.Image = Properties.Resources.objects_filter;
    }

    /// <summary>
    /// Uses the same row mapping and duplicate-id behaviour as PopulateObjectStates, but runs a
    /// fixed all-objects query with no id list substituted.
    /// </summary>
    private Dictionary<int, Tuple<TObjectState, bool>> PopulateSimplifiedObjectStates()
    {
      Dictionary<int, Tuple<TObjectState, bool>> latestStates = new Dictionary<int, Tuple<TObjectState, bool>>();
      try
      {
        using (SqlConnection conn = new SqlConnection(ManagerClass.GConnectionString))
        {
          SQLConnect(conn);
          using (SqlCommand comm = new SqlCommand(ManagerClass.Query_GetAllBaseObjectsLess, conn))
          {
            using (SqlDataReader reader = comm.ExecuteReader())
            {
              while (reader.Read())
              {
                int id = Convert.IsDBNull(reader["id"]) ? 0 : Convert.ToInt32(reader["id"]);
                int status = Convert.IsDBNull(reader["status"]) ? 0 : Convert.ToInt32(reader["status"]);
                bool alarmed = Convert.IsDBNull(reader["alarms"]) ? false : Convert.ToInt32(reader["alarms"]) > 0;
                if (id != 0)
                {
                  latestStates.Add(id, new Tuple<TObjectState, bool>((TObjectState)status, alarmed));
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        ManagerClass.DoLog("Error occured while trying to populate object states: " + e.Message);
      }
      return latestStates;
    }
    #endregion

    /// <summary>
    /// Flips the menu item directly. Setting Checked in code does not raise the menu item's Click,
    /// so showAlarmsMnu_Click and its button sync do not run from here.
    /// </summary>
    private void showAlarmedBtn_Click(object sender, EventArgs e)
    {
      showAlarmsMnu.Checked = !showAlarmsMnu.Checked;
      ManageCheckStates();
    }

    private void showClosedBtn_Click(object sender, EventArgs e)
    {
        showClosedMnu.Checked = !showClosedMnu.Checked;
        ManageCheckStates();
    }

    private void showOpenBtn_Click(object sender, EventArgs e)
    {
        showOpenedMnu.Checked = !showOpenedMnu.Checked;
        ManageCheckStates();
    }

    private void showUnknownBtn_Click(object sender, EventArgs e)
    {
        showUnknownMnu.Checked = !showUnknownMnu.Checked;
        ManageCheckStates();
    }

    /// <summary>
    /// Acts only when the box becomes checked; unchecking it does nothing in this handler.
    /// </summary>
    private void autoPanChk_CheckedChanged(object sender, EventArgs e){
      if (autoPanChk.Checked){
        // Panning happens only in Free or ZoomToDriver mode, and only when a driver row is selected.
        if (ManagerClass.CurrentManagerMode == ManagerMode.Free || ManagerClass.CurrentManagerMode == ManagerMode.ZoomToDriver){
          if (driverListGrd.SelectedRows.Count == 0){ return; }
          // Pans to the ID in the first selected driver row; a null cell converts to 0.
          int driverID = Convert.ToInt32(driverListGrd.SelectedRows[0].Cells["ID"].Value);
          ManagerClass.DoLog(string.Format("Centering selected driver {0}.", driverID));
          MainMap.PanToDriver(driverID);
        }
      }
    }

    /// <summary>
    /// Disposes the designer's components container only when called with disposing set to true,
    /// then lets the base form release its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
	}
}
