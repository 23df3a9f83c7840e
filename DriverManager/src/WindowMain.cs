/*
 * Runs the driver manager's main window: it applies server messages to the window, loads the
 * driver and event tables from the database and handles the operator's clicks, keys and menus.
 * DispatchMessage takes each server message onto the UI thread and routes it by type. The handlers
 * then update the owned-driver collection, the message items, the tables or the map. Each refresh
 * fills a fresh DataTable, binds it, fixes the grid column order and redraws the map markers.
 * Every database access sets the shared SQLStatus flag, which the status timer shows in the status
 * bar. Closing only hides the form, then stops the map, the status timer and the server connection
 * and saves the map position into the settings.
 */
using System;
using System.Collections.Generic;
using GMap;
using External.SelviDex.Messages;
using LanveRix.External.SelviDex.Messages;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Linq;
using DriverManager.Properties;
using Microsoft.SqlServer.Server;
using System.Timers;

namespace DriverManager {
    public partial class WindowMain : Form {

        #region Handlers

        /// <summary>
        /// Handles the server's answer to an ownership request for one driver. The log line is
        /// written on the calling thread and the rest runs through InvokeThis. A denial drops the
        /// driver from FOwnedDrivers and clears its messages. An approval records the driver and
        /// resumes the operation that was waiting on ownership.
        /// </summary>
        public void HandleOwnership(OwnershipRequest AMessage) {
            ManagerClass.DoLog(String.Format("Ownership message received for driver '{0}'. Allowed? - {1}.", AMessage.DriverID, AMessage.OwnershipAllowed));
            ManagerClass.InvokeThis(this, this, () => {
                if (!AMessage.OwnershipAllowed) {
                    if (FOwnedDrivers.Contains(AMessage.DriverID))
                        FOwnedDrivers.Remove(AMessage.DriverID);

                    // Runs before the Release check, so a driver whose ownership is released also
                    // loses all its message items.
                    DeleteAllMessagesFrom(AMessage.DriverID);

                    // A Release is the expected outcome of giving a driver up, so no error dialog
                    // follows it.
                    if (AMessage.RequestType == OwneshipType.Release)
                        return;

                    // Only a refused unassignment or cancellation tells the operator the driver is
                    // taken; a refusal for any other pending operation ends silently.
                    if (AMessage.PendingOperation == Operation.EventUnassignment ||
                        AMessage.PendingOperation == Operation.EventCancellation) {
                        MessageBox.Show(Translator.Translation.Translate("failAssignEvent_driverIsTaken"), 
                            Translator.Translation.Translate("Error"), 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Hand);
                    }
                } else if (AMessage.OwnershipAllowed) {
                    // The Contains check means this handler adds a given driver ID at most once.
                    if (!FOwnedDrivers.Contains(AMessage.DriverID))
                        FOwnedDrivers.Add(AMessage.DriverID);

                    // Ownership is what the pending operation waited for: an unassignment shows
                    // its message and a cancellation cancels the event. Any other operation only
                    // records ownership.
                    if (AMessage.PendingOperation == Operation.EventUnassignment) {
                        DisplayUnassignMessage();
                    } else if (AMessage.PendingOperation == Operation.EventCancellation) {
                        CancelEvent();
                    }
                }
            });
        }

        /// <summary>
        /// Shuts the window's live parts down: map refresh, the owned-driver record and the status
        /// blink timer. It then persists the map view. The closing handler calls it before the
        /// connection is stopped.
        /// </summary>
        public void Stop() {
            MainMap.EnabledMapRefresh = false;
            FOwnedDrivers.Clear();
            StopStatusTimer();

            // The map's own SaveLocation runs only in Free mode. The settings below are written in
            // every mode.
            if (ManagerClass.CurrentManagerMode == ManagerMode.Free)
                MainMap.SaveLocation();

            // The view current at this moment becomes the stored latitude, longitude and zoom, and
            // SaveSettings writes them out, so the last view before stopping is the one kept.
            double lat, lng, zoom;
            MainMap.GetCurrentLocation(out lat, out lng, out zoom);
            ManagerClass.DoLog(String.Format("[MAP] Current map positions {0}:{1} and zoom level is {2}", lat, lng, zoom));
            ManagerClass.Settings.Settings.MapLatitude = lat;
            ManagerClass.Settings.Settings.MapLongitude = lng;
            ManagerClass.Settings.Settings.MapZoom = zoom;
            ManagerClass.Settings.SaveSettings();
        }

        /// <summary>
        /// A cancelled state request removes every message item of that driver, on the UI thread.
        /// </summary>
        public void HandleCancelStateRequest(CancelStateRequest AMessage) {
            ManagerClass.InvokeThis(this, this, () => {
                DeleteAllMessagesFrom(AMessage.DriverID);
            });
        }

        /// <summary>
        /// Only repaints the driver grid with the data it already holds; nothing is reloaded. The
        /// invoke targets the grid control itself.
        /// </summary>
        public void ActiveDriverListVisualRefresh() {
            ManagerClass.InvokeThis(this, driverListGrd, () => {
                driverListGrd.Refresh();
            });
        }

