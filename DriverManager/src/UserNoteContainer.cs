/*
 * Holds user notes in a BindingList wrapped by one BindingSource. A control bound to GetDataSource
 * shows every Add or Clear made here or through GetInternalList, because both expose the same
 * list.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

namespace DriverManager
{
    public class UserNoteContainer
    {
        private BindingList<UserNote> FNotes;
        private BindingSource FNotesBinder;
        
        public UserNoteContainer()
        {
            FNotes = new BindingList<UserNote>();
            // The BindingSource uses FNotes itself as its data source, so it needs no refresh
            // after the list changes.
            FNotesBinder = new BindingSource(FNotes, null);
        }

        public BindingList<UserNote> GetInternalList()
        {
            return FNotes;
        }

        public BindingSource GetDataSource()
        {
            return FNotesBinder;
        }

        public void Clear()
        {
            FNotes.Clear();
        }

        public int Count
        {
            get { return FNotes.Count; }
        }

        public void Add(UserNote ANote)
        {
            FNotes.Add(ANote);
        }
    }
}
