/*
 * Edits a ManagerConfig: the server and database connection, the history and inactivity times, the
 * language, the map provider, the tooltips and the finish default. SetDataSource shows the given
 * config; Save writes the controls back into that same object and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DriverManager.Controls;
using GMap.NET.MapProviders;

namespace DriverManager
{
    public class SettingsFrm : Form
    {
        /// <summary>
        /// Holds the config that SetDataSource received. The Save click writes into it directly, so
        /// SetDataSource has to run before the form is shown.
        /// </summary>
        private ManagerConfig FConfig;

        private TableLayoutPanel settingsTlp;
        private IPTextBox serverIPEdt;
        private NumericUpDown serverPortEdt;
        private TextBox sqlServerEdt;
        private TextBox sqlUserNameEdt;
        private TextBox sqlPasswordEdt;
        private NumericUpDown historyTimeEdt;
        private NumericUpDown inactiveTimeEdt;
        private ComboBox languageCmb;
        private ComboBox mapProviderCmb;
        private CheckBox showDriverTooltipChk;
        private CheckBox driverNameChk;
        private CheckBox driverSpeedChk;
        private CheckBox driverLatitudeChk;
        private CheckBox driverLongitudeChk;
        private CheckBox showObjectTooltipChk;
        private CheckBox objectNameChk;
        private CheckBox objectAddressChk;
        private CheckBox objectNumberChk;
        private CheckBox objectLatitudeChk;
        private CheckBox objectLongitudeChk;
        private CheckBox eventFinishActionChk;
        private Button saveBtn;
        private Button cancelBtn;

        public SettingsFrm()
        {
            Name = "settingsFrm";
            Text = "Settings";
            ClientSize = new System.Drawing.Size(420, 640);
            StartPosition = FormStartPosition.CenterParent;
            // Column 0 holds the labels and column 1 the editors. AutoScroll lets the rows scroll
            // when they do not fit the 420 x 640 client area.
            settingsTlp = new TableLayoutPanel();
            settingsTlp.Dock = DockStyle.Fill;
            settingsTlp.ColumnCount = 2;
            settingsTlp.AutoScroll = true;

            // Each AddRow call fills the row at RowCount and then raises it, so the order of these
            // calls is the top-to-bottom order on the form. The indented "  name" style texts mark
            // the sub-options under each tooltip checkbox.
            serverIPEdt = AddRow(new IPTextBox(), "serverIPLab", "Server IP");
            // A maximum of 65535 with the default minimum of 0 keeps every value in ushort range,
            // so the (ushort) casts in saveBtn_Click cannot overflow.
            serverPortEdt = AddRow(Number(65535), "serverPortLab", "Server port");
            sqlServerEdt = AddRow(new TextBox(), "sqlServerLab", "Database server");
            sqlUserNameEdt = AddRow(new TextBox(), "sqlUserNameLab", "Database user");
            sqlPasswordEdt = AddRow(new TextBox(), "sqlPasswordLab", "Database password");
            sqlPasswordEdt.UseSystemPasswordChar = true;
            historyTimeEdt = AddRow(Number(65535), "historyTimeLab", "History time");
            inactiveTimeEdt = AddRow(Number(65535), "inactiveTimeLab", "Inactive time");
            languageCmb = AddRow(new ComboBox(), "languageLab", "Language");
            languageCmb.DropDownStyle = ComboBoxStyle.DropDownList;
            List<string> LLanguages;
            // If no languages load, the list stays empty. SetDataSource then selects nothing, and
            // Save leaves the stored language unchanged because SelectedItem is null.
            if (Translator.Translation.LoadAvailableLanguages(out LLanguages))
                languageCmb.Items.AddRange(LLanguages.ToArray());
            mapProviderCmb = AddRow(new ComboBox(), "mapProviderLab", "Map");
            mapProviderCmb.DropDownStyle = ComboBoxStyle.DropDownList;
            // MapProviderIndex is a position in this list, so the stored index only matches the
            // same provider while GMapProviders.List keeps its order.
            mapProviderCmb.Items.AddRange(GMapProviders.List.ToArray());
            showDriverTooltipChk = AddRow(new CheckBox(), "showDriverTooltipLab", "Driver tooltip");
            driverNameChk = AddRow(new CheckBox(), "driverNameLab", "  name");
            driverSpeedChk = AddRow(new CheckBox(), "driverSpeedLab", "  speed");
            driverLatitudeChk = AddRow(new CheckBox(), "driverLatitudeLab", "  latitude");
            driverLongitudeChk = AddRow(new CheckBox(), "driverLongitudeLab", "  longitude");
            showObjectTooltipChk = AddRow(new CheckBox(), "showObjectTooltipLab", "Object tooltip");
            objectNameChk = AddRow(new CheckBox(), "objectNameLab", "  name");
            objectAddressChk = AddRow(new CheckBox(), "objectAddressLab", "  address");
            objectNumberChk = AddRow(new CheckBox(), "objectNumberLab", "  number");
            objectLatitudeChk = AddRow(new CheckBox(), "objectLatitudeLab", "  latitude");
            objectLongitudeChk = AddRow(new CheckBox(), "objectLongitudeLab", "  longitude");
            eventFinishActionChk = AddRow(new CheckBox(), "eventFinishActionLab", "Finish the event too");

            // Cancel gets no click handler. Its DialogResult alone closes a modal dialog, and
            // FConfig is left untouched.
            cancelBtn = FormParts.Button("cancelBtn", "Cancel", null);
            cancelBtn.DialogResult = DialogResult.Cancel;
            saveBtn = FormParts.Button("saveBtn", "Save", saveBtn_Click);
            // The buttons go on the row that RowCount points to after the last AddRow, which is
            // the first free row. RowCount is not raised again, so this row stays last.
            settingsTlp.Controls.Add(cancelBtn, 0, settingsTlp.RowCount);
            settingsTlp.Controls.Add(saveBtn, 1, settingsTlp.RowCount);

            Controls.Add(settingsTlp);
            // Enter runs saveBtn_Click and Escape acts as Cancel.
            AcceptButton = saveBtn;
            CancelButton = cancelBtn;
        }

        /// <summary>
        /// Only Maximum is changed. Minimum, step and decimal places keep their NumericUpDown
        /// defaults.
        /// </summary>
        private static NumericUpDown Number(int AMaximum)
        {
            NumericUpDown LEdit = new NumericUpDown();
            LEdit.Maximum = AMaximum;
            return LEdit;
        }

        /// <summary>
        /// Puts a label named ALabelName and AEdit on the next row.
        /// </summary>
        private T AddRow<T>(T AEdit, string ALabelName, string AText) where T : Control
        {
            Label LLabel = new Label();
            LLabel.Name = ALabelName;
            LLabel.Text = AText;
            LLabel.AutoSize = true;
            LLabel.Anchor = AnchorStyles.Left;
            // The label is pinned left, while the editor stretches with its column so it widens
            // with the form.
            AEdit.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            settingsTlp.Controls.Add(LLabel, 0, settingsTlp.RowCount);
            settingsTlp.Controls.Add(AEdit, 1, settingsTlp.RowCount);
            settingsTlp.RowCount++;
            return AEdit;
        }

        /// <summary>
        /// Keeps a reference to AConfig rather than a copy, so a successful Save changes the
        /// caller's object in place.
        /// </summary>
        public void SetDataSource(ManagerConfig AConfig)
        {
            FConfig = AConfig;
            serverIPEdt.IPAddress = AConfig.ServerIP;
            serverPortEdt.Value = AConfig.ServerPort;
            sqlServerEdt.Text = AConfig.SQLServer;
            sqlUserNameEdt.Text = AConfig.SQLUserName;
            sqlPasswordEdt.Text = AConfig.SQLPassword;
            historyTimeEdt.Value = AConfig.HistoryTime;
            inactiveTimeEdt.Value = AConfig.InactiveTime;
            // A language that is not in the list leaves the combo with no selection.
            languageCmb.SelectedItem = AConfig.Language;
            // An index outside the provider list leaves the combo unselected. Save then skips the
            // map fields, so the stored index and name stay as they were.
            if (AConfig.MapProviderIndex >= 0 && AConfig.MapProviderIndex < mapProviderCmb.Items.Count)
                mapProviderCmb.SelectedIndex = AConfig.MapProviderIndex;
            showDriverTooltipChk.Checked = AConfig.ShowDriverTooltip;
            driverNameChk.Checked = AConfig.DriverTooltipElements.ShowName;
            driverSpeedChk.Checked = AConfig.DriverTooltipElements.ShowSpeed;
            driverLatitudeChk.Checked = AConfig.DriverTooltipElements.ShowLatitude;
            driverLongitudeChk.Checked = AConfig.DriverTooltipElements.ShowLongitude;
            showObjectTooltipChk.Checked = AConfig.ShowObjectTooltip;
            objectNameChk.Checked = AConfig.ObjectTooltipElements.ShowName;
            objectAddressChk.Checked = AConfig.ObjectTooltipElements.ShowAddress;
            objectNumberChk.Checked = AConfig.ObjectTooltipElements.ShowNumber;
            objectLatitudeChk.Checked = AConfig.ObjectTooltipElements.ShowLatitude;
            objectLongitudeChk.Checked = AConfig.ObjectTooltipElements.ShowLongitude;
            eventFinishActionChk.Checked = AConfig.EventFinishAction;
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // An invalid address moves focus back to the IP box and returns before DialogResult is
            // set. The dialog stays open and FConfig is not changed.
            if (!serverIPEdt.IPisGood)
            {
                serverIPEdt.Focus();
                return;
            }

            FConfig.ServerIP = serverIPEdt.IPAddress;
            // Value has no decimal places by default and lies between 0 and 65535, so the cast
            // keeps the number exactly. For example, 8080 stays 8080.
            FConfig.ServerPort = (ushort)serverPortEdt.Value;
            FConfig.SQLServer = sqlServerEdt.Text;
            FConfig.SQLUserName = sqlUserNameEdt.Text;
            FConfig.SQLPassword = sqlPasswordEdt.Text;
            FConfig.HistoryTime = (ushort)historyTimeEdt.Value;
            FConfig.InactiveTime = (ushort)inactiveTimeEdt.Value;
            if (languageCmb.SelectedItem != null)
                FConfig.Language = languageCmb.SelectedItem.ToString();
            if (mapProviderCmb.SelectedIndex >= 0)
            {
                FConfig.MapProviderIndex = mapProviderCmb.SelectedIndex;
                // Both the position and the provider's display text are saved, so the config
                // carries the index together with the name it referred to when saved.
                FConfig.MapProviderName = mapProviderCmb.SelectedItem.ToString();
            }
            FConfig.ShowDriverTooltip = showDriverTooltipChk.Checked;
            // The element checkboxes are saved whether or not their tooltip checkbox is on, so
            // switching a tooltip back on restores its earlier choice.
            FConfig.DriverTooltipElements.ShowName = driverNameChk.Checked;
            FConfig.DriverTooltipElements.ShowSpeed = driverSpeedChk.Checked;
            FConfig.DriverTooltipElements.ShowLatitude = driverLatitudeChk.Checked;
            FConfig.DriverTooltipElements.ShowLongitude = driverLongitudeChk.Checked;
            FConfig.ShowObjectTooltip = showObjectTooltipChk.Checked;
            FConfig.ObjectTooltipElements.ShowName = objectNameChk.Checked;
            FConfig.ObjectTooltipElements.ShowAddress = objectAddressChk.Checked;
            FConfig.ObjectTooltipElements.ShowNumber = objectNumberChk.Checked;
            FConfig.ObjectTooltipElements.ShowLatitude = objectLatitudeChk.Checked;
            FConfig.ObjectTooltipElements.ShowLongitude = objectLongitudeChk.Checked;
            FConfig.EventFinishAction = eventFinishActionChk.Checked;
            // Setting DialogResult closes a form shown with ShowDialog and returns OK to the
            // caller. This line is reached only after every field has been written.
            DialogResult = DialogResult.OK;
        }
    }
}
