/*
 * Lets the user pick a sound file and, if hasInvertProp is set, an inversion flag for each element
 * of a caller-supplied Input array, shown as one grid row per element. The caller sets arr and
 * hasInvertProp before showing the form, and reads dialogResult after it closes. Double-clicking
 * the file cell opens a file dialog, checks the file with Wave.CheckWavFileHeader and writes the
 * chosen path straight into the matching array element. Delete clears that path. Changes go into
 * the array's Input objects as they are made, so Cancel leaves them in place; only dialogResult
 * tells the caller which button closed the form.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.IO;

namespace WeekSchedulerLoader
{
    public partial class FormBindSndStrArr : Form
    {
		/// <summary>
		/// Must be set before the form loads; if it is still null, Load closes the form at once.
		/// Row i of the grid is bound to arr[i].
		/// </summary>
		public Input[] arr;
        /// <summary>
        /// Kept apart from Form.DialogResult. It stays Cancel unless the save button is clicked,
        /// which sets it to OK.
        /// </summary>
        public DialogResult dialogResult;
        /// <summary>
        /// Read when the columns are built, so it must be set before Load; it decides whether the
        /// "isInverted" column exists at all.
        /// </summary>
        public bool hasInvertProp;


        public FormBindSndStrArr()
        {
            InitializeComponent();

            // Overrides the AllowDrop = true that InitializeComponent sets on the grid.
            dataGridViewSnd.AllowDrop = false;
			dialogResult = DialogResult.Cancel;
			hasInvertProp = false;
        }
        private void FormBindSndStrArr_Load(object sender, EventArgs e)
        {
			if (arr == null)
			{
				this.Close();
				return;
			}

            // The columns have to exist before binding, because FillDataGridViewSnd and
            // StoreDataToDataGridViewRow look cells up by the column names created here.
            ReinitDataGridViewSndColumns();
            FillDataGridViewSnd();
        }
        private void dataGridViewSnd_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            // Each row created by binding gets its file-name and flag cells filled from its bound
            // Input. The "№" cell is filled later by FillDataGridViewSnd.
            StoreDataToDataGridViewRow(dg.Rows[e.RowIndex]);
        }
        private void dataGridViewSnd_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete acts only while the current row is not selected as a whole row.
            // FillDataGridViewSnd clears the selection, so this holds when the form opens.
            if (e.KeyCode == Keys.Delete && dataGridViewSnd.CurrentRow != null && !dataGridViewSnd.CurrentRow.Selected)
                DataGridViewInitValOfCurrentCell();
        }
        private void dataGridViewSnd_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // An index of -1 means a header cell was clicked, and there is no Input behind it.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
				return;
            DataGridView dg = (DataGridView)sender;
            GetAndStoreSndTrkName(dg.Rows[e.RowIndex].Cells[e.ColumnIndex]);
        }
        private void dataGridViewSnd_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;

            if (hasInvertProp && e.ColumnIndex == dg.Columns["isInverted"].Index)
            {
                // Commits a checkbox click at once, so CellEndEdit copies the new flag into the
                // Input without the user leaving the cell.
                dg.EndEdit();
            }
        }
        private void dataGridViewSnd_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            object newValue = dg.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (newValue == null)
				return;
            // The same object as the matching arr element, so assigning to it changes the caller's
            // array.
            Input input = (Input)dg.Rows[e.RowIndex].DataBoundItem;
            if (newValue.GetType() == typeof(string))
            {
                newValue = ((string)newValue).Trim();
            }

            if (hasInvertProp && e.ColumnIndex == dg.Columns["isInverted"].Index)
            {
                // Cells in the checkbox column hold a bool, so the cast follows from the column
                // check above.
                input.isInverted = (bool)newValue;
            }
        }
        private void buttonSaveAndExit_Click(object sender, EventArgs e)
        {
			dialogResult = DialogResult.OK;
            this.Close();
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void ReinitDataGridViewSndColumns()
        {
            // Clearing DataSource here makes FillDataGridViewSnd bind arr again. With
            // AutoGenerateColumns off, only the columns added below appear.
            dataGridViewSnd.Columns.Clear();
            dataGridViewSnd.DataSource = null;
            dataGridViewSnd.AutoGenerateColumns = false;
            dataGridViewSnd.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            DataGridViewTextBoxColumn numCol = new DataGridViewTextBoxColumn();
            numCol.Name = "numZone";
            numCol.HeaderText = "№";
            numCol.Width = 40;
            numCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            numCol.Resizable = DataGridViewTriState.False;
            numCol.ReadOnly = true;
            dataGridViewSnd.Columns.Add(numCol);

			if (hasInvertProp)
			{
				DataGridViewCheckBoxColumn isInvertedCol = new DataGridViewCheckBoxColumn();
				isInvertedCol.Name = "isInverted";
				isInvertedCol.DataPropertyName = "isInverted";
				isInvertedCol.HeaderText = "Инв.";
				isInvertedCol.Width = 40;
				isInvertedCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
				isInvertedCol.Resizable = DataGridViewTriState.False;
				dataGridViewSnd.Columns.Add(isInvertedCol);
			}

            DataGridViewTextBoxColumn sndTrkCol = new DataGridViewTextBoxColumn();
            sndTrkCol.Name = "sndTrk";
            sndTrkCol.HeaderText = "Файл оповещения";
            sndTrkCol.Width = 260;
            sndTrkCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            sndTrkCol.Resizable = DataGridViewTriState.True;
            sndTrkCol.ReadOnly = true;
            dataGridViewSnd.Columns.Add(sndTrkCol);
        }
        private void FillDataGridViewSnd()
        {
			// After ReinitDataGridViewSndColumns the source is null, so arr is bound here and
			// RowsAdded fires for each element.
			if (dataGridViewSnd.DataSource == null)
			{
                dataGridViewSnd.DataSource = arr;
			}

            dataGridViewSnd.ClearSelection();
            foreach (DataGridViewRow row in dataGridViewSnd.Rows)
            {
                // Gives 1-based labels, so the first row shows "№1" and the third shows "№3".
                row.Cells["numZone"].Value = "№" + (1 + dataGridViewSnd.Rows.IndexOf(row)).ToString();
                StoreDataToDataGridViewRow(row);
            }
            dataGridViewSnd.ClearSelection();
        }
        private void StoreDataToDataGridViewRow(DataGridViewRow row)
        {

            Input input = (Input)row.DataBoundItem;
            if (input != null)
            {
				// Shows the name only; a path such as C:\snd\bell.wav appears as "bell", and a
				// null path gives an empty cell.
				row.Cells["sndTrk"].Value = Path.GetFileNameWithoutExtension(input.sndTrkFile);

				if (hasInvertProp)
				{
					row.Cells["isInverted"].Value = input.isInverted;
				}
            }
            else
            {
                row.Cells["sndTrk"].Value = null;
            }
        }
        private void GetAndStoreSndTrkName(DataGridViewCell cell)
        {
            // Rows beyond the array's length have no element to update.
            if (cell.RowIndex >= this.arr.Length)
				return;

            object cellValue = cell.Value;
            if (cell.ColumnIndex == this.dataGridViewSnd.Columns["sndTrk"].Index)
            {
                // Passing the field by ref lets the dialog write the chosen path straight into the
                // Input, and cellValue receives its short name. If the user cancels or the file is
                // rejected, both keep their old values.
                GetTrackSoundFile(ref arr[cell.RowIndex].sndTrkFile, ref cellValue);
            }
            else
			{
				return;
			}
            cell.Value = cellValue;
        }
        private void DataGridViewInitValOfCurrentCell()
        {
            DataGridView dg = this.dataGridViewSnd;
            DataGridViewCell cell = dg.CurrentCell;
            // Uses CurrentCell; KeyDown has already made sure a current row exists.
            if (cell.RowIndex >= this.arr.Length)
				return;

            object cellValue = cell.Value;
            if (cellValue == null)
				return;

            if (cell.ColumnIndex == dg.Columns["sndTrk"].Index)
            {
                // Clears the stored path and blanks the cell, which is the state
                // StoreDataToDataGridViewRow shows for a null path.
                arr[cell.RowIndex].sndTrkFile = null;
                cellValue = "";
                cell.Value = cellValue;
            }

        }
        private void GetTrackSoundFile(ref string soundtrackFilePath, ref object soundtrackFileName)
        {
			OpenFileDialog ofd = new OpenFileDialog();
            ofd.RestoreDirectory = true;

			var savedFileName = soundtrackFilePath;
            // File.Exists is false for a null or missing path, so the dialog then opens in its
            // default folder.
            if (File.Exists(savedFileName))
            {
                ofd.InitialDirectory = Path.GetDirectoryName(savedFileName);
            }

            ofd.Title = "Выбрать аудиофайл";
            ofd.Multiselect = false;
            ofd.Filter = "WAV аудиофайлы (*.wav)|*.wav|All files (*.*)|*.*";
            // FilterIndex is 1-based, so the WAV filter is selected first.
            ofd.FilterIndex = 1;

			var dr = ofd.ShowDialog();
            if (dr == DialogResult.OK)
			{
				savedFileName = ofd.FileName;
				if (savedFileName != null)
				{
					// CheckWavFileHeader has already shown why the file was rejected, so returning
					// here keeps the previous path and name.
					if (!Wave.CheckWavFileHeader(savedFileName))
					{
						return;
					}
					soundtrackFileName = Path.GetFileNameWithoutExtension(savedFileName);
					soundtrackFilePath = savedFileName;
				}
			}
		}
	}
}
