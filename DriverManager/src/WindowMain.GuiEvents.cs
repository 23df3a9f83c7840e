/*
 * Handles the main form's user interface events: clicks, painting and formatting in the driver and
 * assigned-event grids, mouse-wheel zooming and row stepping, status tooltips, zone editing
 * buttons, refresh, and the context menu actions on assigned events. The unassign and cancel
 * actions do not change anything directly; each sends an OwnershipRequest to acquire the driver
 * over ManagerClass.Connection, and cancel first stores its ids in FEventCancellationDetails. Cell
 * formatting depends on ManagerClass.Connection.Connected and on hidden columns in the same row,
 * such as GPSActive, GSMActive, DriverStateId, DriverStateKeyword and StatePriority.
 * GetMeldenixObject reads one database row for ManagerClass.EventID and returns null when there is
 * no row, the data is invalid or any exception occurs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LanveRix.External.SelviDex.Messages;
using System.Data.SqlClient;
using LanveRix;
using Translator;
using System.Collections.Concurrent;
using External.SelviDex.Messages;

namespace DriverManager
{
    /// <summary>
    /// Represents the main form of the application.
    /// </summary>
    public partial class WindowMain : Form
    {
        #region GUI Event handling

        // driver list grid cell clicked
        private void driverListGrd_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // LoadPendingEvents runs on every cell click before the auto-pan check, so it runs
            // even when auto-pan is off or no row is selected.
            LoadPendingEvents();
            if (autoPanChk.Checked)
            {
                // Panning happens only in Free or ZoomToDriver mode; in DriverSelection or the
                // object zoom modes the map stays where it is.
                if (ManagerClass.CurrentManagerMode == ManagerMode.Free || ManagerClass.CurrentManagerMode == ManagerMode.ZoomToDriver)
                {
                    if (driverListGrd.SelectedRows.Count == 0)
                    {
                        return;
                    }
                    // Only the first selected row is used, and its ID column supplies the driver
                    // id that PanToDriver centers on.
                    int LDriverID = Convert.ToInt32(driverListGrd.SelectedRows[0].Cells["ID"].Value);
                    ManagerClass.DoLog(string.Format("Centering selected driver {0}.", LDriverID));

                    MainMap.PanToDriver(LDriverID);
                }
            }
        }

        // driver list grid cell painted
        // we color depending on the driver's state priority
        private void driverListGrd_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // leader, trailer also painted og selection or other hover events are
            // not painted
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                // Header cells report a row or column index of -1 and keep their default look.
                return;
            }

            // StatePriority from the row picks the back color, and every data cell in the row
            // reads the same value, so the whole row shares one color.
            int LDriverPriority = Convert.ToInt32(driverListGrd.Rows[e.RowIndex].Cells["StatePriority"].Value);
            e.CellStyle.BackColor = DriverManager.DriverState.ColorByPriority(LDriverPriority);
            // Only the state column copies the back color into the selection color, so a selected
            // row keeps its priority color in that cell while the other cells show the normal
            // selection highlight.
            if (e.ColumnIndex == DriverState.Index)
            {
                // disable the selection color on the state text
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            }
        }

        // select event context menu opening
        private void assignedEventMnu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        // unassign event context menu item clicked
        private void unassignEventMni_Click(object sender, EventArgs e)
        {
            ManagerClass.DoLog("Clicked on 'Unassign event'.");

            // Without a selected row the user is told to pick a record and nothing is sent.
            if (assignedEventsGrd.SelectedRows.Count == 0)
            {
                MessageBox.Show(Translation.Translate("selectRecord"), Translation.Translate("mustSelect"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ManagerClass.DoLog("No records selected.");
                return;
            }

            // The driver id comes from the first selected row; both null and DBNull count as
            // missing and stop the action with an error dialog.
            object LDriverId = assignedEventsGrd.SelectedRows[0].Cells["DriverID"].Value;
            if (LDriverId == null || Convert.IsDBNull(LDriverId))
            {
                MessageBox.Show(Translation.Translate("failedGetDriverId"), Translation.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ManagerClass.DoLog("Driver id is NULL.");
                return;
            }

            int LDbDriverId = Convert.ToInt32(LDriverId);
            // Only an ownership Acquire for this driver, tagged Operation.EventUnassignment, is
            // sent here; this handler does nothing else with the event.
            ManagerClass.Connection.Send(new OwnershipRequest(LDbDriverId, true, Operation.EventUnassignment,
                OwneshipType.Acquire, 0));
        }

        // main menu item clicked
        private void mainMenuMnu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        // driver list grid formatting values
        private void driverListGrd_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // We format GPS column
            if (e.ColumnIndex == this.DriverGPSImage.Index)
            {
                // The cell's current image is compared with the target image so the value and
                // tooltip are only reassigned when they differ.
                Image LCurrentImage = (Image)e.Value;

                // While disconnected, GPS status cannot be known, so the "none" image is shown
                // whatever GPSActive holds.
                if (!ManagerClass.Connection.Connected)
                {
                    // Display empty image
                    if (LCurrentImage != DriverManager.Properties.Resources.gps_none)
                    {
                        e.Value = DriverManager.Properties.Resources.gps_none;
                        // The tooltip always changes together with the image and uses the Hint
                        // translation of the same key as the image.
                        driverListGrd.Rows[e.RowIndex].Cells["DriverGPSImage"].ToolTipText = Translation.Translate("gps_none", TranslationType.Hint);
                    }
                }
                else
                {
                    // Display proper image
                    string LValue = driverListGrd.Rows[e.RowIndex].Cells["GPSActive"].Value.ToString();
                    // Only the exact text "ON" counts as active; any other value, including an
                    // empty string, shows gps_off.
                    Image LNextImage = LValue == "ON" ? DriverManager.Properties.Resources.gps_on : DriverManager.Properties.Resources.gps_off;
                    if (LCurrentImage != LNextImage)
                    {
                        e.Value = LNextImage;
                        driverListGrd.Rows[e.RowIndex].Cells["DriverGPSImage"].ToolTipText = LValue == "ON" ? Translation.Translate("gps_on", TranslationType.Hint) : Translation.Translate("gps_off", TranslationType.Hint);
                    }
                }
                // FormattingApplied is set even when the value was left unchanged, so the grid
                // does not try to format this image column further.
                e.FormattingApplied = true;
            }
            // We format GSM column
            else if (e.ColumnIndex == this.DriverGSMImage.Index)
            {
                Image LCurrentImage = (Image)e.Value;

                // The GSM column follows the same rules as GPS, reading GSMActive and using the
                // gsm_ images and hint keys.
                if (!ManagerClass.Connection.Connected)
                {
                    // Display empty image
                    if (LCurrentImage != DriverManager.Properties.Resources.gsm_none)
                    {
                        e.Value = DriverManager.Properties.Resources.gsm_none;
                        driverListGrd.Rows[e.RowIndex].Cells["DriverGSMImage"].ToolTipText = Translation.Translate("gsm_none", TranslationType.Hint);
                    }
                }
                else
                {
                    // Display proper image
                    string LValue = driverListGrd.Rows[e.RowIndex].Cells["GSMActive"].Value.ToString();
                    // As with GPS, only "ON" selects gsm_on; anything else shows gsm_off.
                    Image LNextImage = LValue == "ON" ? DriverManager.Properties.Resources.gsm_on : DriverManager.Properties.Resources.gsm_off;
                    if (LCurrentImage != LNextImage)
                    {
                        e.Value = LNextImage;
                        driverListGrd.Rows[e.RowIndex].Cells["DriverGSMImage"].ToolTipText = LValue == "ON" ? Translation.Translate("gsm_on", TranslationType.Hint) : Translation.Translate("gsm_off", TranslationType.Hint);
                    }
                }
                e.FormattingApplied = true;
            }
            // We format driver state
            else if (e.ColumnIndex == this.DriverState.Index)
            {
                // The state text is built from the hidden DriverStateId and DriverStateKeyword
                // columns; a missing id shows the translated "unknown" and returns at once.
                object LStateIdVal = driverListGrd.Rows[e.RowIndex].Cells["DriverStateId"].Value;
                if (LStateIdVal == null || Convert.IsDBNull(LStateIdVal))
                {
                    e.Value = Translation.Translate("unknown");
                    return;
                }

                int LStateId = Convert.ToInt32(LStateIdVal);

                object LStateKeywordObj = driverListGrd.Rows[e.RowIndex].Cells["DriverStateKeyword"].Value;
                // A missing keyword becomes an empty string rather than stopping the formatting.
                string LStateKeyword = string.Empty;
                if (LStateKeywordObj != null && !Convert.IsDBNull(LStateKeywordObj))
                {
                    LStateKeyword = LStateKeywordObj.ToString();
                }
                // Ids 1 through 5 have their keyword translated; any other id shows the keyword as
                // stored, so with keyword "k" id 3 shows Translate("k") while id 7 shows "k".
                if (LStateId >= 1 && LStateId <= 5)
                {
                    e.Value = Translation.Translate(LStateKeyword);
                }
                else
                {
                    e.Value = LStateKeyword; 
                }
            }
            else
            {
                // Columns other than GPS, GSM and state keep the grid's default formatting.
                e.FormattingApplied = false;
            }
        }

        // server status image hover event handler
        private void serverStatusImg_MouseHover(object sender, EventArgs e)
        {
            // A new ToolTip is made on each hover, and the previous one is disposed first so only
            // one such tooltip object exists at a time.
            if (FTooltip != null)
            {
                FTooltip.Dispose();
                GC.Collect();
            }
            FTooltip = new ToolTip();
            // The hint key is "serverState_" joined with the image's Tag, so the Tag decides which
            // translated hint appears.
            FTooltip.SetToolTip(serverStatusImg, Translation.Translate("serverState_" + serverStatusImg.Tag, TranslationType.Hint));
        }

        // sql status image hover event handler
        private void sqlStatusImg_MouseHover(object sender, EventArgs e)
        {
            if (FTooltip != null)
            {
                FTooltip.Dispose();
                GC.Collect();
            }
            FTooltip = new ToolTip();
            // Same pattern as the server image, with keys built from "sqlState_" and the SQL
            // image's Tag.
            FTooltip.SetToolTip(sqlStatusImg, Translation.Translate("sqlState_" + sqlStatusImg.Tag, TranslationType.Hint));
        }

        // assigned events grid cell formatting handler
        private void assignedEventsGrd_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Applies the driver grid's state-text rule to the assigned-events grid, reading
            // AssignedDriverStateId and AssignedDriverStateKeyword from the same row.
            if (e.ColumnIndex == this.AssignedDriverState.Index)
            {
                object LStateIdVal = assignedEventsGrd.Rows[e.RowIndex].Cells["AssignedDriverStateId"].Value;
                if (LStateIdVal == null || Convert.IsDBNull(LStateIdVal))
                {
                    e.Value = Translation.Translate("unknown");
                    return;
                }

                int LStateId = Convert.ToInt32(LStateIdVal);

                object LStateKeywordObj = assignedEventsGrd.Rows[e.RowIndex].Cells["AssignedDriverStateKeyword"].Value;
                string LStateKeyword = string.Empty;
                if (LStateKeywordObj != null && !Convert.IsDBNull(LStateKeywordObj))
                {
                    LStateKeyword = LStateKeywordObj.ToString();
                }
                // As in the driver grid, only ids 1 to 5 have their keyword translated.
                if (LStateId >= 1 && LStateId <= 5)
                {
                    e.Value = Translation.Translate(LStateKeyword);
                }
                else
                {
                    e.Value = LStateKeyword;
                }
            }
        }

        // mouse wheel event handler for main form
        private void WindowMain_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel zooms the map only when the pointer position lies inside the map's client
            // rectangle; Zoom receives true for a positive wheel delta and false otherwise.
            if (MainMap.ClientRectangle.Contains(e.Location))
            {
                MainMap.Zoom(e.Delta > 0);
            }
        }

        // mouse wheel event handler for the drivers grid
        private void driverListGrd_MouseWheel(object sender, MouseEventArgs e)
        {
            // Instead of scrolling, the wheel moves the current row one step; the change is made
            // through InvokeThis with the grid.
            if (driverListGrd.DisplayRectangle.Contains(e.Location))
            {
                ManagerClass.InvokeThis(this, driverListGrd, () =>
                    {
                        // With no current row there is nothing to step from.
                        if (driverListGrd.CurrentRow == null)
                        {
                            return;
                        }

                        int LSelectedIndex = driverListGrd.CurrentRow.Index;

                        // A positive delta moves to the row above and any other delta to the row
                        // below; at index 0 an upward step does nothing, and on the last row a
                        // downward step does nothing.
                        if (e.Delta > 0)
                        {
                            // Scrolling up:
                            if (driverListGrd.RowCount > 0 && LSelectedIndex > 0)
                                driverListGrd.CurrentCell = driverListGrd.Rows[LSelectedIndex - 1].Cells[0];
                        }
                        else
                        {
                            // Scrolling down:
                            if (driverListGrd.RowCount > 0 && LSelectedIndex < driverListGrd.RowCount - 1)
                                driverListGrd.CurrentCell = driverListGrd.Rows[LSelectedIndex + 1].Cells[0];
                        }


                    });
            }
        }

        // sets the title of the main window
        private void SetWindowTitle()
        {
            // Each mode maps to one translated title; modes with no case here, such as DrawZone,
            // leave the title as it was.
            switch (ManagerClass.CurrentManagerMode)
            {
                case ManagerMode.Free:
                    this.Text = Translation.Translate("mainTitle_freeMode");
                    break;
                case ManagerMode.DriverSelection:
                    this.Text = Translation.Translate("mainTitle_selectionMode");
                    break;
                case ManagerMode.ZoomToDriver:
                    this.Text = Translation.Translate("mainTitle_driverZoom");
                    break;
                case ManagerMode.ZoomToObject:
                    this.Text = Translation.Translate("mainTitle_objectZoom");
                    break;
                case ManagerMode.ZoomToObjectAndDriver:
                    this.Text = Translation.Translate("mainTitle_driverObjectZoom");
                    break;
            }
        }


        #endregion

        #region Zone management

        // zone mnagement menu item clicked
        private void manageZonesMnu_Click(object sender, EventArgs e)
        {
            // Zone editing starts by switching to DrawZone mode; the zone buttons then act through
            // FZoneManager.
            SetManagerMode(ManagerMode.DrawZone);
        }

        // add new zone clicked
        private void addZoneBtn_Click(object sender, EventArgs e)
        {
            // Adding or deleting a zone does nothing when no zone manager exists.
            if (FZoneManager == null)
            {
                return;
            }
            FZoneManager.AddZone();
        }

        // delete zone clicked
        private void delZoneBtn_Click(object sender, EventArgs e)
        {
            if (FZoneManager == null)
            {
                return;
            }
            FZoneManager.DeleteZone();
        }

        // cancel zone management clicked
        private void cancelZonesBtn_Click(object sender, EventArgs e)
        {
            // Cancelling returns to Free mode without calling SaveZones.
            SetManagerMode(ManagerMode.Free);
        }

        // Save zones clicked
        private void saveZonesBtn_Click(object sender, EventArgs e)
        {
            // Zones are saved only when a zone manager exists, but the mode always returns to Free
            // and ZoneListChanged is always sent, even if nothing was saved.
            if(FZoneManager != null)
            {
                FZoneManager.SaveZones();
            }
            SetManagerMode(ManagerMode.Free);
            ManagerClass.Connection.Send(new ZoneListChanged());
        }

        #endregion

        /// <summary>
        /// Attempts to trigger a refresh on all tables that can be refreshed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refreshMnu_Click(object sender, EventArgs e)
        {
            // The driver, assigned-event and history tables are refreshed in turn, and then a
            // CheckHealth message is sent.
            RefreshActiveDriverTable();
            RefreshAssignedEventsTable();
            RefreshDriverHistory();
            ManagerClass.Connection.Send(new CheckHealth());
        }
        private void assignedEventsGrd_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicking any assigned-event cell enables the set-coordinates button; this handler
            // never disables it.
            setObjectCoordinatesBtn.Enabled = true;
        }
        private void assignedEventsGrd_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click switches to ZoomToObjectAndDriver mode.
            SetManagerMode(ManagerMode.ZoomToObjectAndDriver);
        }

        /// <summary>
        /// Returns the MeldenixObject related to the current event.
        /// </summary>
        /// <returns></returns>
        public MeldenixObject GetMeldenixObject()
        {
            try
            {
                // The connection and command are disposed by the using blocks on every exit,
                // including the early returns below.
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    using (SqlCommand LCommand = new SqlCommand(ManagerClass.Query_GetMeldenixObjectByMeldenixEvent, LConn))
                    {
                        // The event id comes from ManagerClass.EventID, so that value must be set
                        // before this method is called.
                        LCommand.Parameters.AddWithValue("MeldenixEvent", ManagerClass.EventID);
                        // The connection is passed to SQLConnect before ExecuteReader runs.
                        SQLConnect(LConn);
                        using (SqlDataReader LReader = LCommand.ExecuteReader())
                        {
                            // Only the first row returned is read; any further rows are ignored.
                            if (LReader.Read())
                            {
                                MeldenixObject LObject = new MeldenixObject();
                                // Each DBNull column falls back to a default: -1 for the ids, an
                                // empty string for the text fields and 0.0 for the coordinates.
                                LObject.DbId = Convert.IsDBNull(LReader["id"]) ? -1 : Convert.ToInt32(LReader["id"]);
                                LObject.Receiver_Hex = Convert.IsDBNull(LReader["receivernr"]) ? string.Empty : LReader["receivernr"].ToString();
                                LObject.Line_Hex = Convert.IsDBNull(LReader["linenr"]) ? string.Empty : LReader["linenr"].ToString();
                                LObject.ObjectNr_Int = Convert.IsDBNull(LReader["objectid"]) ? -1 : Convert.ToInt32(LReader["objectid"]);
                                LObject.Subgroup_Int = Convert.IsDBNull(LReader["groupid"]) ? -1 : Convert.ToInt32(LReader["groupid"]);
                                LObject.Name = Convert.IsDBNull(LReader["name"]) ? string.Empty : LReader["name"].ToString();
                                LObject.Address = Convert.IsDBNull(LReader["address"]) ? string.Empty : LReader["address"].ToString();
                                LObject.Latitude = Convert.IsDBNull(LReader["latitude"]) ? 0.0 : Convert.ToDouble(LReader["latitude"]);
                                LObject.Longitude = Convert.IsDBNull(LReader["longitude"]) ? 0.0 : Convert.ToDouble(LReader["longitude"]);

                                // do not modify code bellow
                                if (!LObject.IsValid())
                                {
                                    // An object that fails IsValid is logged and null is returned,
                                    // the same result as no row or an exception, so callers cannot
                                    // tell these cases apart.
                                    ManagerClass.DoLog(string.Format("[MAIN][GetMeldenixObject] Object had invalid data."));
                                    return null;
                                }
                                return LObject;
                            }
                        }
                    }
                }
            }
            catch (Exception LExc)
            {
                // Any exception from connecting, querying or converting is logged with its message
                // and then falls through to return null.
                ManagerClass.DoLog("[MAIN][GetMeldenixObject] Exception occured: " + LExc.Message);
            }
            // Reached when the query returns no row or after a logged exception.
            return null;
        }

        private void notesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ManagerClass.DoLog("Opening note managment window.");
            // The notes form is shown modally and disposed when the using block ends.
            using (ManageNotesFrm NotesForm = new ManageNotesFrm())
            {
                // The form's Name is set before TranslateControls runs, and the notes are loaded
                // before the dialog is shown.
                NotesForm.Name = "manageNotesFrm";
                Translation.TranslateControls(NotesForm);
                NotesForm.LoadNotes();
                if (NotesForm.ShowDialog() == DialogResult.OK)
                {
                    ManagerClass.DoLog("Note list managment window closed.");
                }
                else
                {
                    ManagerClass.DoLog("Note list managment window cancelled out.");
                }
                // NoteListChanged is sent whenever the form reports a change, whether it was
                // closed with OK or cancelled.
                if (NotesForm.Changed)
                {
                    ManagerClass.Connection.Send(new NoteListChanged());
                }
            }
        }

        private void zoom01ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // One menu item zooms by +0.1 and the other by -0.1.
            MainMap.ZoomBy(0.1);
        }

        private void zoom01ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MainMap.ZoomBy(-0.1);
        }

        /// <summary>
        /// Holds driver id, event id, meldenix id and note type between the cancel request and
        /// whatever later code acts on it.
        /// </summary>
        private Tuple<int, int, int, GenerateEventNote.NoteType> FEventCancellationDetails;

        /// <summary>
        /// Asks to cancel the selected assigned event; like unassign, the handler only stores
        /// details and sends an ownership request.
        /// </summary>
        private void cancelEventMni_Click(object sender, EventArgs e)
        {
            ManagerClass.DoLog("Clicked on 'cancel event'.");

            if (assignedEventsGrd.SelectedRows.Count == 0)
            {
                MessageBox.Show(Translation.Translate("selectRecord"), Translation.Translate("mustSelect"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ManagerClass.DoLog("No records selected.");
                return;
            }

            // Confirmation is asked before the ids are checked, so a missing id is noticed only
            // after the user answers Yes.
            if (MessageBox.Show(Translation.TranslateText("cancelEventConfirm"), Translation.TranslateText("cancel"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // A missing driver id shows an error dialog and stops, as in the unassign handler.
            object LDriverId = assignedEventsGrd.SelectedRows[0].Cells["DriverID"].Value;
            if (LDriverId == null || Convert.IsDBNull(LDriverId))
            {
                MessageBox.Show(Translation.Translate("failedGetDriverId"), Translation.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ManagerClass.DoLog("Driver id is NULL.");
                return;
            }
            object LEventId = assignedEventsGrd.SelectedRows[0].Cells["EventID"].Value;
            if (LEventId == null || Convert.IsDBNull(LEventId))
            {
                // A missing event or meldenix id exits quietly, without the error dialog used for a
                // missing driver id.
                return;
            }
            object LMeldenixId = assignedEventsGrd.SelectedRows[0].Cells["MeldenixID"].Value;
            if (LMeldenixId == null || Convert.IsDBNull(LMeldenixId))
            {
                return;
            }

            int LDbDriverId = Convert.ToInt32(LDriverId);
            // The stored tuple replaces any earlier one and is set before the request is sent.
            FEventCancellationDetails = new Tuple<int, int, int, GenerateEventNote.NoteType>(
                LDbDriverId, 
                Convert.ToInt32(LEventId), 
                Convert.ToInt32(LMeldenixId),
                GenerateEventNote.NoteType.CancelEvent);
            // take ownership
            ManagerClass.Connection.Send(new OwnershipRequest(LDbDriverId, true, Operation.EventCancellation,
                OwneshipType.Acquire, 0));
        }

    }
}
