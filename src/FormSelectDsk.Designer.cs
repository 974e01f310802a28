partial class FormSelectDsk
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle69 = new System.Windows.Forms.DataGridViewCellStyle();
        this.buttonSelect = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.textBoxPrevent = new System.Windows.Forms.TextBox();
        this.dataGridViewDskDrives = new DragDropAbleDataGridView();
        this.checkBoxShowOnlyRemovableDrives = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDskDrives)).BeginInit();
        this.SuspendLayout();
        // 
        // buttonSelect
        // 
        this.buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.buttonSelect.Location = new System.Drawing.Point(12, 198);
        this.buttonSelect.Name = "buttonSelect";
        this.buttonSelect.Size = new System.Drawing.Size(136, 23);
        this.buttonSelect.TabIndex = 4;
        this.buttonSelect.Text = "Выбрать";
        this.buttonSelect.UseVisualStyleBackColor = true;
        this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
        // 
        // buttonCancel
        // 
        this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(160, 198);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(136, 23);
        this.buttonCancel.TabIndex = 5;
        this.buttonCancel.Text = "Отмена";
        this.buttonCancel.UseVisualStyleBackColor = true;
        this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
        // 
        // textBoxPrevent
        // 
        this.textBoxPrevent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.textBoxPrevent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.textBoxPrevent.Location = new System.Drawing.Point(13, 13);
        this.textBoxPrevent.Multiline = true;
        this.textBoxPrevent.Name = "textBoxPrevent";
        this.textBoxPrevent.ReadOnly = true;
        this.textBoxPrevent.Size = new System.Drawing.Size(283, 57);
        this.textBoxPrevent.TabIndex = 6;
        this.textBoxPrevent.Text = "Внимание, все лишние файлы в папках экспортируемого проекта на съемном носителе б" +
            "удут удалены";
        // 
        // dataGridViewDskDrives
        // 
        this.dataGridViewDskDrives.AllowDrop = true;
        this.dataGridViewDskDrives.AllowUserToAddRows = false;
        this.dataGridViewDskDrives.AllowUserToDeleteRows = false;
        this.dataGridViewDskDrives.AllowUserToResizeColumns = false;
        this.dataGridViewDskDrives.AllowUserToResizeRows = false;
        dataGridViewCellStyle69.BackColor = System.Drawing.Color.Gainsboro;
        dataGridViewCellStyle69.ForeColor = System.Drawing.Color.Black;
        dataGridViewCellStyle69.SelectionBackColor = System.Drawing.Color.RoyalBlue;
        dataGridViewCellStyle69.SelectionForeColor = System.Drawing.Color.White;
        this.dataGridViewDskDrives.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle69;
        this.dataGridViewDskDrives.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.dataGridViewDskDrives.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridViewDskDrives.Location = new System.Drawing.Point(12, 99);
        this.dataGridViewDskDrives.MultiSelect = false;
        this.dataGridViewDskDrives.Name = "dataGridViewDskDrives";
        this.dataGridViewDskDrives.ReadOnly = true;
        this.dataGridViewDskDrives.RowHeadersVisible = false;
        this.dataGridViewDskDrives.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        this.dataGridViewDskDrives.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.dataGridViewDskDrives.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.dataGridViewDskDrives.Size = new System.Drawing.Size(284, 93);
        this.dataGridViewDskDrives.TabIndex = 2;
        this.dataGridViewDskDrives.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewDskDrives_CellMouseDoubleClick);
        this.dataGridViewDskDrives.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewDskDrives_KeyDown);
        // 
        // checkBoxShowOnlyRemovableDrives
        // 
        this.checkBoxShowOnlyRemovableDrives.AutoSize = true;
        this.checkBoxShowOnlyRemovableDrives.Checked = true;
        this.checkBoxShowOnlyRemovableDrives.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxShowOnlyRemovableDrives.Location = new System.Drawing.Point(12, 76);
        this.checkBoxShowOnlyRemovableDrives.Name = "checkBoxShowOnlyRemovableDrives";
        this.checkBoxShowOnlyRemovableDrives.Size = new System.Drawing.Size(158, 17);
        this.checkBoxShowOnlyRemovableDrives.TabIndex = 3;
        this.checkBoxShowOnlyRemovableDrives.Text = "Только съемные носители";
        this.checkBoxShowOnlyRemovableDrives.UseVisualStyleBackColor = true;
        this.checkBoxShowOnlyRemovableDrives.CheckedChanged += new System.EventHandler(this.checkBoxShowOnlyRemovableDrives_CheckedChanged);
        // 
        // FormSelectDsk
        // 
        this.AcceptButton = this.buttonSelect;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(307, 233);
        this.Controls.Add(this.textBoxPrevent);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.buttonSelect);
        this.Controls.Add(this.dataGridViewDskDrives);
        this.Controls.Add(this.checkBoxShowOnlyRemovableDrives);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(315, 260);
        this.Name = "FormSelectDsk";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.Text = "Выбрать съемный носитель";
        this.Load += new System.EventHandler(this.FormSelectDsk_Load);
        ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDskDrives)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
    private System.Windows.Forms.Button buttonSelect;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.TextBox textBoxPrevent;
    private DragDropAbleDataGridView dataGridViewDskDrives;
    private System.Windows.Forms.CheckBox checkBoxShowOnlyRemovableDrives;
}
