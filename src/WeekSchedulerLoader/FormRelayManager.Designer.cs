namespace WeekSchedulerLoader
{
    partial class FormRelayManager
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonAddRelay = new System.Windows.Forms.Button();
            this.buttonRemoveRelay = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.dataGridViewRelays = new DragDropAbleDataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRelays)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonAddRelay
            // 
            this.buttonAddRelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAddRelay.Location = new System.Drawing.Point(11, 308);
            this.buttonAddRelay.Name = "buttonAddRelay";
            this.buttonAddRelay.Size = new System.Drawing.Size(85, 23);
            this.buttonAddRelay.TabIndex = 1;
            this.buttonAddRelay.Text = "Добавить реле";
            this.buttonAddRelay.UseVisualStyleBackColor = true;
            this.buttonAddRelay.Click += new System.EventHandler(this.buttonAddRelay_Click);
            // 
            // buttonRemoveRelay
            // 
            this.buttonRemoveRelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRemoveRelay.Location = new System.Drawing.Point(102, 308);
            this.buttonRemoveRelay.Name = "buttonRemoveRelay";
            this.buttonRemoveRelay.Size = new System.Drawing.Size(85, 23);
            this.buttonRemoveRelay.TabIndex = 2;
            this.buttonRemoveRelay.Text = "Удалить реле";
            this.buttonRemoveRelay.UseVisualStyleBackColor = true;
            this.buttonRemoveRelay.Click += new System.EventHandler(this.buttonRemoveRelay_Click);
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelect.Location = new System.Drawing.Point(197, 308);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(85, 23);
            this.buttonSelect.TabIndex = 3;
            this.buttonSelect.Text = "Выбрать";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(288, 308);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // dataGridViewRelays
            // 
            this.dataGridViewRelays.AllowUserToAddRows = false;
            this.dataGridViewRelays.AllowUserToDeleteRows = false;
            this.dataGridViewRelays.AllowUserToResizeColumns = false;
            this.dataGridViewRelays.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridViewRelays.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewRelays.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewRelays.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewRelays.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewRelays.Location = new System.Drawing.Point(11, 12);
            this.dataGridViewRelays.MultiSelect = false;
            this.dataGridViewRelays.Name = "dataGridViewRelays";
            this.dataGridViewRelays.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewRelays.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewRelays.Size = new System.Drawing.Size(362, 290);
            this.dataGridViewRelays.TabIndex = 0;
            this.dataGridViewRelays.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRelays_CellDoubleClick);
            this.dataGridViewRelays.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRelays_CellEndEdit);
            this.dataGridViewRelays.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewRelays_DataError);
            this.dataGridViewRelays.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewRelays_KeyDown);
            // 
            // FormRelayManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(385, 343);
            this.Controls.Add(this.buttonAddRelay);
            this.Controls.Add(this.buttonRemoveRelay);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.dataGridViewRelays);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(393, 370);
            this.Name = "FormRelayManager";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Реле";
            this.Load += new System.EventHandler(this.FormRelayManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRelays)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonAddRelay;
        private System.Windows.Forms.Button buttonRemoveRelay;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonCancel;
        private DragDropAbleDataGridView dataGridViewRelays;
    }
}