        /// <summary>
        /// Each check runs on the calling thread, and a failing check logs and returns without
        /// touching the map. Only a request that passes all three is marshalled to the UI thread,
        /// where the map applies and saves it.
        /// </summary>
        public void SetMapLocation(double ALatitude, double ALongitude, double AZoom) {
            if (MainMap == null) {
                ManagerClass.DoLog(String.Format("[MAP] Cannot set map location. The object is not initialized."));
                return;
            }

            // Only both values at exactly zero are rejected. Latitude 0 with longitude 15.2
            // passes.
            if (ALatitude == 0d && ALongitude == 0d) {
                ManagerClass.DoLog(String.Format("[MAP] Cannot set map locaton. Latitude and longitude are pointing to 0.0"));
                return;
            }

            // A zoom of exactly 0 is refused even when the coordinates are valid.
            if (AZoom == 0d) {
                ManagerClass.DoLog(String.Format("[MAP] Cannot set map location. Zoom level is 0"));
                return;
            }

            ManagerClass.DoLog(String.Format("[MAP] Setting map location to {0}:{1} and zoom level {2}.", ALatitude, ALongitude, AZoom));
            ManagerClass.InvokeThis(this, this, () => {
                MainMap.ApplyLocationAndSave(ALatitude, ALongitude, AZoom);
            });
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Opens a connection and records the outcome in SQLStatus, the flag the status timer turns
        /// into the database icon. On failure it logs and rethrows, so every caller still needs its
        /// own catch, and those catches log the error a second time.
        /// </summary>
        private void SQLConnect(SqlConnection AConnection) {
            try {
                AConnection.Open();
                SQLStatus = true;
            } catch (Exception e) {
                SQLStatus = false;
                ManagerClass.DoLog("Error occured while trying to connect to SQL server. " + e.Message);
                // A bare throw keeps the original exception and stack trace for the caller's
                // handler.
                throw;
            }
        }

        /// <summary>
        /// Stops the blink timer and drops the reference. The null check makes a second call, for
        /// example from a later Stop, do nothing.
        /// </summary>
        private void StopStatusTimer() {
            if (FStatusTimer == null)
                return;

            FStatusTimer.Stop();
            FStatusTimer = null;
        }

        /// <summary>
        /// Runs once per status timer tick. Every read and write of the labels and images happens
        /// inside InvokeThis on the window.
        /// </summary>
        private void StatusTimer_Elapsed(object sender, ElapsedEventArgs e) {
            ManagerClass.InvokeThis(this, this, () => {
                // Tags act as a small state machine: a label's bool Tag says whether the link
                // works, and the image's int Tag holds 2 for good or toggles 0 and 1 while it is
                // down, so each tick swaps between the two "lost" images and makes the icon blink.
                // Both Tags must already hold a bool and an int before the first tick, or these
                // casts throw. The database label follows SQLStatus, the state the last database
                // access left.
                sqlStatusLab.Tag = SQLStatus;
                bool serverWorking = (bool)serverStatusLab.Tag;
                bool sqlWorking = (bool)sqlStatusLab.Tag;

                int serverStatus = (int)serverStatusImg.Tag;
                int sqlStatus = (int)sqlStatusImg.Tag;

                // Example while the server link is down: an image Tag of 0 becomes 1, showing the
                // second lost image, and on the next tick 1 becomes 0, showing the first. A
                // working link pins the Tag at 2.
                if (serverWorking) {
                    serverStatusImg.Tag = 2;
                } else {
                    if (serverStatus == 0)
                        serverStatusImg.Tag = 1;
                    else
                        serverStatusImg.Tag = 0;
                }

                if (sqlWorking) {
                    sqlStatusImg.Tag = 2;
                } else {
                    if (sqlStatus == 0)
                        sqlStatusImg.Tag = 1;
                    else
                        sqlStatusImg.Tag = 0;
                }

                // The image is only replaced when the Tag changed on this tick. A link that stays
                // good keeps its picture without reloading the resource each time.
                if (serverStatus != (int)serverStatusImg.Tag) {
                    switch ((int)serverStatusImg.Tag) {
                        case 0:
                            serverStatusImg.Image = Resources.connection_lost_1;
                            break;
                        case 1:
                            serverStatusImg.Image = Resources.connection_lost_2;
                            break;
                        case 2:
                            serverStatusImg.Image = Resources.connection_good;
                            break;
                        default:
                            serverStatusImg.Image = Resources.connection_lost_1;
                            break;
                    }
                }

                // Same swap for the database icon, driven by the Tag that SQLStatus set at the top
                // of this tick.
                if (sqlStatus != (int)sqlStatusImg.Tag) {
                    switch ((int)sqlStatusImg.Tag) {
                        case 0:
                            sqlStatusImg.Image = Resources.connection_lost_1;
                            break;
                        case 1:
                            sqlStatusImg.Image = Resources.connection_lost_2;
                            break;
                        case 2:
                            sqlStatusImg.Image = Resources.connection_good;
                            break;
                        default:
                            sqlStatusImg.Image = Resources.connection_lost_1;
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Refreshes the active-driver view in three stages, each with its own error handling. It
        /// first frees drivers whose event no longer exists. It then loads, filters, binds, sorts
        /// and maps the driver list. Last it fixes the column order and reloads the pending events
        /// of the selected driver. A failure in one stage is logged and the next still runs.
        /// </summary>
        private void RefreshActiveDriverTable_() {
            var cleared = 0;

            ManagerClass.DoLog("Setting drivers free if they no longer have a valid event.");
            try {
                using (var Connection = new SqlConnection(ManagerClass.GConnectionString)) {
                    // The left joins match a driver row whose EventID points either to no
                    // NavigatorEvents row or to one whose MeldenixEventId has no row in events.
                    // Both cases leave DE.id NULL, so such a driver gets EventID NULL and State 1.
                    using (var command = new SqlCommand("update ND\r\n"
                      + "  set ND.EventID = NULL,\r\n"
                      + "        ND.State = 1\r\n"
                      + "  from davp.dbo.NavigatorDrivers ND\r\n"
                      + "  left join davp.dbo.NavigatorEvents NE on NE.id = ND.EventID\r\n"
                      + "  left join davp.dbo.events DE on DE.id = NE.MeldenixEventId\r\n"
                      + "  where DE.id IS NULL and ND.EventID IS NOT NULL", Connection)) {
                        SQLConnect(Connection);
                        // ExecuteNonQuery returns the number of freed drivers, and that count
                        // decides the broadcast at the end of the method.
                        cleared = command.ExecuteNonQuery();
                        ManagerClass.DoLog(String.Format("{0} drivers freed.", cleared));
                    }
                }
            } catch (Exception e) {
                // A failed update leaves cleared at 0, so no DriverListChanged goes out. The list
                // load below still runs.
                ManagerClass.DoLog(String.Format("Error while trying to set drivers free. {0}.", e.Message));
            }

            ManagerClass.DoLog(String.Format("Refreshing active driver list. SQL [{0}].", SQLStatus));
            try {
                using (SqlDataAdapter adapter = new SqlDataAdapter(ManagerClass.GQuery_LoadActiveDriverList, ManagerClass.GConnectionString)) {
                    // A new table is created for every refresh, and the DriverGPSChanged handler
                    // in DispatchMessage looks up drivers in whatever FActiveDrivers holds.
                    FActiveDrivers = new DataTable();
                    try {
                        // A failed fill sets SQLStatus false and rethrows to the outer catch.
                        // Binding, sorting and marker drawing are then skipped, and the grid keeps
                        // its previous data source.
                        adapter.Fill(FActiveDrivers);
                        SQLStatus = true;
                    } catch {
                        SQLStatus = false;
                        throw;
                    }

                    // Walking from the last row down means RemoveAt never shifts a row still
                    // waiting to be checked. Rows whose id ManagerClass.HasDriver rejects leave
                    // the table before it is bound and drawn.
                    for (int i = FActiveDrivers.Rows.Count - 1; i > -1; i--) {
                        if (!ManagerClass.HasDriver(Convert.ToInt32(FActiveDrivers.Rows[i]["id"]))) {
                            FActiveDrivers.Rows.RemoveAt(i);
                        }
                    }

                    ActiveDriversBds.DataSource = FActiveDrivers;

                    // Region IDs are kept as a semicolon-delimited string. With EventRegionID 7
                    // the key is ";7;": ";7;" alone gives priority 2, ";3;7;" gives 1 and ";3;17;"
                    // gives 0. The delimiters keep 7 from matching 17.
                    if (ManagerClass.EventRegionID > -1 && ManagerClass.CurrentManagerMode == ManagerMode.DriverSelection) {
                        string matchString = ';' + ManagerClass.EventRegionID.ToString() + ';';
                        bool hasHigherPriority = false;
                        foreach (DataRow row in FActiveDrivers.Rows) {
                            // A database NULL arrives as DBNull, which is not null. Its ToString
                            // is empty, so such a row ends up with priority 0.
                            if (row["DriverRegionID"] != null) {
                                if (row["DriverRegionID"].ToString().Equals(matchString)) {
                                    row["DriverPriority"] = "2";
                                    hasHigherPriority = true;
                                } else if (row["DriverRegionID"].ToString().Contains(matchString)) {
                                    row["DriverPriority"] = "1";
                                    hasHigherPriority = true;
                                } else {
                                    row["DriverPriority"] = "0";
                                }
                            }
                        }

                        // DriverPriority leads the sort only when at least one driver matched the
                        // event's region. Otherwise the order is the same as selection mode
                        // without a region.
                        if (hasHigherPriority) {
                            ActiveDriversBds.Sort = "DriverPriority DESC, StatePriority DESC, DriverName";
                        } else {
                            ActiveDriversBds.Sort = "StatePriority DESC, DriverName";
                        }
                    } else if (ManagerClass.CurrentManagerMode == ManagerMode.DriverSelection) {
                        ActiveDriversBds.Sort = "StatePriority DESC, DriverName";
                    } else {
                        ActiveDriversBds.Sort = "DriverName";
                    }

                    // Markers come from the filtered table, so drivers removed above get no
                    // marker. The configured inactive time is passed along with them.
                    MainMap.DrawDriverMarkers(FActiveDrivers, ManagerClass.Settings.Settings.InactiveTime);
                }
            } catch (Exception e) {
                ManagerClass.DoLog("Error occured while trying to refresh active drivers: " + e.Message);
            }

            // The order is reapplied after every refresh, even a failed one. Each named column
            // must exist in the grid, because the indexer returns null for an unknown name.
            driverListGrd.Columns["DriverName"].DisplayIndex = 0;
            driverListGrd.Columns["DriverState"].DisplayIndex = 1;
            driverListGrd.Columns["DriverRegion"].DisplayIndex = 2;
            driverListGrd.Columns["Speed"].DisplayIndex = 3;
            driverListGrd.Columns["DriverGSMImage"].DisplayIndex = 4;
            driverListGrd.Columns["DriverGPSImage"].DisplayIndex = 5;

            // Pending events belong to the selected driver row, so they load after the list is
            // rebound and sorted.
            LoadPendingEvents();

            if (cleared > 0) {
                // This is a sort of hack. In order to properly update the Drivers' values, I send another
                // DriverList changed request, so each instance of this app has updated driver list.
                Thread.Sleep(1000);
                ManagerClass.Connection.Send(new DriverListChanged());
            }
        }

        /// <summary>
        /// Reloads the assigned events, binds them and redraws the object markers, then fixes the
        /// grid column order. A failed load is only logged, and the column order and mode check
        /// below still run.
        /// </summary>
        private void RefreshAssignedEventsTable_() {
            ManagerClass.DoLog(String.Format("Refreshing assigned event list. SQL [{0}].", SQLStatus));
            try {
                using (SqlDataAdapter adapter = new SqlDataAdapter(ManagerClass.Query_LoadAssignedEvents, ManagerClass.GConnectionString)) {
                    FAssignedEvents = new DataTable();
                    try {
                        adapter.Fill(FAssignedEvents);
                        SQLStatus = true;
                    } catch {
                        SQLStatus = false;
                        throw;
                    }
                    AssignedEventsBds.DataSource = FAssignedEvents;
                    MainMap.DrawObjectMarkers(FAssignedEvents);
                    // This method only ever disables the coordinates button. It is never turned
                    // back on here.
                    if (FAssignedEvents.Rows.Count == 0) {
                        setObjectCoordinatesBtn.Enabled = false;
                    }
                }
            } catch (Exception e) {
                ManagerClass.DoLog("Error occured while trying to refresh Assigned events: " + e.Message);
            }

            assignedEventsGrd.Columns["EventTime"].DisplayIndex = 0;
            assignedEventsGrd.Columns["ObjectID"].DisplayIndex = 1;
            assignedEventsGrd.Columns["ObjectName"].DisplayIndex = 2;
            assignedEventsGrd.Columns["ObjectAddress"].DisplayIndex = 3;
            assignedEventsGrd.Columns["EventName"].DisplayIndex = 4;
            assignedEventsGrd.Columns["AssignedDriverName"].DisplayIndex = 5;
            assignedEventsGrd.Columns["AssignedDriverState"].DisplayIndex = 6;

            // Zooming to an object and driver needs an assigned event. When the refreshed table
            // has no rows, the window drops back to Free mode.
            if (ManagerClass.CurrentManagerMode == ManagerMode.ZoomToObjectAndDriver &&
                FAssignedEvents.Rows.Count == 0)
                SetManagerMode(ManagerMode.Free);
        }

        /// <summary>
        /// Loads the pending events of the driver selected in the driver grid. With no selection, a
        /// blank ID or one that is not an integer, the pending grid is cleared and the method
        /// returns before the column reordering at its end.
        /// </summary>
        private void LoadPendingEvents() {
            ManagerClass.DoLog(String.Format("Refreshing pending event list. SQL [{0}].", SQLStatus));
            try {
                if (driverListGrd.SelectedRows.Count == 0) {
                    pendingEventsGrd.Rows.Clear();
                    return;
                }
                
                // A null cell value throws here, and the exception ends in the catch below, which
                // logs it and reorders the columns.
                string DriverId = driverListGrd.SelectedRows[0].Cells["ID"].Value.ToString();
                if (string.IsNullOrWhiteSpace(DriverId)) {
                    pendingEventsGrd.Rows.Clear();
                    return;
                }

                int driverIdValue;
                // The ID is parsed to an int and written back from that int, so only an integer's
                // text reaches the query string.
                if (!int.TryParse(DriverId, out driverIdValue)) {
                    pendingEventsGrd.Rows.Clear();
                    return;
                }

                // Every "<driverId>" in the stored query becomes the parsed value, for example
                // "42" for driver 42.
                string Query_LoadPendingEvents = ManagerClass.Query_LoadPendingEvents.Replace("<driverId>", driverIdValue.ToString());

                using (SqlDataAdapter adapter = new SqlDataAdapter(Query_LoadPendingEvents, ManagerClass.GConnectionString)) {
                    FPendingEvents = new DataTable();
                    try {
                        adapter.Fill(FPendingEvents);
                        SQLStatus = true;
                    } catch {
                        SQLStatus = false;
                        throw;
                    }
                    FPendingEventsBinder.DataSource = FPendingEvents;
                }
            } catch (Exception e) {
                ManagerClass.DoLog("Error occured while trying to refresh pending events: " + e.Message);
            }

            pendingEventsGrd.Columns["PendingEventTime"].DisplayIndex = 0;
            pendingEventsGrd.Columns["PendingObjectID"].DisplayIndex = 1;
            pendingEventsGrd.Columns["PendingObjectName"].DisplayIndex = 2;
            pendingEventsGrd.Columns["PendingObjectAddress"].DisplayIndex = 3;
            pendingEventsGrd.Columns["PendingEventName"].DisplayIndex = 4;
        }

        /// <summary>
        /// Checks in the database that the current event may be assigned to this driver. Both IDs
        /// must be 1 or more. The event must exist, and the driver must not already hold it. Each
        /// failed check shows its own dialog and returns false. Any exception, including a failed
        /// connection, is logged and also returns false, without a dialog.
        /// </summary>
        private bool CanAssignEvent(int ADriverID) {
            var meldenixEventId = ManagerClass.EventID;

            if (meldenixEventId < 1 || ADriverID < 1)
                return false;
                            
            try {
                using (SqlConnection connection = new SqlConnection(ManagerClass.GConnectionString)) {
                    SQLConnect(connection);
                    try {

                        using (SqlCommand command = new SqlCommand()) {
                            command.Connection = connection;
                            try {
                                command.CommandText = ManagerClass.Query_CheckIfMeldenixEventExists;
                                command.Parameters.AddWithValue("EventId", meldenixEventId);
                                var exists = command.ExecuteScalar();
                                if (exists == null || Convert.IsDBNull(exists)) {
                                    MessageBox.Show(Translator.Translation.Translate("failAssignEvent_notAvailable"), 
                                        Translator.Translation.Translate("Error"), 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Hand);
                                    return false;
                                }

                                // The same command is reused for the second query, so the first
                                // query's parameter is cleared before the new ones are added.
                                command.Parameters.Clear();
                                command.CommandText = ManagerClass.Query_GetIdOfAssignedDriverEvent;
                                command.Parameters.AddWithValue("NavigatorDriver", ADriverID);
                                command.Parameters.AddWithValue("NavigatorEvent", meldenixEventId);
                                
                                var ndEventId = command.ExecuteScalar();
                                if (ndEventId != null && !Convert.IsDBNull(ndEventId)) {
                                    MessageBox.Show(Translator.Translation.Translate("failAssignEvent_alreadyAssigned"),
                                        Translator.Translation.Translate("Error"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                                    return false;
                                }
                            } catch {
                                throw;
                            }
                        }
                    } finally {
                        // The finally block closes the connection on every exit, including the
                        // early returns after the dialogs.
                        connection.Close();
                    }
                }
            } catch (Exception e) {
                ManagerClass.DoLog("Error occured while trying to assign event: " + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends an assignment for the current event to the server with only the ID range checks
        /// and no database checks. True means the message was sent, not that the server accepted
        /// it.
        /// </summary>
        private bool AssignDriverForCurrentEvent(int ADriverID) {
            if (ManagerClass.EventID < 1 ||
                ADriverID < 1) {
                return false;
            }

            ManagerClass.Connection.Send(new AssignEvent(ADriverID, ManagerClass.EventID));
            
            return true;
        }

        #endregion

        #region Events

        private void driverListGrd_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            // Double-click has two meanings: in driver selection with an open event it assigns the
            // event to the clicked driver, in free or driver zoom mode it centres the map on the
            // selected driver. A double-click on the header (row -1) assigns nothing.
            if (ManagerClass.CurrentManagerMode == ManagerMode.DriverSelection && ManagerClass.EventID > 0 && e.RowIndex >= 0) {
                ManagerClass.DoLog("Trying to assign an event.");
                // The driver comes from the clicked row index, not from the selection, which lets
                // the assign button pass the selected row's index through this same handler.
                int driverId = Convert.ToInt32(driverListGrd.Rows[e.RowIndex].Cells["ID"].Value);
                string driverName = driverListGrd.Rows[e.RowIndex].Cells["DriverName"].Value.ToString();

                ManagerClass.DoLog(String.Format("Trying to assign event to driver '{0}' with ID of '{1}'.", driverName, driverId));

                // A failed check puts the window back into driver-selection mode so the operator
                // can pick another driver.
                if (CanAssignEvent(driverId)) {
                    var assignEvent = new AssignEvent(driverId, ManagerClass.EventID);

                    // Only the server is notified here; the result comes back as an AssignEvent
                    // message through DispatchMessage.
                    ManagerClass.Connection.Send(assignEvent);
                    ManagerClass.DoLog("Server notified about event assignment.");
                } else {
                    ManagerClass.DoLog("Failed to assign event.");
                    SetManagerMode(ManagerMode.DriverSelection);
                }
            } else if (ManagerClass.CurrentManagerMode == ManagerMode.Free ||
                ManagerClass.CurrentManagerMode == ManagerMode.ZoomToDriver) {
                if (driverListGrd.SelectedRows.Count == 0)
                    return;

                int id = Convert.ToInt32(driverListGrd.SelectedRows[0].Cells["ID"].Value);

                ManagerClass.DoLog(String.Format("Centering selected driver {0}.", id));
                // This branch ignores the clicked row and uses the first selected row. With no
                // selection it does nothing.
                MainMap.PanToDriver(id);
            }
        }

        private void WindowMain_Shown(object sender, EventArgs e) {
            ManagerClass.DoLog(String.Format("Window opened by user {0}. Current event ID is {1}. Current region ID is {2}.", ManagerClass.UserID, ManagerClass.EventID, ManagerClass.EventRegionID));
        }
        /// <summary>
        /// Cancels the close, so the form is only hidden and can be shown again. The steps then run
        /// in a set order: cancel any open event, dispose the connection if it is connected, stop
        /// the map and timer, delete all messages, and finally stop the connection.
        /// </summary>
        private void WindowMain_FormClosing(object sender, FormClosingEventArgs e) {
            e.Cancel = true;

            ManagerClass.DoLog("Hiding Driver manager window.");
            Hide();

            // Any EventID other than -1 raises EventCancelled with the stored Sender and that ID.
            if (ManagerClass.EventID != -1) {
                ManagerClass.DoLog("Calling event cancelled event.");
                ManagerClass.DoLog(String.Format("Sender pointer is : {0}", ManagerClass.Sender));
                ManagerClass.InvokeThis(this, this, () => ManagerClass.EventCancelled(ManagerClass.Sender, ManagerClass.EventID));
            }

            if (ManagerClass.Connection != null && ManagerClass.Connection.Connected)
                ManagerClass.Connection.Dispose();

            Stop();
            DeleteAllMessages();

            // Stop runs even when the connection was not connected and so was not disposed above.
            ManagerClass.Connection.Stop();
        }

        #endregion

        #region Dispatchers

        /// <summary>
        /// Routes each message from the server to its handler on the UI thread. GPS positions move
        /// only the drivers the table lists.
        /// </summary>
        private void DispatchMessage(LanveRix.RPC.RPCMessage AMessage) {
            ManagerClass.InvokeThis(this, this, () => {
                if (AMessage is OwnershipRequest)
                    HandleOwnership((OwnershipRequest)AMessage);
                else if (AMessage is CancelStateRequest)
                    HandleCancelStateRequest((CancelStateRequest)AMessage);
                else if (AMessage is Feature_MaxDrivers) {
                    // The active driver table is reloaded straight after the driver-count feature
                    // message is handled.
                    HandleDriverCount((Feature_MaxDrivers)AMessage);
                    RefreshActiveDriverTable();
                } else if (AMessage is AssignEvent)
                    HandleAssignEvent((AssignEvent)AMessage);
                else if (AMessage is SetObjectCoordinatesResponse)
                    HandleObjectCoorinatesResponse((SetObjectCoordinatesResponse)AMessage);
                else if (AMessage is RPCDriverStateChanged)
                    ConfirmFinishState((RPCDriverStateChanged)AMessage);
                else if (AMessage is StateRequest)
                    DisplayMessage((StateRequest)AMessage, MessageType.StateChange);
                else if (AMessage is StateTimeout)
                    DisplayMessage((StateTimeout)AMessage, MessageType.Timeout);
                else if (AMessage is RPCConfirmFinish)
                    DisplayMessage((RPCConfirmFinish)AMessage, MessageType.FinishEvent);
                else if (AMessage is DriverGPSChanged) {
                    DriverGPSChanged LGPS = (DriverGPSChanged)AMessage;
                    // Drivers are matched on the table's ID column. A driver filtered out of the
                    // table, or a message without a location, gives no match and the update is
                    // dropped.
                    DataRow LDriver = FActiveDrivers.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r["ID"]) == LGPS.DriverID);
                    if (LDriver == null || LGPS.NewLocation == null)
                        return;
                    // The driver's StatePriority from the table is passed in with the new
                    // position. The same position is then added to the driver's history within the
                    // map's MaxHistoryTime.
                    MainMap.UpdateDriverMarker(LGPS.DriverID, Convert.ToInt32(LDriver["StatePriority"]), LGPS.NewLocation.Latitude, LGPS.NewLocation.Longitude, LGPS.DriverName, LGPS.NewLocation.Speed);
                    MainMap.UpdateDriverHistory(LGPS.DriverID, LGPS.NewLocation.TimeStamp, LGPS.NewLocation.Latitude, LGPS.NewLocation.Longitude, MainMap.MaxHistoryTime);
                } else if (AMessage is DriverListChanged || AMessage is StateListChanged) {
                    // The assigned events show the drivers' names and states too.
                    RefreshActiveDriverTable();
                    RefreshAssignedEventsTable();
                } else if (AMessage is ZoneListChanged && ManagerClass.CurrentManagerMode == ManagerMode.DrawZone)
                    SetManagerMode(ManagerMode.DrawZone);
            });
        }

        /// <summary>
        /// Acts only on a driver's change to the Finish state and asks the operator to confirm it.
        /// The question runs on a new thread started here, so this method returns while the box is
        /// still open. A yes releases the driver and finishes the event once no other driver holds
        /// it. A no reports the Error state for the driver back to the server.
        /// </summary>
        public void ConfirmFinishState(RPCDriverStateChanged AMessage) {
            if (AMessage.StateID != (int)ExtendedState.Finish) {
                return;
            }

            Thread thr = new Thread(() => {
                ManagerClass.DoLog("Requesting operator to confirm event finish.");
                DialogResult result = MessageBox.Show(Translator.Translation.Translate("allowFinishEvent"), Translator.Translation.Translate("Allow?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes) {
                    ManagerClass.DoLog("Finish confirmed");

                    var Connection = new SqlConnection();
                    try {
                        Connection.ConnectionString = ManagerClass.GConnectionString;
                        SQLConnect(Connection);
                        try {
                            SqlCommand query = new SqlCommand(ManagerClass.Query_GetMeldenixEventIdByDriverEvent);
                            query.Parameters.AddWithValue("NavigatorDriver", AMessage.DriverID);
                            query.Connection = Connection;
                            object EventId = query.ExecuteScalar();
                            // When no event is found for the driver, the finish stops after
                            // logging: ownership is not released and nothing is raised.
                            if (EventId == null || Convert.IsDBNull(EventId)) {
                                ManagerClass.DoLog("Unable to complete event finish because EventID is null");
                                return;
                            }

                            ManagerClass.DoLog(String.Format("Sender pointer is : {0}", ManagerClass.Sender));
                            // The release, the remaining-driver count and the EventFinished call
                            // run on the UI thread. The count reuses the same command and
                            // connection.
                            ManagerClass.InvokeThis(this, this, () => {
                                if (FOwnedDrivers.Contains(AMessage.DriverID))
                                    FOwnedDrivers.Remove(AMessage.DriverID);

                                ManagerClass.DoLog("Sending driver ownership Release request.");
                                ManagerClass.Connection.Send(new OwnershipRequest(AMessage.DriverID, false, Operation.EventUnassignment, OwneshipType.Release, AMessage.StateID));

                                query.CommandText = ManagerClass.Query_GetDriverCountForMeldenixEvent;
                                query.Parameters.Clear();
                                query.Parameters.AddWithValue("driver", AMessage.DriverID);
                                query.Parameters.AddWithValue("meldenixEvent", EventId);
                                object DriversLeft = query.ExecuteScalar();
                                // Example: a count of 2 logs that two drivers are still assigned
                                // and returns, so the event stays open. A count of 0, a NULL or no
                                // row at all lets the event finish.
                                if (DriversLeft != null && !Convert.IsDBNull(DriversLeft) && Convert.ToInt32(DriversLeft) > 0) {
                                    ManagerClass.DoLog(String.Format("There are {0} drivers currently assigned to this event so it will not be finished yet.", Convert.ToInt32(DriversLeft)));
                                    return;
                                }

                                // EventFinished is only raised when a handler is attached. It
                                // receives the event ID the first query found.
                                if (ManagerClass.EventFinished != null)
                                    ManagerClass.EventFinished(ManagerClass.Sender, Convert.ToInt32(EventId));
                            });
                        } finally {
                            Connection.Close();
                        }
                    } catch (Exception e) {
                        ManagerClass.DoLog(String.Format("Error while finishing the event. {0}.", e.Message));
                    }
                } else {
                    ManagerClass.DoLog("Finishing was rejected.");
                    // A rejected finish is answered with an Error state change for the same
                    // driver, sent to the server.
                    ManagerClass.Connection.Send(new RPCDriverStateChanged(AMessage.DriverID, (int)ExtendedState.Error, AMessage.DriverName));
                }
            });
            thr.Start();
        }

        #endregion

        /// <summary>
        /// ESC leaves the two modes tied to a task and restores the map view stored before them. In
        /// any other mode the key does nothing.
        /// </summary>
        private void WindowMain_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                ManagerClass.DoLog("[MAIN] ESC button pressed.");

                // The event ID is read before SetManagerMode runs, so EventCancelled receives the
                // event that was open when ESC was pressed.
                int CurrentEvent = ManagerClass.EventID;
                if (ManagerClass.CurrentManagerMode == ManagerMode.DriverSelection) {
                    ManagerClass.DoLog("[MAIN] Cancelling from driver selection mode.");
                    SetManagerMode(ManagerMode.Free);
                    MainMap.RestoreLocation();
                    ManagerClass.DoLog(String.Format("Sender pointer is : {0}", ManagerClass.Sender));
                    ManagerClass.InvokeThis(this, this, () => ManagerClass.EventCancelled(ManagerClass.Sender, CurrentEvent));
                } else if (ManagerClass.CurrentManagerMode == ManagerMode.ZoomToObjectAndDriver) {
                    ManagerClass.DoLog("[MAIN] Cancelling from object and driver zoom mode.");
                    SetManagerMode(ManagerMode.Free);
                    MainMap.RestoreLocation();
                }
            }
        }
        /// <summary>
        /// Edits a copy of the settings, so Cancel leaves the live settings untouched. On OK, each
        /// group is compared with the copy, the copy replaces and saves the settings, and then only
        /// the changed parts are applied and refreshed.
        /// </summary>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e) {
            ManagerClass.DoLog("Opening settings window.");

            using (SettingsFrm SettingForm = new SettingsFrm()) {
                Translator.Translation.TranslateControls(SettingForm);
                ManagerConfig ConfigClone = (ManagerConfig)ManagerClass.Settings.Settings.Copy();

                SettingForm.SetDataSource(ConfigClone);
                if (SettingForm.ShowDialog() == DialogResult.OK) {
                    // All change flags are computed before the live settings are replaced below.
                    // After the replacement every comparison would find the values equal.
                    bool inactiveModified = ManagerClass.Settings.Settings.InactiveTime != ConfigClone.InactiveTime;
                    bool historyModified = ManagerClass.Settings.Settings.HistoryTime != ConfigClone.HistoryTime;
                    bool serverModified = !ManagerClass.Settings.Settings.ServerIP.Equals(ConfigClone.ServerIP) || ManagerClass.Settings.Settings.ServerPort != ConfigClone.ServerPort;
                    bool databaseModified = !ManagerClass.Settings.Settings.SQLServer.Equals(ConfigClone.SQLServer) || !ManagerClass.Settings.Settings.SQLPassword.Equals(ConfigClone.SQLPassword) || !ManagerClass.Settings.Settings.SQLUserName.Equals(ConfigClone.SQLUserName);
                    bool languageModified = !ManagerClass.Settings.Settings.Language.Equals(ConfigClone.Language);
                    bool tooltipModified = ManagerClass.Settings.Settings.ShowDriverTooltip != ConfigClone.ShowDriverTooltip || ManagerClass.Settings.Settings.ShowObjectTooltip != ConfigClone.ShowObjectTooltip || !ManagerClass.IsEqual(ManagerClass.Settings.Settings.DriverTooltipElements, ConfigClone.DriverTooltipElements) || !ManagerClass.IsEqual(ManagerClass.Settings.Settings.ObjectTooltipElements, ConfigClone.ObjectTooltipElements);
                    bool modifyVisibleTablesRequired = false;
                    bool modifyAssignedEventsRequired = false;
                    bool modifyVisibleMapRequired = false;
                    bool providerModified = ManagerClass.Settings.Settings.MapProviderIndex != ConfigClone.MapProviderIndex;

                    ManagerClass.Settings.Settings = (ManagerConfig)ConfigClone.Copy();
                    ManagerClass.Settings.SaveSettings();

                    if (databaseModified)
                        ManagerClass.BuildConnectionString();

                    // A new server address or port stops and disconnects the current connection,
                    // then connects to the new endpoint.
                    if (serverModified) {
                        ManagerClass.Connection.Stop();
                        ManagerClass.Connection.Disconnect();
                        ManagerClass.Connection.Connect(ConfigClone.ServerIP, ConfigClone.ServerPort);
                    }

                    if (languageModified) {
                        Translator.Translation.LoadTranslationFor(ConfigClone.Language);
                        Translator.Translation.TranslateControls(this);
                        ManagerClass.InvokeThis(this, this, () => {
                            driverListGrd.Refresh();
                        });
                    }

                    if (historyModified) {
                        MainMap.MaxHistoryTime = ConfigClone.HistoryTime;
                        modifyVisibleMapRequired = true;
                    }

                    if (inactiveModified) {
                        MainMap.MaxInactiveTime = ConfigClone.InactiveTime;
                        modifyVisibleTablesRequired = true;
                    }

                    // SQLStatus still reflects the last database access, made with the old
                    // connection string. The tables and the map reload only if that access
                    // succeeded.
                    if (databaseModified && SQLStatus) {
                        modifyVisibleTablesRequired = true;
                        modifyVisibleMapRequired = true;
                        modifyAssignedEventsRequired = true;
                    }

                    if (tooltipModified) {
                        modifyAssignedEventsRequired = true;
                    }

                    if (providerModified) {
                        MainMap.SetProvider();
                    }

                    // Refreshes run in a set order: driver table, assigned events, driver history,
                    // and finally the current mode is applied again after a database change.
                    if (modifyVisibleTablesRequired)
                        RefreshActiveDriverTable();

                    if (modifyAssignedEventsRequired)
                        RefreshAssignedEventsTable();

                    if (modifyVisibleMapRequired)
                        RefreshDriverHistory();

                    if (databaseModified && SQLStatus)
                        SetManagerMode(ManagerClass.CurrentManagerMode);

                    ManagerClass.DoLog("New settings saved.");
                } else
                    ManagerClass.DoLog("Cancelled out from settings form.");
            }
        }

        /// <summary>
        /// Goes through the same hide-and-stop path as closing the window. The arguments passed in
        /// are built here, and Close is never called, so the form stays alive.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e) {
            ManagerClass.DoLog("Closing manager using Close menu.");
            WindowMain_FormClosing(null, new FormClosingEventArgs(CloseReason.None, false));
        }

        /// <summary>
        /// Keeps one message item per state and driver pair. A new item is wired to the removal,
        /// panel, click and ownership handlers. Allow and deny handlers are attached only for state
        /// changes and finish confirmations, so a timeout item has none. A repeated message
        /// replaces the content of the existing item.
        /// </summary>
        private void DisplayMessage(CommonMessage AMessage, MessageType AType) {
            var item = GetMessage(AMessage.StateID, AMessage.DriverID);
            if (item == null) {
                item = new UserMessageItem(AType, this);
                item.OnDisposeMessage += RemoveMessage;
                item.OnMessageHide += AddToMessagePanel;
                item.OnMessageShow += RemoveFromMessagePanel;
                item.OnMessageClick += TryTakeOwnership;
                if (AType == MessageType.StateChange) {
                    item.OnAllow += StateChangeAllowed;
                    item.OnDeny += StateChangeDenied;
                } else if (AType == MessageType.FinishEvent) {
                    item.OnAllow += FinishConfirmed;
                    item.OnDeny += FinishDenied;
                }
                item.Message = AMessage;
                item.BorderStyle = BorderStyle.FixedSingle;
                FUserMessages.Add(item);

                ManagerClass.DoLog("Message item added to the internal list.");
            } else item.Message = AMessage;

            // Update the object to show the last time the message has been recorded in the server.
            if (!item.MessageShowing)
                item.ShowWindow();
            else item.MessageTime = DateTime.Now;
        }

        /// <summary>
        /// Requires a selected driver and then reuses the double-click handler with that row's
        /// index. The column index 0 has no effect there, and the same mode checks decide whether
        /// an event is assigned.
        /// </summary>
        private void assignDriverBtn_Click(object sender, EventArgs e) {
            if (driverListGrd.SelectedRows.Count == 0) {
                MessageBox.Show(Translator.Translation.Translate("mustSelectDriver"), 
                    Translator.Translation.Translate("cannotAssign"), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation);
                return;
            }

            driverListGrd_CellDoubleClick(sender, new DataGridViewCellEventArgs(0, driverListGrd.SelectedRows[0].Index));
        }

        /// <summary>
        /// Other instances are told about changes whenever the dialog reports Changed, whether it
        /// was closed with OK or cancelled.
        /// </summary>
        private void driverToolStripMenuItem_Click(object sender, EventArgs e) {
            ManagerClass.DoLog("Opening driver list managment window.");
            using (manageDriversFrm driverMngrfrm = new manageDriversFrm()) {
                Translator.Translation.TranslateControls(driverMngrfrm);
                driverMngrfrm.LoadList();

                if (driverMngrfrm.ShowDialog() == DialogResult.OK) {
                    ManagerClass.DoLog("Driver list managment window closed.");
                } else {
                    ManagerClass.DoLog("Driver list managment window cancelled out.");
                }

                if (driverMngrfrm.Changed)
                    ManagerClass.Connection.Send(new DriverListChanged());
            }
        }

        /// <summary>
        /// As with drivers, StateListChanged is sent whenever the state dialog reports a change,
        /// whichever way it was closed.
        /// </summary>
        private void manageStatesMni_Click(object sender, EventArgs e) {
            ManagerClass.DoLog("Opening state managment window.");
            using (ManageStatesFrm stateMngrFrm = new ManageStatesFrm()) {
                stateMngrFrm.Name = "manageStatesFrm";
                Translator.Translation.TranslateControls(stateMngrFrm);
                stateMngrFrm.LoadStates();

                if (stateMngrFrm.ShowDialog() == DialogResult.OK) {
                    ManagerClass.DoLog("State list managment window closed.");
                } else {
                    ManagerClass.DoLog("State list managment window cancelled out.");
                }

                if (stateMngrFrm.Changed)
                    ManagerClass.Connection.Send(new StateListChanged());
            }
        }

        private void aboutMnu_Click(object sender, EventArgs e) {
            ManagerClass.DoLog("Opening about window.");
        }
    }
}
