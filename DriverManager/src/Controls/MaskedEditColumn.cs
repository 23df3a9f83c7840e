/*
 * Provides a DataGridView column for entering times as text through a MaskedTextBox with the mask
 * ##:##:##. The template cell names MaskedTimeControl as its editing control, and when a cell
 * enters edit mode it loads the cell's value, or 00:00:00 for an empty one, into that control.
 * While the user types, the control marks the cell dirty. On commit the grid reads the control's
 * formatted value, in which blank parts of the time are filled with 00. Cell values are of type
 * string.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DriverManager.Controls
{
    // column with masked textbox
    public class MaskedEditColumn : DataGridViewColumn
    {
        public MaskedEditColumn()
            : base(new MaskedEditCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a MaskedEditCell.
                if (value != null &&
                    !typeof(MaskedEditCell).IsAssignableFrom(value.GetType()))
                {
                    throw new System.InvalidCastException("Must be MaskedEditCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    public class MaskedEditCell : DataGridViewTextBoxCell
    {
        public MaskedEditCell()
        {
            this.Style.Format = "##:##:##";
        }

        public override void InitializeEditingControl(int rowIndex,
                object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // EditType makes the grid create a MaskedTimeControl, so the as cast yields that
            // control; a null cell value loads DefaultNewRowValue, 00:00:00. Loading is no edit:
            // the control leaves the grid meanwhile, so the cell is not marked dirty.
            MaskedTimeControl ctl = (this.DataGridView.EditingControl as MaskedTimeControl);
            ctl.EditingControlDataGridView = null;
            if (this.Value == null)
            {
                ctl.Text = this.DefaultNewRowValue.ToString();
            }
            else
            {
                ctl.Text = this.Value.ToString();
            }
            ctl.EditingControlDataGridView = this.DataGridView;
        }

        public override Type EditType
        {
            get
            {
                return typeof(MaskedTimeControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(string);
            }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                return "00:00:00";
            }
        }
    }

    // contrl for editavle masked textbox
    // if this control should have own type manipulation this class will need to have impleemente everything 
    // from IDataGridViewEditingControl
    public class MaskedTimeControl : MaskedTextBox, IDataGridViewEditingControl
    {
        private DataGridView FGrid;
        private bool FChanged = false;
        private int FRowIndex = 0;

        public MaskedTimeControl()
            : base()
        {
            this.Mask = "##:##:##";
        }

        // property to get correct value to save into dataGrid - type may be defined trough this variable
        public object EditingControlFormattedValue
        {
            get
            {
                string newText = this.Text;

                // remove unwanted chars
                newText = newText.Replace("_", "");
                // Relies on the mask's two colon literals being in Text; each blank part becomes
                // 00, so 12:  :05 turns into 12:00:05. Writing the result back to Text also runs
                // OnTextChanged, so reading the value marks the cell dirty while the control is in
                // a grid.
                string[] s = newText.Split(new char[] { ':' });
                if (s[0].Trim().Equals(string.Empty)) newText = "00:"; else newText = s[0] + ":";
                if (s[1].Trim().Equals(string.Empty)) newText += "00:"; else newText = newText + s[1] + ":";
                if (s[2].Trim().Equals(string.Empty)) newText += "00"; else newText += s[2];

                this.Text = newText;

                // set content of string
                return this.Text;
            }
            set
            {
                // Whole seconds become h:m:s through TimeSpan, so 3725 shows 01:02:05; hh is the
                // hours within a day, so 90000 seconds shows 01:00:00.
                if (value is int)
                {
                    TimeSpan ts = TimeSpan.FromSeconds(Convert.ToInt32(value));
                    this.Text = ts.ToString(@"hh\:mm\:ss");
                }
                else
                {
                    if (value is string)
                    {
                        DateTime res;
                        try
                        {
                            // Strings are parsed as a date or time and shown with the current
                            // culture's long time pattern. Text that does not parse shows
                            // 00:00:00, and values of other types leave Text as it was.
                            res = DateTime.Parse((string)value);
                            this.Text = res.ToString("T");
                        }
                        catch
                        {
                            this.Text = "00:00:00";
                        }
                    }
                }
            }
        }

        // resolve formated value into value in format for the grid
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // The context is ignored; the result is the same normalized text as the property.
            return this.EditingControlFormattedValue;
        }

        // set style for editing text
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        public int EditingControlRowIndex
        {
            get { return FRowIndex; }
            set { FRowIndex = value; }
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops modifiers, so Shift+Left also stays in the control for
            // caret movement; other keys go to the grid when it wants them.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        // double cslick to edit cell calls this function to set edit style for control
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // no ed ititing cell formating ssettiong needed
        }

        // if editing box should change size while typing (with combo box) this may  be used to force repositionig of control
        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        // container holding this control
        public virtual DataGridView EditingControlDataGridView
        {
            get { return this.FGrid; }
            set { this.FGrid = value; }
        }

        // modification flag, use to notify as well
        public bool EditingControlValueChanged
        {
            get { return this.FChanged; }
            set { this.FChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return this.Cursor; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Outside a grid the method returns before base.OnTextChanged, so the TextChanged
            // event is not raised then.
            if (this.EditingControlDataGridView == null)
            {
                return;
            }
            FChanged = true;
            // Flagging the change and notifying the grid makes it treat the cell as edited and
            // read the new value on commit.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
            try
            {
                base.OnTextChanged(e);
            }
            catch
            {
            }
        }
    }
}
