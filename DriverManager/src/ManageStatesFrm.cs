/*
 * The list of driver states: name, priority (1..5), text and time limit (HH:MM:SS). LoadStates
 * reads them; Save writes the differences (new states, changed ones, removed ones) in one
 * transaction. The base states 1..5 cannot be removed. Changed tells the caller whether anything
 * was written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DriverManager.Controls;

namespace DriverManager
{
    /// <summary>
    /// Keeps two lists: FStatesBefore holds the states as loaded, and FStatesAfter is the list the
    /// grid edits. Save compares them by ID. ID 0 means insert, a changed known ID means update,
    /// and a loaded ID that is gone means delete. All of these statements run in one transaction.
    /// The Save button closes the dialog with OK unless saving fails.
    /// </summary>
    public class ManageStatesFrm : Form
    {
        private List<DriverState> FStatesBefore;
        private BindingList<DriverState> FStatesAfter;
        private DataGridView statesGrd;
        private FlowLayoutPanel buttonsPnl;

        public bool Changed { get; private set; }

        public ManageStatesFrm()
        {
            Text = "States";
            ClientSize = new System.Drawing.Size(620, 360);
            StartPosition = FormStartPosition.CenterParent;
            FStatesBefore = new List<DriverState>();
            FStatesAfter = new BindingList<DriverState>();

            statesGrd = FormParts.Grid(new DataGridView(), "statesGrd", new BindingSource(FStatesAfter, null),
                FormParts.Column("StateIdCol", "ID", "ID", true),
                FormParts.Column("StateNameCol", "State", "Name", true),
                FormParts.Column("StatePriorityCol", "Priority", "Priority", true),
                FormParts.Column("StateTextCol", "Text", "Text", true),
                FormParts.Column(new MaskedEditColumn(), "StateTimeCol", "Time", "Time", true));
            // Grid makes the grid read-only, so editing is turned back on here. The ID column
            // stays locked because Save matches rows by their ID.
            statesGrd.ReadOnly = false;
            statesGrd.Columns["StateIdCol"].ReadOnly = true;

            buttonsPnl = new FlowLayoutPanel();
            buttonsPnl.Dock = DockStyle.Bottom;
            buttonsPnl.AutoSize = true;
            Button LSaveBtn = FormParts.Button("saveBtn", "Save", saveBtn_Click);
            LSaveBtn.DialogResult = DialogResult.OK;
            buttonsPnl.Controls.AddRange(new Control[] { FormParts.Button("addBtn", "Add", addBtn_Click), FormParts.Button("deleteBtn", "Delete", deleteBtn_Click),
                LSaveBtn, FormParts.Button("cancelBtn", "Cancel", null) });
            // The Cancel button has no handler. Making it CancelButton lets it, and Esc, close the
            // dialog without saving.
            CancelButton = (Button)buttonsPnl.Controls["cancelBtn"];

            Controls.Add(statesGrd);
            Controls.Add(buttonsPnl);
        }

        public void LoadStates()
        {
            FStatesBefore.Clear();
            FStatesAfter.Clear();
            try
            {
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    using (SqlCommand LCommand = new SqlCommand(ManagerClass.Query_LoadStates, LConn))
                    {
                        LConn.Open();
                        // The shared server-state flag becomes true once the connection opens, and
                        // the catch below sets it to false on any failure.
                        ManagerClass.SQLServerState = true;
                        using (SqlDataReader LReader = LCommand.ExecuteReader())
                        {
                            while (LReader.Read())
                            {
                                DriverState LState = new DriverState(Convert.ToInt32(LReader["ID"]), Convert.ToString(LReader["Name"]),
                                    Convert.ToInt32(LReader["Priority"]), Convert.ToString(LReader["Text"]), DriverState.TimeToString(Convert.ToInt32(LReader["Time"])));
                                FStatesBefore.Add(LState);
                                // The grid is bound to FStatesAfter, and FStatesBefore keeps the
                                // loaded values for Save to compare against.
                                FStatesAfter.Add(LState.Copy());
                            }
                        }
                    }
                }
            }
            catch (Exception LExc)
            {
                ManagerClass.SQLServerState = false;
                ManagerClass.DoLog("[ManageStates] Error occured while loading states. " + LExc.Message);
            }
        }

        private void addBtn_Click(object sender, EventArgs e)
        {
            // ID 0 marks a state to insert.
            FStatesAfter.Add(new DriverState(0, "", 1, "", DriverState.TimeToString(0)));
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            if (statesGrd.SelectedRows.Count == 0)
                return;

            DriverState LState = statesGrd.SelectedRows[0].DataBoundItem as DriverState;
            // The base states 1..5 stay in the list, so Save never deletes them.
            if (LState.ID >= 1 && LState.ID <= 5)
                return;
            FStatesAfter.Remove(LState);
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so its value is in FStatesAfter before
            // the comparison runs.
            statesGrd.EndEdit();
            try
            {
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    LConn.Open();
                    using (SqlTransaction LTransaction = LConn.BeginTransaction("SaveStates"))
                    {
                        try
                        {
                            // Example: states 1..6 are loaded, one row is added, state 3 is edited
                            // and state 6 is deleted. Save then runs one insert, one update for ID
                            // 3, and one delete for ID 6.
                            foreach (DriverState LState in FStatesAfter)
                            {
                                // New rows have ID 0 and find no match among the loaded states.
                                // Each of them is inserted, so several added rows give several
                                // inserts.
                                DriverState LBefore = FStatesBefore.FirstOrDefault(s => s.ID == LState.ID);
                                if (LState.ID == 0)
                                    Execute(ManagerClass.Query_InsertState, LState, LConn, LTransaction);
                                else if (LBefore != null && LBefore != LState)
                                    Execute(ManagerClass.Query_UpdateState, LState, LConn, LTransaction);
                            }
                            // A loaded state is deleted only when no row in the edited list still
                            // has its ID.
                            foreach (DriverState LState in FStatesBefore.Where(b => !FStatesAfter.Any(a => a.ID == b.ID)))
                                Execute(ManagerClass.Query_DeleteState, LState, LConn, LTransaction);
                            LTransaction.Commit();
                        }
                        catch
                        {
                            LTransaction.Rollback();
                            // Rethrows after the rollback, so the outer catch logs the error and
                            // shows it to the user.
                            throw;
                        }
                    }
                }
            }
            catch (Exception LExc)
            {
                ManagerClass.DoLog("[ManageStates] Error occured while saving states. " + LExc.Message);
                MessageBox.Show(LExc.Message, Translator.Translation.TranslateText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancels the OK that the Save button set, so the dialog stays open and the edits
                // can be saved again.
                DialogResult = DialogResult.None;
            }
        }

        private void Execute(string AQuery, DriverState AState, SqlConnection AConnection, SqlTransaction ATransaction)
        {
            using (SqlCommand LCommand = new SqlCommand(AQuery, AConnection, ATransaction))
            {
                // Every query receives all five values and uses the @-names it needs. For example,
                // the insert query takes its new id from the table's top id rather than from
                // StateID.
                LCommand.Parameters.AddWithValue("StateID", AState.ID);
                LCommand.Parameters.AddWithValue("Name", AState.Name ?? "");
                LCommand.Parameters.AddWithValue("Priority", Convert.ToInt32(AState.Priority));
                LCommand.Parameters.AddWithValue("Text", AState.Text ?? "");
                LCommand.Parameters.AddWithValue("Time", DriverState.TimeToInt(AState.Time));
                LCommand.ExecuteNonQuery();
                // Set after each statement that runs, so the caller learns that a write was made.
                Changed = true;
            }
        }
    }
}
