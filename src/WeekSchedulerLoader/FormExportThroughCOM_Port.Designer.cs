namespace WeekSchedulerLoader
{
    partial class FormExportThroughCOM_Port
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
            this.labelCOM_Port = new System.Windows.Forms.Label();
            this.comboBoxCOM_Port = new System.Windows.Forms.ComboBox();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCOM_Port
            // 
            this.labelCOM_Port.AutoSize = true;
            this.labelCOM_Port.Location = new System.Drawing.Point(12, 15);
            this.labelCOM_Port.Name = "labelCOM_Port";
            this.labelCOM_Port.Size = new System.Drawing.Size(56, 13);
            this.labelCOM_Port.TabIndex = 0;
            this.labelCOM_Port.Text = "COM-порт";
            // 
            // comboBoxCOM_Port
            // 
            this.comboBoxCOM_Port.FormattingEnabled = true;
            this.comboBoxCOM_Port.Location = new System.Drawing.Point(80, 12);
            this.comboBoxCOM_Port.Name = "comboBoxCOM_Port";
            this.comboBoxCOM_Port.Size = new System.Drawing.Size(168, 21);
            this.comboBoxCOM_Port.TabIndex = 1;
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(12, 45);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(114, 23);
            this.buttonExport.TabIndex = 2;
            this.buttonExport.Text = "Экспорт";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(134, 45);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(114, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormExportThroughCOM_Port
            // 
            this.AcceptButton = this.buttonExport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(260, 80);
            this.Controls.Add(this.labelCOM_Port);
            this.Controls.Add(this.comboBoxCOM_Port);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExportThroughCOM_Port";
            this.Text = "Экспорт через COM-порт";
            this.Load += new System.EventHandler(this.FormExportThroughCOM_Port_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelCOM_Port;
        private System.Windows.Forms.ComboBox comboBoxCOM_Port;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonCancel;
    }
}
