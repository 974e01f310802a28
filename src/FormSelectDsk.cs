/*
 * Lets the user pick a ready drive from a grid that shows each drive's name and label, file
 * system, total size and free space, optionally limited to removable drives. The constructor
 * builds the columns, and the rows are filled on Load. Toggling the checkbox or receiving a
 * device-change message rebuilds the columns and refills the rows from DriveInfo.GetDrives. The
 * Select button, a double-click on a row or Enter in the grid re-reads the drives, matches the
 * selected row by its text, requires FAT32 and asks for confirmation before accepting a
 * non-removable drive. On success the drive goes into selectedDrive and dialogResult becomes OK;
 * otherwise dialogResult stays Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;

public partial class FormSelectDsk : Form
{
    /// <summary>
    /// Windows device-change message (0x219), raised when drives are attached or removed; WndProc
    /// uses it to refresh the list.
    /// </summary>
    const int WM_DEVICECHANGE = 537;

    /// <summary>
    /// Assigned only when TryToSelectDrive accepts a drive, so it stays null after a cancel.
    /// </summary>
    public DriveInfo selectedDrive;
    /// <summary>
    /// A result field separate from Form.DialogResult. It starts as Cancel and becomes OK only in
    /// TryToSelectDrive, so any other way of closing reports Cancel.
    /// </summary>
    public DialogResult dialogResult;

    DriveInfo[] allDrives;
    /// <summary>
    /// Controls both the row filter and the column set, since the extra "removableState" column
    /// exists only when this is false. The columns must be rebuilt whenever it changes, because the
    /// fill step writes to that column by name.
    /// </summary>
    bool showOnlyRemovableDrives;


    public FormSelectDsk()
    {
        InitializeComponent();

        // Matches the checkbox's designer default, Checked = true, so the first set of columns
        // agrees with the box.
        this.showOnlyRemovableDrives = true;

        this.dialogResult = DialogResult.Cancel;
        ReinitDataGridViewDskDrivesColumns();
    }

    private void FormSelectDsk_Load(object sender, EventArgs e)
    {
        FillDataGridViewDskDrives();
    }

    private void checkBoxShowOnlyRemovableDrives_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox checkBox = (CheckBox)sender;
        this.showOnlyRemovableDrives = checkBox.Checked;

        // The columns are rebuilt before the refill so that "removableState" exists exactly when
        // the fill step writes to it.
        ReinitDataGridViewDskDrivesColumns();
        FillDataGridViewDskDrives();
    }

    private void buttonSelect_Click(object sender, EventArgs e)
    {
        TryToSelectDrive();
    }

    private void dataGridViewDskDrives_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        // A RowIndex of -1 is the column header row, and a double-click there must not count as a
        // selection.
        if (e.RowIndex == -1)
        {
            return;
        }

        TryToSelectDrive();
    }
    private void dataGridViewDskDrives_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Enter)
        {
            return;
        }

        TryToSelectDrive();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    protected override void WndProc(ref Message m)
    {
        // The base handler runs first so the message is processed normally. Each device change
        // then rebuilds the grid, which also drops the user's current selection.
        base.WndProc(ref m);

        if (m.Msg == WM_DEVICECHANGE)
        {
            ReinitDataGridViewDskDrivesColumns();
            FillDataGridViewDskDrives();
        }
    }

    /// <summary>
    /// Drives are queried again here instead of reusing the listed ones, because they may have
    /// changed since the fill. A row is matched by the same "Name VolumeLabel" text the fill step
    /// built; for example, the row "E:\ USB" matches Name "E:\" with VolumeLabel "USB". If the user
    /// declines the non-removable prompt, no later drive matches, and the "not found" message is
    /// shown.
    /// </summary>
    private void TryToSelectDrive()
    {
        if (dataGridViewDskDrives.SelectedRows.Count == 1)
        {
            DataGridViewRow dataGridViewRow = dataGridViewDskDrives.SelectedRows[0];
            this.allDrives = DriveInfo.GetDrives();

            foreach (DriveInfo driveInfo in allDrives)
            {
                // IsReady is tested first because reading VolumeLabel or DriveFormat on a drive
                // that is not ready throws.
                if (driveInfo.IsReady && dataGridViewRow.Cells["driveLabelName"].Value.ToString() == driveInfo.Name + " " + driveInfo.VolumeLabel)
                {
                    // проверка файловой системы
                    if (driveInfo.DriveFormat != "FAT32")
                    {

                        // The format check is an exact string comparison, so NTFS or exFAT volumes
                        // are rejected.
                        MessageBox.Show("Выбранный диск имеет файловую систему \nотличную от FAT32.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // проверка на то, что диск - съемный носитель
                    bool drivePassedValidation = false;
                    // A non-removable drive is accepted only if the user confirms with OK.
                    if (driveInfo.DriveType != DriveType.Removable)
                    {
                        DialogResult dlgRes = MessageBox.Show("Выбранный диск не является съемным носителем.\nВыбрать несъемный носитель?", "Уведомление", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (dlgRes == DialogResult.OK)
                        {
                            drivePassedValidation = true;
                        }
                    }
                    else
                    {
                        drivePassedValidation = true;
                    }

                    if (drivePassedValidation)
                    {
                        this.selectedDrive = driveInfo;
                        this.dialogResult = DialogResult.OK;
                        // Both fields are set before Close, so the caller can read them once the
                        // dialog returns.
                        this.Close();
                        return;
                    }
                }
            }

            // Reached when no ready drive produces the selected row's text.
            MessageBox.Show("Выбранный диск не найден. Повторите выбор", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        else
        {
            MessageBox.Show("Не выбран диск", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    private void ReinitDataGridViewDskDrivesColumns()
    {
        // The grid is reset fully, and AutoGenerateColumns is off, so only the columns added below
        // appear.
        dataGridViewDskDrives.Columns.Clear();
        dataGridViewDskDrives.DataSource = null;

        dataGridViewDskDrives.AutoGenerateColumns = false;
        dataGridViewDskDrives.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

        if (!this.showOnlyRemovableDrives)
        {
            DataGridViewTextBoxColumn removableStateCol = new DataGridViewTextBoxColumn();
            removableStateCol.Name = "removableState";
            removableStateCol.HeaderText = "Съемный";
            removableStateCol.Width = 60;
            removableStateCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            removableStateCol.Resizable = DataGridViewTriState.False;
            dataGridViewDskDrives.Columns.Add(removableStateCol);
        }

        DataGridViewTextBoxColumn driveLabelNameCol = new DataGridViewTextBoxColumn();
        driveLabelNameCol.Name = "driveLabelName";
        driveLabelNameCol.HeaderText = "Имя";
        // This column takes the remaining width, while the others have fixed or content-based
        // widths.
        driveLabelNameCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        driveLabelNameCol.Resizable = DataGridViewTriState.False;
        dataGridViewDskDrives.Columns.Add(driveLabelNameCol);

        DataGridViewTextBoxColumn driveFormatCol = new DataGridViewTextBoxColumn();
        driveFormatCol.Name = "driveFormat";
        driveFormatCol.HeaderText = "Формат";
        driveFormatCol.Width = 55;
        driveFormatCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        driveFormatCol.Resizable = DataGridViewTriState.False;
        dataGridViewDskDrives.Columns.Add(driveFormatCol);

        DataGridViewTextBoxColumn totalSizeCol = new DataGridViewTextBoxColumn();
        totalSizeCol.Name = "totalSize";
        totalSizeCol.HeaderText = "Размер";
        totalSizeCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        totalSizeCol.Resizable = DataGridViewTriState.False;
        dataGridViewDskDrives.Columns.Add(totalSizeCol);

        DataGridViewTextBoxColumn availableSpaceCol = new DataGridViewTextBoxColumn();
        availableSpaceCol.Name = "availableSpace";
        availableSpaceCol.HeaderText = "Доступно";
        availableSpaceCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        availableSpaceCol.Resizable = DataGridViewTriState.False;
        dataGridViewDskDrives.Columns.Add(availableSpaceCol);

    }

    private void FillDataGridViewDskDrives()
    {
        // The rows are cleared first so that repeated refreshes do not duplicate drives.
        dataGridViewDskDrives.Rows.Clear();
        
        this.allDrives = DriveInfo.GetDrives();
        foreach (DriveInfo driveInfo in allDrives)
        {
            bool includeDriveList = false;
            // Drives that are not ready are skipped, because their label, format and sizes cannot
            // be read.
            if (driveInfo.IsReady)
            {
                if (this.showOnlyRemovableDrives)
                {
                    if (driveInfo.DriveType == DriveType.Removable)
                    {
                        includeDriveList = true;
                    }
                }
                else
                {
                    includeDriveList = true;
                }
            }

            if (includeDriveList)
            {
                dataGridViewDskDrives.Rows.Add();
                // Rows.Add() appends an empty row, which is last, so it is fetched with Count - 1.
                DataGridViewRow dataGridViewRow = dataGridViewDskDrives.Rows[dataGridViewDskDrives.Rows.Count - 1];

                if (!this.showOnlyRemovableDrives)
                {
                    if (driveInfo.DriveType == DriveType.Removable)
                    {
                        dataGridViewRow.Cells["removableState"].Value = true;
                    }
                    else
                    {
                        dataGridViewRow.Cells["removableState"].Value = false;
                    }
                }

                dataGridViewRow.Cells["driveLabelName"].Value = driveInfo.Name + " " + driveInfo.VolumeLabel;
                dataGridViewRow.Cells["driveFormat"].Value = driveInfo.DriveFormat;
                // The sizes are stored as raw byte counts.
                dataGridViewRow.Cells["totalSize"].Value = driveInfo.TotalSize;
                dataGridViewRow.Cells["availableSpace"].Value = driveInfo.AvailableFreeSpace;
            }
        }
        // Leaves no row preselected, so TryToSelectDrive needs an explicit pick by the user.
        dataGridViewDskDrives.ClearSelection();
    }
}
