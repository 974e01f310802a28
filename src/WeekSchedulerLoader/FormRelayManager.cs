/*
 * Shows the project's relays in a grid bound directly to that list, and lets the user add, rename
 * and delete relays and pick one to hand back. The caller sets relays and selectedRelay before
 * Load. Load builds the two columns, binds the list and moves the current cell to selectedRelay's
 * row. Double-click, Enter and the select button all go through SelectCurrentRelay, which is the
 * only place that sets dialogResult to OK. Several handlers use a row index as an index into
 * relays, so rows and list must stay in the same order.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace WeekSchedulerLoader
{
    public partial class FormRelayManager : Form
    {
        /// <summary>
        /// The project's own list: rows are bound to it, so adding, removing and editing relays
        /// change the project at once, whatever the dialog result.
        /// </summary>
        public SortableBindingList<Relay> relays;
        /// <summary>
        /// The note's relay on entry (may be null); the chosen relay on OK.
        /// </summary>
        public Relay selectedRelay;
        /// <summary>
        /// Stays Cancel unless a relay is chosen; callers read this field.
        /// </summary>
        public DialogResult dialogResult;

        public FormRelayManager()
        {
            InitializeComponent();

            // No drops are accepted on this grid.
            dataGridViewRelays.AllowDrop = false;
            dialogResult = DialogResult.Cancel;
        }

        private void FormRelayManager_Load(object sender, EventArgs e)
        {
            ReinitDataGridViewRelaysColumns();
            dataGridViewRelays.DataSource = relays;

            // IndexOf gives -1 when selectedRelay is null or not in the list, and then the current
            // cell is not moved.
            int index = relays.IndexOf(selectedRelay);
            if (index != -1)
            {
                dataGridViewRelays.CurrentCell = dataGridViewRelays.Rows[index].Cells["name"];
            }
        }

        private void dataGridViewRelays_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Index -1 is the column header row, and a double-click there does not choose
            // anything.
            if (e.RowIndex == -1)
                return;
            SelectCurrentRelay();
        }

        private void dataGridViewRelays_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                SelectCurrentRelay();
        }

        private void dataGridViewRelays_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            object value = dg.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            // Only edits in the name column are cleaned, and a null value is left as it is.
            if (value == null || e.ColumnIndex != dg.Columns["name"].Index)
                return;

            // The name is trimmed and cut to the controller's limit, as FormMain cuts note names.
            string name = ((string)value).Trim();
            if (name.Length > Relay.MAX_RELAY_DESCR_NAME_SIZE)
            {
                // If the cut ends inside a run of spaces, the second Trim removes them: for
                // example, "Hall light" cut to 5 characters gives "Hall ", which becomes "Hall".
                name = name.Remove(Relay.MAX_RELAY_DESCR_NAME_SIZE).Trim();
            }
            relays[e.RowIndex].Name = name;
            // Redraws the cell from the relay's trimmed Name instead of the text as it was typed.
            dg.UpdateCellValue(e.ColumnIndex, e.RowIndex);
        }

        private void dataGridViewRelays_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // This is raised, for example, when the number column gets text that does not convert
            // to its bound property type; CancelEdit then brings back the previous value.
            MessageBox.Show("Введено недопустимое значение", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            dataGridViewRelays.CancelEdit();
        }

        private void buttonAddRelay_Click(object sender, EventArgs e)
        {
            // The new relay takes the lowest number that no relay of the list has.
            for (int num = 1; num <= Relay.MAX_RELAY_NUMBER; num++)
            {
                // For example, with numbers 1, 2 and 4 taken, num 3 is the first to pass this
                // check.
                if (relays.Any(relay => relay.Num == num))
                    continue;

                Relay newRelay = new Relay();
                newRelay.Num = (byte)num;
                // Adding to the bound list adds the grid row and changes the project's list
                // straight away.
                relays.Add(newRelay);

                // The row is found by its list index, and editing then starts in the name cell
                // with its text selected.
                dataGridViewRelays.CurrentCell = dataGridViewRelays.Rows[relays.IndexOf(newRelay)].Cells["name"];
                dataGridViewRelays.BeginEdit(true);
                return;
            }

            MessageBox.Show("Все номера реле (до " + Relay.MAX_RELAY_NUMBER + ") уже заняты", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void buttonRemoveRelay_Click(object sender, EventArgs e)
        {
            if (dataGridViewRelays.CurrentRow == null)
            {
                MessageBox.Show("Не выбрано реле для удаления", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DialogResult res = MessageBox.Show("Удалить выбранное реле?",
                "Вопрос", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res == DialogResult.OK)
            {
                // The relay is removed from the project's list at once, and pressing Cancel later
                // does not bring it back.
                relays.RemoveAt(dataGridViewRelays.CurrentRow.Index);
            }
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            SelectCurrentRelay();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ReinitDataGridViewRelaysColumns()
        {
            dataGridViewRelays.Columns.Clear();
            dataGridViewRelays.DataSource = null;
            dataGridViewRelays.AutoGenerateColumns = false;
            dataGridViewRelays.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            DataGridViewTextBoxColumn numCol = new DataGridViewTextBoxColumn();
            numCol.Name = "num";
            // Bound to Relay.Num and left editable, so a typed number goes straight into the
            // relay.
            numCol.DataPropertyName = "Num";
            numCol.HeaderText = "№";
            numCol.Width = 40;
            numCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            numCol.Resizable = DataGridViewTriState.False;
            dataGridViewRelays.Columns.Add(numCol);

            DataGridViewTextBoxColumn nameCol = new DataGridViewTextBoxColumn();
            nameCol.Name = "name";
            nameCol.DataPropertyName = "Name";
            nameCol.HeaderText = "Описание";
            nameCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            nameCol.Resizable = DataGridViewTriState.True;
            dataGridViewRelays.Columns.Add(nameCol);
        }

        private void SelectCurrentRelay()
        {
            // An empty list has no row to choose, and the CurrentRow check also covers the case
            // where there is no current cell.
            if (relays.Count == 0 || dataGridViewRelays.CurrentRow == null)
            {
                MessageBox.Show("Не выбрано реле", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Commits a pending name edit, which runs the trimming in CellEndEdit, before the
            // relay is read.
            dataGridViewRelays.EndEdit();
            selectedRelay = relays[dataGridViewRelays.CurrentRow.Index];
            dialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
