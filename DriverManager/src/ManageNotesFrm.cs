namespace DriverManager
{
#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DriverManager.Properties;
using External.SelviDex.Messages;
using Translator;

#endregion Namespaces

/// <summary>
/// Form for managing event navigator notes
/// </summary>
public partial class ManageNotesFrm : Form {

  #region Private Attributes

  /// <summary>
  /// Event notes list before changes in form
  /// </summary>
  private List<NavigatorNote> FFinishNotesBefore;

  /// <summary>
  /// Event notes list after changes in form
  /// </summary>
  private SortableBindingList<NavigatorNote> FFinishNotesAfter;

  /// <summary>
  /// Binding source for notes datagrids
  /// </summary>
  private BindingSource FFinishNotesBinder;

  /// <summary>
  /// Set when the notes could not be loaded: saving then deletes no note it did not read
  /// </summary>
  private Boolean FLoadFailed;

  #endregion Private Attributes

  #region Public Attributes

  /// <summary>
  /// Flag, indicates if any data was changed in here
  /// </summary>
  public Boolean Changed { get; internal set; }

  #endregion Public Attributes

  #region Public Methods

  /// <summary>
  /// Constructor
  /// </summary>
  public ManageNotesFrm()
  {
    InitializeComponent();

    this.Changed = false;

    this.FFinishNotesAfter  = new SortableBindingList<NavigatorNote>();
    this.FFinishNotesBefore = new List<ManageNotesFrm.NavigatorNote>();

    this.FFinishNotesBinder = new BindingSource(this.FFinishNotesAfter, null);

    this.finishingNotesGrd.AutoGenerateColumns = false;
    this.finishingNotesGrd.DataSource          = FFinishNotesBinder;
  }

  #endregion Public Methods

  #region Events

  /// <summary>
  /// Add new note to event finishing notes
  /// </summary>
  private void addBtn_Click(Object sender, EventArgs e)
  {
    // A new note gets id 0, which marks it for insert on save, and goes at the end, e.g. with 3
    // notes it becomes position 4.
    this.FFinishNotesAfter.Add(new NavigatorNote(0, string.Empty, this.FFinishNotesAfter.Count + 1));

    this.ManageButtonStates();
  }

  /// <summary>
  /// Delete single selected note
  /// </summary>
  private void deleteBtn_Click(Object sender, EventArgs e)
  {
    if (this.finishingNotesGrd.SelectedRows.Count != 1)
       return;

    // The note is found by the position shown in the grid, not by row index, because row order
    // follows the binder sort and may differ from list order.
    Int32 position = Convert.ToInt32(this.finishingNotesGrd.SelectedRows[0].Cells["FinishNotePositionCol"].Value);

    if (position < 1)
       return;

    NavigatorNote ntd = FFinishNotesAfter.FirstOrDefault(nn => nn.Position == position);

    if (ntd == null)
       return;

    DialogResult dr = MessageBox.Show(Translation.TranslateText("deleteNoteConfirm"), Translation.TranslateText("delete"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

    if (dr == DialogResult.No) return;

    FFinishNotesAfter.Remove(ntd);

    // Positions are assumed to run 1..n without gaps, so shifting the later notes down by one
    // keeps that sequence.
    CorrectNotePositions(FFinishNotesAfter, position);

    this.ManageButtonStates();
  }

  /// <summary>
  /// Load event navigator notes from database
  /// </summary>
  public void LoadNotes()
  {
    try {
      using (SqlConnection queryConnection = new SqlConnection(ManagerClass.GConnectionString))
      {
        using (SqlCommand queryCommand = new SqlCommand(ManagerClass.Query_LoadAllNavigatorNotes, queryConnection))
        {
          try {
            queryConnection.Open();
            // This shared flag records whether the last attempt to reach the server worked; it is
            // set before rethrowing so a failed open is still recorded.
            ManagerClass.SQLServerState = true;
          }
          catch {
            ManagerClass.SQLServerState = false;
            throw;
          }

          try {
            using (SqlDataReader dr = queryCommand.ExecuteReader())
            {
              while (dr.Read())
              {
                int    id       = Convert.IsDBNull(dr["Id"])       ? -1         : Convert.ToInt32(dr["Id"]);
                string text     = Convert.IsDBNull(dr["Text"])     ? String.Empty : dr["Text"].ToString();
                int    position = Convert.IsDBNull(dr["Position"]) ? - 1        : Convert.ToInt32(dr["Position"]);
                int    type     = Convert.IsDBNull(dr["Type"])     ? -1         : Convert.ToInt32(dr["Type"]);

                // Only rows with a real id and the Finishing type are kept; any other note type
                // returned by the query is ignored.
                if (id >= 1 && type >= 0 && type == (Int32)NoteType.Finishing)
                {
                  // A missing or non-positive position is replaced by the next slot in load order,
                  // e.g. two notes already kept gives position 3.
                  if (position < 1)
                    position = FFinishNotesBefore.Count + 1;

                  FFinishNotesBefore.Add(new NavigatorNote(id, text, position));

                  // Two separate instances per row, so edits made through the grid change only the
                  // After copy and the Before copy stays a snapshot of what the database holds.
                  FFinishNotesAfter.Add(new NavigatorNote(id, text, position));
                }
              }

              this.SortFinishingNotes();
            }
          }
          finally {
            queryConnection.Close();
          }
        }
      }
    }
    catch (Exception e) {
      // Load errors are only logged; the form opens with whatever notes were read before the
      // failure.
      ManagerClass.DoLog("[ManageNotes] Error occured while loading notes. " + e.Message);
      FLoadFailed = true;
    }

    this.ManageButtonStates();
  }

  /// <summary>
  /// Manage buttons after data was loaded and when selected items in datagrid are changing
  /// </summary>
  private void ManageButtonStates()
  {
    // Nothing selected or an empty list leaves no target for move or delete.
    if (FFinishNotesAfter.Count == 0 || finishingNotesGrd.SelectedRows.Count == 0)
    {
      this.moveUpBtn.Enabled   = false;
      this.moveDownBtn.Enabled = false;
      this.deleteBtn.Enabled   = false;
    }
    else if (finishingNotesGrd.SelectedRows.Count > 0 && this.finishingNotesGrd.Rows.GetLastRow(DataGridViewElementStates.Visible) == finishingNotesGrd.SelectedRows[0].Index)
    {
      // With a single note the only row is both first and last, so neither move is possible.
      this.moveUpBtn.Enabled   = FFinishNotesAfter.Count == 1 ? false : true;
      this.moveDownBtn.Enabled = false;
      this.deleteBtn.Enabled   = true;
    }
    else if (finishingNotesGrd.SelectedRows.Count > 0 && this.finishingNotesGrd.Rows.GetFirstRow(DataGridViewElementStates.Visible) == finishingNotesGrd.SelectedRows[0].Index)
    {
      this.moveUpBtn.Enabled   = false;
      this.moveDownBtn.Enabled = FFinishNotesAfter.Count == 1 ? false : true;
      this.deleteBtn.Enabled   = true;
    }
    else if (finishingNotesGrd.SelectedRows.Count > 0)
    {
      this.moveUpBtn.Enabled   = FFinishNotesAfter.Count == 1 ? false : true;
      this.moveDownBtn.Enabled = FFinishNotesAfter.Count == 1 ? false : true;
      this.deleteBtn.Enabled   = true;
    }
  }

  /// <summary>
  /// Save event navigator notes into database
  /// </summary>
  private void saveBtn_Click(Object sender, EventArgs e)
  {
    // Reset on every save attempt; it is raised again only by the differences found below.
    this.Changed = false;

    List<NavigatorNote> emptyNotes = FFinishNotesAfter.Where(en => String.IsNullOrWhiteSpace(en.Text)).ToList();

    if (emptyNotes != null && emptyNotes.Count > 0)
    {
      DialogResult dr = MessageBox.Show(Translation.TranslateText("someNotesAreEmpty"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

      if (dr == DialogResult.No)
      {
        // Save is the form's OK button, so without this reset the dialog would close even though
        // the user chose to keep editing.
        this.DialogResult = DialogResult.None;
        return;
      }

      foreach (NavigatorNote en in emptyNotes)
        FFinishNotesAfter.Remove(en);

      // After dropping blanks anywhere in the list, positions are renumbered 1..n in list order so
      // no gaps remain.
      CorrectNotePositions(FFinishNotesAfter, 0);
    }

    // From now, it's just saving logic..
    try {
      using (SqlConnection queryConnection = new SqlConnection(ManagerClass.GConnectionString)) {
        try {
          queryConnection.Open();
          ManagerClass.SQLServerState = true;
        }
        catch {
          ManagerClass.SQLServerState = false;
          throw;
        }

        using (SqlTransaction saveTransaction = queryConnection.BeginTransaction("SavingFinishingNoteList"))
        {
          try {
            // A count difference alone already means something changed, even if the lists below
            // turn out empty.
            if (FFinishNotesAfter.Count != FFinishNotesBefore.Count)
              this.Changed = true;

            // With no notes left, a single delete by type replaces removing each note, once they
            // were all loaded.
            if (FFinishNotesAfter.Count == 0 && !FLoadFailed)
            {
              RemoveAllNotes(NoteType.Finishing, queryConnection, saveTransaction);
              saveTransaction.Commit();
            }
            else
            {
              List<NavigatorNote> removeNotes = new List<NavigatorNote>();
              List<NavigatorNote> updateNotes = new List<NavigatorNote>();
              List<NavigatorNote> insertNotes = new List<NavigatorNote>();

              // This will get all notes with id = 0, because id of new note is not known during filling list
              insertNotes = FFinishNotesAfter.Where(fna => fna.Id == 0).ToList();

              if (insertNotes.Count > 0)
                this.Changed = true;

              // removedNotes will be list from saved data where there will be all saved notes which are not already in form
              removeNotes = FFinishNotesBefore.Where(fnb => FFinishNotesAfter.FirstOrDefault(fna => fna.Id == fnb.Id) == null).ToList();

              if (removeNotes.Count > 0)
                this.Changed = true;

              List<NavigatorNote> temp = FFinishNotesBefore.Where(fnb => FFinishNotesAfter.FirstOrDefault(fna => fna.Id == fnb.Id) != null).ToList();

              foreach (NavigatorNote n1 in temp)
              {
                NavigatorNote n2 = FFinishNotesAfter.First(fna => fna.Id == n1.Id);

                // Check if this two notes are the same. If they are, this note is not for update, so go on, else,
                // put modified note into update list (this note is in a new position now)
                if (n2 != n1)
                {
                  updateNotes.Add(n2);
                }
              }

              if (updateNotes.Count > 0)
                this.Changed = true;

              ManagerClass.DoLog(String.Format("[ManageNotes] Removing {0} note(s).", removeNotes.Count));

              // Order is remove, update, insert, all inside one transaction; any failure rolls
              // back every step and leaves the stored list as it was loaded.
              foreach (NavigatorNote n in removeNotes)
              {
                this.RemoveNote(n, queryConnection, saveTransaction);
              }

              ManagerClass.DoLog(String.Format("[ManageNotes] Updating {0} note(s).", updateNotes.Count));

              foreach (NavigatorNote n in updateNotes)
              {
                this.UpdateNote(n, queryConnection, saveTransaction);
              }

              ManagerClass.DoLog(String.Format("[ManageNotes] Inserting {0} new note(s).", insertNotes.Count));

              foreach (NavigatorNote n in insertNotes)
              {
                this.InsertNote(n, queryConnection, saveTransaction, NoteType.Finishing);
              }

              saveTransaction.Commit();
            }
          }
          catch {
            // Rollback runs before rethrowing so the outer handler only logs and reports; the
            // connection is disposed with the transaction still undone.
            saveTransaction.Rollback();
            throw;
          }
        }
      }
    }
    catch (Exception ex) {
      ManagerClass.DoLog("[ManageNotes] Error occured while saving notes. " + ex.Message);
      MessageBox.Show("Could not save because of error.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      // Keeps the dialog open after a failed save, because the Save button otherwise closes it
      // with DialogResult.OK.
      this.DialogResult = DialogResult.None;
    }
  }

  /// <summary>
  /// Correct position indexes of notes in presenting list
  /// </summary>
  private void CorrectNotePositions(BindingList<NavigatorNote> ANotes, Int32 APosition)
  {
    if (APosition == 0)
    {
      Int32 i = 1;

      foreach (NavigatorNote n in ANotes)
      {
        n.Position = i;
        i++;
      }
    }
    else
    {
      List<NavigatorNote> forCorrection = ANotes.Where(nfc => nfc.Position > APosition).ToList();

      if (forCorrection != null && forCorrection.Count > 0)
      {
        foreach (NavigatorNote n in forCorrection)
        {
          n.Position = n.Position - 1;
        }
      }
    }
  }

  /// <summary>
  /// Manage buttons when selected item changed
  /// </summary>
  private void finishingNotesGrd_SelectionChanged(Object sender, EventArgs e)
  {
    this.ManageButtonStates();
  }

  /// <summary>
  /// Move finishing note one position up in notes list
  /// </summary>
  private void moveUpBtn_Click(Object sender, EventArgs e)
  {
    if (finishingNotesGrd.SelectedRows.Count == 0)
      return;

    // Row index is read before the resort so the selection can be moved to the row the note lands
    // in.
    Int32 selIndex  = finishingNotesGrd.SelectedRows[0].Index;
    Int32 currentPosition = Convert.ToInt32(finishingNotesGrd.SelectedRows[0].Cells["FinishNotePositionCol"].Value);

    NavigatorNote n1 = FFinishNotesAfter.FirstOrDefault(fna => fna.Position == currentPosition);

    if (n1 == null)
      return;

    NavigatorNote n2 = FFinishNotesAfter.FirstOrDefault(fna => fna.Position == currentPosition - 1);

    if (n2 == null)
      return;

    // Notes to switch..
    n1.Position = currentPosition - 1;
    n2.Position = currentPosition;

    // Do resorting db
    SortFinishingNotes();

    // Deselect current selection and select a new one with same action as if user clicked with mouse
    finishingNotesGrd.Rows[selIndex].Selected     = false;
    // Move up is disabled on the first visible row, so selIndex - 1 stays within the grid.
    finishingNotesGrd.Rows[selIndex - 1].Selected = true;
  }

  /// <summary>
  /// Sort finishing notes datagrid by Position column
  /// </summary>
  private void SortFinishingNotes()
  {
    // Setting Sort on the binder reorders what the grid shows by the Position property; the
    // underlying list order is not changed.
    this.FFinishNotesBinder.Sort = "Position";
  }

  /// <summary>
  /// Move finishing note one position down in notes list
  /// </summary>
  private void moveDownBtn_Click(Object sender, EventArgs e)
  {
    if (finishingNotesGrd.SelectedRows.Count == 0)
      return;

    Int32 selIndex  = finishingNotesGrd.SelectedRows[0].Index;
    Int32 currentPosition = Convert.ToInt32(finishingNotesGrd.SelectedRows[0].Cells["FinishNotePositionCol"].Value);

    NavigatorNote n1 = FFinishNotesAfter.FirstOrDefault(fna => fna.Position == currentPosition);

    if (n1 == null)
      return;

    NavigatorNote n2 = FFinishNotesAfter.FirstOrDefault(fna => fna.Position == currentPosition + 1);

    if (n2 == null)
      return;

    // Notes to switch..
    n1.Position = currentPosition + 1;
    n2.Position = currentPosition;

    // Do resorting db
    SortFinishingNotes();

    // Deselect current selection and select a new one with same action as if user clicked with mouse
    finishingNotesGrd.Rows[selIndex].Selected     = false;
    // Move down is disabled on the last visible row, so selIndex + 1 stays within the grid.
    finishingNotesGrd.Rows[selIndex + 1].Selected = true;
  }

  /// <summary>
  /// Queries for saving notes into database
  /// </summary>
  private void RemoveAllNotes(NoteType AType, SqlConnection AConnection, SqlTransaction ATransaction)
  {
    String deleteQuery = String.Empty;

    // Only the Finishing type has a delete query; the type value is still passed as a parameter so
    // only notes of that type are removed.
    if (AType == NoteType.Finishing)
      deleteQuery = ManagerClass.Query_DeleteAllNotes;

    try {
      using (SqlCommand deleteCommand = new SqlCommand(deleteQuery, AConnection, ATransaction))
      {
        deleteCommand.Parameters.AddWithValue("Type", (Int32)AType);

        Int32 deletedNotes = deleteCommand.ExecuteNonQuery();
        ManagerClass.DoLog(String.Format("[ManageNotes] Deleted {0} note(s).", deletedNotes));
      }
    }
    catch (Exception e) {
      ManagerClass.DoLog(String.Format("Error occured while deleting all navigation notes. {0}", e.Message));
      throw;
    }
  }

  /// <summary>
  /// Queries for saving notes into database
  /// </summary>
  private void RemoveNote(NavigatorNote ANote, SqlConnection AConnection, SqlTransaction ATransaction)
  {
    try {
      using (SqlCommand removeCommand = new SqlCommand(ManagerClass.Query_RemoveNote, AConnection, ATransaction))
      {

        removeCommand.Parameters.AddWithValue("NoteId", ANote.Id);

        removeCommand.ExecuteNonQuery();
      }
    }
    catch (Exception e) {
      ManagerClass.DoLog(String.Format("Error occured while removing note. {0}", e.Message));
      throw;
    }
  }

  /// <summary>
  /// Queries for saving notes into database
  /// </summary>
  private void InsertNote(NavigatorNote ANote, SqlConnection AConnection, SqlTransaction ATransaction, NoteType AType)
  {
    try {
      using (SqlCommand insertCommand = new SqlCommand(ManagerClass.Query_InsertNote, AConnection, ATransaction))
      {
        insertCommand.Parameters.AddWithValue("Text", ANote.Text);
        insertCommand.Parameters.AddWithValue("Position", ANote.Position);
        insertCommand.Parameters.AddWithValue("Type", (Int32)AType);

        insertCommand.ExecuteNonQuery();
      }
    }
    catch (Exception e) {
      ManagerClass.DoLog(String.Format("Error occured while inserting note. {0}", e.Message));
      throw;
    }
  }

  /// <summary>
  /// Queries for saving notes into database
  /// </summary>
  private void UpdateNote(NavigatorNote ANote, SqlConnection AConnection, SqlTransaction ATransaction)
  {
    try {
      using (SqlCommand updateCommand = new SqlCommand(ManagerClass.Query_UpdateNote, AConnection, ATransaction))
      {
        updateCommand.Parameters.AddWithValue("Text", ANote.Text);
        updateCommand.Parameters.AddWithValue("Position", ANote.Position);
        updateCommand.Parameters.AddWithValue("NoteId", ANote.Id);

        updateCommand.ExecuteNonQuery();
      }
    }
    catch (Exception e) {
      ManagerClass.DoLog(String.Format("Error occured while updating note. {0}", e.Message));
      throw;
    }
  }
#endregion Events

  #region Nested Types

  /// <summary>
  /// Single navigator note presented in notes datagrid
  /// </summary>
  private class NavigatorNote : INotifyPropertyChanged {

    private Int32  FId;
    private String FText;
    private Int32  FPosition;

    public event PropertyChangedEventHandler PropertyChanged;

    public Int32 Id
    {
      get { return FId; }
      set
      {
        FId = value;
        Changed("Id");
      }
    }

    public String Text
    {
      get { return FText; }
      set
      {
        FText = value;
        Changed("Text");
      }
    }

    public Int32 Position
    {
      get { return FPosition; }
      set
      {
        FPosition = value;
        Changed("Position");
      }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public NavigatorNote(Int32 AId, String AText, Int32 APosition)
    {
      FId       = AId;
      FText     = AText;
      FPosition = APosition;
    }

    /// <summary>
    /// Notify bound controls about changed property
    /// </summary>
    private void Changed(String AProperty)
    {
      PropertyChangedEventHandler handler = PropertyChanged;

      if (handler != null)
        handler(this, new PropertyChangedEventArgs(AProperty));
    }

    public static Boolean operator ==(NavigatorNote n1, NavigatorNote n2)
    {
      if ((Object)n1 != null && (Object)n2 == null)
        return false;

      if ((Object)n1 == null && (Object)n2 == null)
        return true;

      if ((Object)n1 == null)
        return false;

      // Identity plus content: a note counts as equal only when Id, Text and Position all match,
      // so a pure reorder still makes it differ from its loaded copy and lands in the update list.
      // FText must not be null on the left side here; the load path always stores String.Empty for
      // a NULL text.
      return n1.FId == n2.FId && n1.FText.Equals(n2.FText) && n1.FPosition == n2.FPosition;
    }

    public static Boolean operator !=(NavigatorNote n1, NavigatorNote n2)
    {
      return !(n1 == n2);
    }
  }

  /// <summary>
  /// Types of navigator notes
  /// </summary>
  private enum NoteType : int {
    /// <summary>
    /// The stored numeric type code for finishing notes; it must match the Type column values that
    /// the load filter and inserts use.
    /// </summary>
    Finishing = 16
  }

  #endregion Nested Types
}

}
