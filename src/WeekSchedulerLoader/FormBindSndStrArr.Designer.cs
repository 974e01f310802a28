namespace WeekSchedulerLoader
{
    partial class FormBindSndStrArr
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSaveAndExit = new System.Windows.Forms.Button();
            this.dataGridViewSnd = new global::DragDropAbleDataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSnd)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(255, 308);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(118, 23);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSaveAndExit
            // 
            this.buttonSaveAndExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSaveAndExit.Location = new System.Drawing.Point(11, 308);
            this.buttonSaveAndExit.Name = "buttonSaveAndExit";
            this.buttonSaveAndExit.Size = new System.Drawing.Size(170, 23);
            this.buttonSaveAndExit.TabIndex = 12;
            this.buttonSaveAndExit.Text = "Сохранить и выйти";
            this.buttonSaveAndExit.UseVisualStyleBackColor = true;
            this.buttonSaveAndExit.Click += new System.EventHandler(this.buttonSaveAndExit_Click);
            // 
            // dataGridViewSnd
            // 
            this.dataGridViewSnd.AllowDrop = true;
            this.dataGridViewSnd.AllowUserToAddRows = false;
            this.dataGridViewSnd.AllowUserToDeleteRows = false;
            this.dataGridViewSnd.AllowUserToResizeColumns = false;
            this.dataGridViewSnd.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridViewSnd.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewSnd.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewSnd.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewSnd.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewSnd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewSnd.Location = new System.Drawing.Point(11, 12);
            this.dataGridViewSnd.MultiSelect = false;
            this.dataGridViewSnd.Name = "dataGridViewSnd";
            this.dataGridViewSnd.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewSnd.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewSnd.Size = new System.Drawing.Size(362, 290);
            this.dataGridViewSnd.TabIndex = 11;
            this.dataGridViewSnd.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSnd_CellDoubleClick);
            this.dataGridViewSnd.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewSnd_RowsAdded);
            this.dataGridViewSnd.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSnd_CellEndEdit);
            this.dataGridViewSnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewSnd_KeyDown);
            this.dataGridViewSnd.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSnd_CellContentClick);
            // 
            // FormBindSndStrArr
            // 
            this.AcceptButton = this.buttonSaveAndExit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(385, 343);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSaveAndExit);
            this.Controls.Add(this.dataGridViewSnd);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(393, 370);
            this.Name = "FormBindSndStrArr";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "FormBindSndStrArr";
            this.Load += new System.EventHandler(this.FormBindSndStrArr_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSnd)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSaveAndExit;
        private DragDropAbleDataGridView dataGridViewSnd;
    }
}
