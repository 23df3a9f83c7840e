/*
 * The few controls the code-built windows (WindowMain's layout and the list and message forms)
 * make the same way: a read-only list grid of whole-row selection, its columns, and a button.
 */
using System;
using System.Windows.Forms;

namespace DriverManager
{
    internal static class FormParts
    {
        /// <summary>
        /// A read-only grid of whole-row selection bound to ASource with the given columns only.
        /// </summary>
        public static DataGridView Grid(DataGridView AGrid, string AName, object ASource, params DataGridViewColumn[] AColumns)
        {
            AGrid.Name = AName;
            AGrid.Dock = DockStyle.Fill;
            AGrid.AutoGenerateColumns = false;
            AGrid.ReadOnly = true;
            AGrid.AllowUserToAddRows = false;
            AGrid.AllowUserToDeleteRows = false;
            AGrid.RowHeadersVisible = false;
            AGrid.MultiSelect = false;
            AGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            AGrid.Columns.AddRange(AColumns);
            AGrid.DataSource = ASource;
            // Mono's grid maps its columns to the data only when it binds, so it binds again
            // whenever the binder is given another table.
            BindingSource LSource = ASource as BindingSource;
            if (LSource != null)
                LSource.DataSourceChanged += (sender, e) => { AGrid.DataSource = null; AGrid.DataSource = LSource; };
            return AGrid;
        }

        public static T Column<T>(T AColumn, string AName, string AHeader, string AProperty, bool AVisible) where T : DataGridViewColumn
        {
            AColumn.Name = AName;
            AColumn.HeaderText = AHeader;
            AColumn.DataPropertyName = AProperty;
            AColumn.Visible = AVisible;
            return AColumn;
        }

        public static DataGridViewTextBoxColumn Column(string AName, string AHeader, string AProperty, bool AVisible)
        {
            return Column(new DataGridViewTextBoxColumn(), AName, AHeader, AProperty, AVisible);
        }

        public static Button Button(string AName, string AText, EventHandler AClick)
        {
            Button LButton = new Button();
            LButton.Name = AName;
            LButton.Text = AText;
            LButton.AutoSize = true;
            if (AClick != null)
                LButton.Click += AClick;
            return LButton;
        }
    }
}
