/*
 * Defines a note with an origin flag, text and ID that raises PropertyChanged on each property
 * set, so lists and grids bound to it refresh when a note is edited.
 */
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.ComponentModel;

namespace DriverManager
{
    public class UserNote : INotifyPropertyChanged
    {
        private OriginType FOrigin;
        private string FText;
        private int FID;

        public OriginType Origin
        {
            get { return FOrigin; }
            // The event is raised on every set, even when the new value equals the old one.
            set { FOrigin = value; Changed("Origin"); }
        }

        public string Text
        {
            get { return FText; }
            set { FText = value; Changed("Text"); }
        }

        public int ID
        {
            get { return FID; }
            set { FID = value; Changed("ID"); }
        }

        public UserNote(OriginType AOrigin, string AText, int AID)
        {
            // Fields are set directly, so construction raises no change events.
            FOrigin = AOrigin;
            FText = AText;
            FID = AID;
        }

        private void Changed(string AProperty)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(AProperty));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
