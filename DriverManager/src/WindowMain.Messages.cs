/*
 * Keeps the driver message items shown in the message panel and answers state-change and
 * event-finish requests by sending messages over ManagerClass.Connection. FUserMessages holds the
 * items, while panel changes run through InvokeThis; the panel's row, RowStyles[4], is set to 50
 * pixels when an item is added and back to 0 when the last one leaves. FinishConfirmed and the
 * unassign dialog both look up in the database how many drivers are assigned to the event before
 * finishing it through ManagerClass.EventFinished, and both send an ownership Release for the
 * driver, one only when finishing goes ahead and the other in every case. TryTakeOwnership sends
 * an Acquire only for drivers not yet in FOwnedDrivers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanveRix.External.SelviDex.Messages;
using LanveRix;
using Translator;
using System.Threading;
using System.Data.SqlClient;
using External.SelviDex.Messages;

namespace DriverManager
{
    partial class WindowMain
    {
        #region Message handling

        /// <summary>
        /// Returns an item from the list of user messages which point to the specified driver ID.
        /// <br></br>If no item is found, nil is returned.
        /// </summary>
        /// <param name="ADriverID"></param>
        /// <returns></returns>
        private UserMessageItem GetMessage(int AStateID, int ADriverID)
        {
            // A linear scan returns the first item whose CheckIdentity matches; note that this
            // method takes the state id first while CheckIdentity receives the driver id first.
            foreach(UserMessageItem LItem in this.FUserMessages)
            {
                if (LItem.CheckIdentity(ADriverID, AStateID))
                {
                    return LItem;
                }
            }
            // No match gives null.
            return null;
        }

        /// <summary>
        /// Removes a message item from the list.
        /// </summary>
        /// <param name="ADriverID"></param>
        /// <returns></returns>
        private void RemoveMessage(UserMessageItem AItem)
        {
            // The item is taken off the panel before it leaves the list; it is not disposed here.
            RemoveFromMessagePanel(AItem);
            FUserMessages.Remove(AItem);
            ManagerClass.DoLog("Message item removed from internal list.");
        }

        /// <summary>
        /// Adds a message item to the message panel.
        /// </summary>
        /// <param name="AItem"></param>
        private void AddToMessagePanel(UserMessageItem AItem)
        {
            // The change runs through InvokeThis, and an item already on the panel is not added
            // twice.
            ManagerClass.InvokeThis(this, messageHolderPnl, () =>
            {
                if (messageHolderPnl.Controls.Contains(AItem))
                {
                    return;
                }
                // Left docking lines the items up side by side in the panel.
                AItem.Dock = DockStyle.Left;
                messageHolderPnl.Controls.Add(AItem);
                // Row 4 of the main container holds the message panel; an absolute height of 50
                // makes it visible.
                mainContainerPnl.RowStyles[4] = new RowStyle(SizeType.Absolute, 50);
            });
            // This log line is written even when the item was already present, because it sits
            // outside the invoked action.
            ManagerClass.DoLog("Message item added to message panel.");
        }


        /// <summary>
        /// Removes a message item from the message panel.
        /// </summary>
        /// <param name="AItem"></param>
        private void RemoveFromMessagePanel(UserMessageItem AItem)
        {
            ManagerClass.InvokeThis(this, messageHolderPnl, () =>
            {
                // Removing an item that is not on the panel does nothing.
                if (!messageHolderPnl.Controls.Contains(AItem))
                {
                    return;
                }
                messageHolderPnl.Controls.Remove(AItem);
                if (messageHolderPnl.Controls.Count == 0)
                {
                    // When the last item leaves, the message row is collapsed to height 0.
                    mainContainerPnl.RowStyles[4] = new RowStyle(SizeType.Absolute, 0);
                }
            });
            ManagerClass.DoLog("Message item removed from message panel.");
        }

        /// <summary>
        /// Deletes all message items from message panel and list.
        /// </summary>
        /// <param name="AItem"></param>
        private void DeleteAllMessagesFrom(int ADriverID)
        {
            // After a match the index does not advance and LMaxIndex drops by one, because
            // disposing removes the item from FUserMessages and the next item moves into the same
            // slot.
            int LIndex = 0;
            int LMaxIndex = this.FUserMessages.Count;

            ManagerClass.DoLog(string.Format("Deleting all messages which belong to driver with ID of {0}", ADriverID));

            // For example, with items for drivers [7, 3, 7] and driver 7: index 0 matches and the
            // limit becomes 2; the list is [3, 7], so index 0 is skipped to 1; index 1 matches and
            // the limit becomes 1, which ends the loop.
            while (LIndex < LMaxIndex)
            {
                if (FUserMessages[LIndex].DriverID == ADriverID)
                {
                    RemoveFromMessagePanel(FUserMessages[LIndex]);
                    FUserMessages[LIndex].Dispose();
                    LMaxIndex--;
                }
                else
                {
                    LIndex++;
                }
            }
        }

        /// <summary>
        /// Deletes every message item from the message panel and list.
        /// </summary>
        private void DeleteAllMessages()
        {
            // Disposing an item takes it out of FUserMessages, so a copy is walked.
            foreach (UserMessageItem LItem in FUserMessages.ToList())
            {
                // Each item is taken off the panel before being disposed.
                RemoveFromMessagePanel(LItem);
                LItem.Dispose();
            }
        }

        #endregion

        #region State change requests

        /// <summary>
        /// Invoked when the manager allows a state change.
        /// </summary>
        /// <param name="AItem"></param>
        private void StateChangeAllowed(UserMessageItem AItem)
        {
            // An allowed request is sent back with NewStateID both as the state and as the new
            // state, so the driver moves to the requested state.
            ManagerClass.DoLog(string.Format("State request allowed for '{0}'", AItem.Message.StateName));
            StateRequest LRequest =
                new StateRequest(
                    (AItem.Message as StateRequest).NewStateID, 
                    AItem.Message.StateName, 
                    AItem.Message.StateText, 
                    AItem.Message.DriverName, 
                    AItem.Message.DriverID, 
                    (AItem.Message as StateRequest).NewStateID);
            ManagerClass.Connection.Send(LRequest);
        }

        /// <summary>
        /// Invoked when manager denies a state change.
        /// </summary>
        /// <param name="AItem"></param>
        private void StateChangeDenied(UserMessageItem AItem)
        {
            ManagerClass.DoLog(string.Format("State request denied for '{0}'", AItem.Message.StateName));
            // A denied request differs only in its first argument: it keeps the original StateID
            // while still carrying NewStateID at the end.
            StateRequest LRequest =
                new StateRequest(
                    AItem.Message.StateID,
                    AItem.Message.StateName, 
                    AItem.Message.StateText, 
                    AItem.Message.DriverName, 
                    AItem.Message.DriverID,
                    (AItem.Message as StateRequest).NewStateID);
            ManagerClass.Connection.Send(LRequest);
        }

        /// <summary>
        /// Invoked when the manager confirms an event completion.
        /// </summary>
        /// <param name="AItem"></param>
        private void FinishConfirmed(UserMessageItem AItem)
        {
            ManagerClass.DoLog("Event finish confirmed.");

            try
            {
                // One connection serves both queries and is closed in the finally block, while the
                // outer catch logs any failure.
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    SQLConnect(LConn);
                    try
                    {
                        using (SqlCommand LCommand = new SqlCommand(ManagerClass.Query_GetMeldenixEventIdByDriverEvent, LConn))
                        {
                            // The Meldenix event is looked up from the driver id carried in the
                            // message.
                            LCommand.Parameters.AddWithValue("NavigatorDriver", AItem.Message.DriverID);

                            object LEventId = LCommand.ExecuteScalar();

                            int ActualDriverID = AItem.DriverID;

                            // The confirmation is forwarded before the event id is checked, so it
                            // is sent even when the lookup finds nothing.
                            ManagerClass.Connection.Send(AItem.Message);

                            if (LEventId == null || Convert.IsDBNull(LEventId))
                            {
                                ManagerClass.DoLog("Unable to complete event finish because EventID is null");
                                // A missing event id ends here: the driver's messages stay and no
                                // Release is sent.
                                return;
                            }

                            ManagerClass.DoLog("Calling 'Event finished' event.");

                            ManagerClass.DoLog(string.Format("Sender pointer is : {0}", ManagerClass.Sender));

                            // All messages for the driver are removed before the remaining-drivers
                            // check.
                            DeleteAllMessagesFrom(AItem.DriverID);

                            // The same command is reused with new SQL and a cleared parameter list
                            // for the driver count.
                            LCommand.CommandText = ManagerClass.Query_GetDriverCountForMeldenixEvent;
                            LCommand.Parameters.Clear();
                            LCommand.Parameters.AddWithValue("driver", ActualDriverID);
                            LCommand.Parameters.AddWithValue("meldenixEvent", LEventId);

                            object LResult = LCommand.ExecuteScalar();

                            // A positive count stops here; for example a result of 2 logs "There
                            // are 2 drivers…" and skips both the Meldenix finish and the Release.
                            if (LResult != null && !Convert.IsDBNull(LResult) && Convert.ToInt32(LResult) > 0)
                            {
                                ManagerClass.DoLog(string.Format("There are {0} drivers currently assigned to this event so it will not be finished yet.", Convert.ToInt32(LResult)));
                                return;
                            }

                            // The event is finished in Meldenix only when the item's
                            // FinishEventInMeldenix flag is set, and the EventFinished callback
                            // runs through InvokeThis on the form, but only if a handler is
                            // attached.
                            if (AItem.FinishEventInMeldenix)
                            {
                                ManagerClass.DoLog("Event will also be finished in meldenix.");
                                ManagerClass.InvokeThis(this, this, () =>
                                {
                                    if (ManagerClass.EventFinished != null)
                                    {
                                        ManagerClass.EventFinished(ManagerClass.Sender, Convert.ToInt32(LEventId));
                                    }
                                });
                            }

                            ManagerClass.DoLog("Sending driver ownership Release request. [" + ActualDriverID + "]");
                            // Release uses Operation.EventUnassignment with the driver id taken
                            // from the item.
                            ManagerClass.Connection.Send(new OwnershipRequest(ActualDriverID, false, Operation.EventUnassignment, OwneshipType.Release, 0));
                        }
                    }
                    finally
                    {
                        LConn.Close();
                    }
                }
            }
            catch (Exception LExc)
            {
                // Errors from connecting or either query are logged; whether the confirmation was
                // already forwarded depends on where the failure happened.
                ManagerClass.DoLog("Error occured while trying to retrieve assigned event id. " + LExc.Message);
            }
        }

        /// <summary>
        /// Invoked when the manager denies an event completion.
        /// </summary>
        /// <param name="AItem"></param>
        private void FinishDenied(UserMessageItem AItem)
        {
            ManagerClass.DoLog("Event finish denied.");
            // A denied finish is forwarded to the connection unchanged.
            ManagerClass.Connection.Send(AItem.Message);
        }

        /// <summary>
        /// Displays the unassign message.
        /// </summary>
        private void DisplayUnassignMessage()
        {
            // The unassign dialog needs a selected row in the assigned-events grid.
            if (assignedEventsGrd.SelectedRows.Count == 0)
            {
                MessageBox.Show(Translation.Translate("selectRecord"), Translation.Translate("mustSelect"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ManagerClass.DoLog("No records selected.");
                return;
            }
            // Only the first selected row is used; DriverID, EventID and MeldenixID must all be
            // present, while the driver name may be missing and falls back to an empty string.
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
                MessageBox.Show(Translation.Translate("failedGetEventId"), Translation.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ManagerClass.DoLog("Event id is NULL.");
                return;
            }
            object LMeldenixId = assignedEventsGrd.SelectedRows[0].Cells["MeldenixID"].Value;
            if (LMeldenixId == null || Convert.IsDBNull(LMeldenixId))
            {
                MessageBox.Show(Translation.Translate("failedGetEventId"), Translation.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ManagerClass.DoLog("Meldenix event id is NULL.");
                return;
            }
            object LDriverName = assignedEventsGrd.SelectedRows[0].Cells["AssignedDriverName"].Value;
            string LActualDriverName = "";
            if (LDriverName != null && !Convert.IsDBNull(LDriverName))
            {
                LActualDriverName = LDriverName.ToString();
            }

            int ActualDriverID = Convert.ToInt32(LDriverId);
            int ActualEventID = Convert.ToInt32(LEventId);
            int ActualMeldenixID = Convert.ToInt32(LMeldenixId);

            // obtain fields we show in the message
            try
            {
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    SQLConnect(LConn);

                    using (SqlCommand LCommand = new SqlCommand(ManagerClass.Query_GetStateNameAndText, LConn))
                    {
                        // The state name and text for the dialog are read for the fixed state id
                        // 5; with no row returned, no dialog is shown.
                        LCommand.Parameters.AddWithValue("State", 5);

                        using (SqlDataReader LReader = LCommand.ExecuteReader())
                        {
                            if (LReader.Read())
                            {
                                string LStateName = Convert.IsDBNull(LReader["Name"]) ? string.Empty : LReader["Name"].ToString();
                                string LStateText = Convert.IsDBNull(LReader["Text"]) ? string.Empty : LReader["Text"].ToString();

                                // Any earlier unassign dialog is disposed so that only one exists
                                // at a time.
                                if (FUnassignForm != null)
                                {
                                    FUnassignForm.Dispose();
                                    FUnassignForm = null;
                                }
                                // Reuses the finish-confirmation form with Finish and Cancel
                                // buttons; the passed flag is the one the form reports back as
                                // AFinishInMeldenix.
                                FUnassignForm = new ConfirmFinishMessageFrm(new RPCConfirmFinish(5, LStateName, LStateText, LActualDriverName, ActualDriverID, true));
                                FUnassignForm.Buttons = ConfirmFinishMessageFrm.MessageButtons.FinishCancel;
                                // PrepareEx receives the event id from the grid row.
                                FUnassignForm.PrepareEx(ActualEventID);
                                FUnassignForm.OnAllow += (bool AFinishInMeldenix) =>
                                    {
                                        // send the unassign request
                                        ManagerClass.Connection.Send(new UnassignEvent(ActualDriverID, ActualEventID, ActualMeldenixID));
                                        // A 100 ms pause separates the UnassignEvent and
                                        // GenerateEventNote sends.
                                        Thread.Sleep(100);

                                        // generate a note
                                        ManagerClass.Connection.Send(new GenerateEventNote(GenerateEventNote.NoteType.FinishEventEarly, ManagerClass.UserID, ActualDriverID, ActualMeldenixID));

                                        // hide confirm dialog
                                        FUnassignForm.HideSilent();

                                        // remove shown windows
                                        RemoveWindowReferenceFromMessage(ActualDriverID);

                                        // remove messages active for the driver
                                        DeleteAllMessagesFrom(ActualDriverID);

                                        //// check if we have more drivers assigned
                                        int DriverCount = 0;
                                        // The handler runs after this method has returned and its
                                        // connection is closed, so it opens a new connection and
                                        // points the reused LCommand at it.
                                        using (SqlConnection LDBConn = new SqlConnection(ManagerClass.GConnectionString))
                                        {
                                            SQLConnect(LDBConn);
                                            LCommand.Connection = LDBConn;
                                            LCommand.CommandText = ManagerClass.Query_GetDriverCountForMeldenixEvent;
                                            LCommand.Parameters.Clear();
                                            LCommand.Parameters.AddWithValue("driver", ActualDriverID);
                                            // Here the count query receives the Meldenix id from
                                            // the grid row, not an id looked up from the database.
                                            LCommand.Parameters.AddWithValue("meldenixEvent", ActualMeldenixID);
                                            object LResult = LCommand.ExecuteScalar();
                                            DriverCount = LResult == null || Convert.IsDBNull(LResult) ? 0 : Convert.ToInt32(LResult);
                                        }

                                        // The rest runs through InvokeThis on the form and starts
                                        // with a 2-second Thread.Sleep on that thread.
                                        ManagerClass.InvokeThis(this, this, () =>
                                        {
                                            Thread.Sleep(2000);
                                            //// release MELDENIX event if necessary
                                            if (FOwnedDrivers.Contains(ActualDriverID))
                                            {
                                                ManagerClass.DoLog(string.Format("[Unassign] Driver {0} ownership removed.", ActualDriverID));
                                                // The driver leaves FOwnedDrivers before the Release
                                                // is sent.
                                                FOwnedDrivers.Remove(ActualDriverID);
                                            }
                                            ManagerClass.DoLog("Sending driver ownership Release request.");
                                            // Unlike FinishConfirmed, the Release is sent here
                                            // before the driver count is checked, so it goes out
                                            // even when other drivers remain on the event.
                                            ManagerClass.Connection.Send(new OwnershipRequest(ActualDriverID, false, Operation.EventUnassignment, OwneshipType.Release, 0));

                                            // Other drivers still assigned keep the event from
                                            // being finished in Meldenix.
                                            if (DriverCount > 0)
                                            {
                                                ManagerClass.DoLog(string.Format("There are {0} drivers currently assigned to this event so it will not be finished yet.",
                                                    DriverCount));
                                                return;
                                            }

                                            // AFinishInMeldenix comes from the dialog, and
                                            // EventFinished is called only if a handler is
                                            // attached.
                                            if (AFinishInMeldenix)
                                            {
                                                ManagerClass.DoLog("Event will also be finished in meldenix.");
                                                if (ManagerClass.EventFinished != null)
                                                {
                                                    ManagerClass.EventFinished(ManagerClass.Sender, ActualMeldenixID);
                                                }
                                            }

                                        });
                                    };
                                // Denying only hides the dialog; nothing is sent.
                                FUnassignForm.OnDeny += () =>
                                    {
                                        FUnassignForm.HideSilent();
                                    };
                                // Show is non-modal, so this method returns at once and the
                                // handlers above run later, outside this try block.
                                FUnassignForm.Show();
                            }
                        }
                    }
                }
            }
            catch (Exception LExc)
            {
                // Only failures while reading the state text or building the dialog are caught
                // here.
                ManagerClass.DoLog("Error occured while trying to retrieve state text for completion confirmation. " + LExc.Message);
            }
        }

        /// <summary>
        /// Take ownership if not taken already.
        /// </summary>
        /// <param name="ADriverID"></param>
        private void TryTakeOwnership(int ADriverID)
        {
            // Drivers already in FOwnedDrivers are skipped, so no duplicate Acquire is sent.
            if (FOwnedDrivers.Contains(ADriverID))
            {
                return;
            }
            ManagerClass.DoLog(string.Format("Trying to take ownership over {0}", ADriverID));
            // The Acquire is tagged Operation.EventAssignment and passes false as the second
            // argument, where the unassign and cancel menu actions pass true.
            ManagerClass.Connection.Send(new OwnershipRequest(ADriverID, false, Operation.EventAssignment, OwneshipType.Acquire, 0));
        }

        #endregion
    }
}
