/*
 * Lets the user pick, for each day from Monday to Sunday, one of the given tables or none. The
 * caller sets weekTables and tables before the form loads. Load builds a read-only day column and
 * a drop-down column of table names, then shows one row per day with the current choice. Save and
 * exit maps each row's chosen name back to a table and writes it into the same weekTables array,
 * so the caller's array changes only on that path, and dialogResult then turns OK.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace WeekSchedulerLoader
{
    public partial class FormBindTablesToWeekTables : Form
    {
        /// <summary>
        /// Slot 0 to 6 = Monday to Sunday, null = no table that day. Written only on Save and exit.
        /// </summary>
        public Table[] weekTables;
        /// <summary>
        /// Source of the drop-down choices and of the tables that Save maps names back to; it is
        /// read on Load, so it must be set before the form is shown.
        /// </summary>
        public BindingList<Table> tables;
        public DialogResult dialogResult;

        /// <summary>
        /// Rows follow the order of this array, so row i is slot i of weekTables.
        /// </summary>
        private static string[] weekDays = { "Понедельник", "Вторник", "Среда", "Четверг", "Пятница", "Суббота", "Воскресенье" };

        public FormBindTablesToWeekTables()
        {
            InitializeComponent();

            // No drops are accepted on this grid.
            dataGridViewWeekTables.AllowDrop = false;
            dialogResult = DialogResult.Cancel;
        }

        private void FormBindTablesToWeekTables_Load(object sender, EventArgs e)
        {
            ReinitDataGridViewWeekTablesColumns();
            FillDataGridViewWeekTables();
        }

        private void buttonSaveAndExit_Click(object sender, EventArgs e)
        {
            // Commits a drop-down choice that is still being edited, so the loop reads the last
            // pick.
            dataGridViewWeekTables.EndEdit();

            foreach (DataGridViewRow row in dataGridViewWeekTables.Rows)
            {
                // The empty entry, or a name no table has, leaves the day without a table.
                string tableName = (string)row.Cells["weekTable"].Value;
                // If two tables share a name, the first one in the list wins.
                weekTables[row.Index] = tables.FirstOrDefault(table => table.Name == tableName);
            }

            dialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ReinitDataGridViewWeekTablesColumns()
        {
            dataGridViewWeekTables.Columns.Clear();
            dataGridViewWeekTables.DataSource = null;
            dataGridViewWeekTables.AutoGenerateColumns = false;
            dataGridViewWeekTables.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            DataGridViewTextBoxColumn weekDayCol = new DataGridViewTextBoxColumn();
            weekDayCol.Name = "weekDay";
            weekDayCol.HeaderText = "День недели";
            weekDayCol.Width = 100;
            weekDayCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            weekDayCol.Resizable = DataGridViewTriState.False;
            weekDayCol.ReadOnly = true;
            dataGridViewWeekTables.Columns.Add(weekDayCol);

            DataGridViewComboBoxColumn weekTableCol = new DataGridViewComboBoxColumn();
            weekTableCol.Name = "weekTable";
            weekTableCol.HeaderText = "Таблица";
            weekTableCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            weekTableCol.Resizable = DataGridViewTriState.True;
            // The empty entry stands for a day without a table.
            weekTableCol.Items.Add("");
            foreach (Table table in tables)
            {
                weekTableCol.Items.Add(table.Name);
            }
            dataGridViewWeekTables.Columns.Add(weekTableCol);
        }

        private void FillDataGridViewWeekTables()
        {
            dataGridViewWeekTables.Rows.Clear();
            for (int i = 0; i < weekDays.Length; i++)
            {
                int index = dataGridViewWeekTables.Rows.Add();
                DataGridViewRow row = dataGridViewWeekTables.Rows[index];
                row.Cells["weekDay"].Value = weekDays[i];
                // A null slot shows as the empty entry that was added to the column's items.
                row.Cells["weekTable"].Value = weekTables[i] == null ? "" : weekTables[i].Name;
            }
            dataGridViewWeekTables.ClearSelection();
        }
    }
}
