partial class FormShowExportProgress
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
        this.buttonStop = new System.Windows.Forms.Button();
        this.textBoxShowProgress = new System.Windows.Forms.TextBox();
        this.SuspendLayout();
        // 
        // buttonStop
        // 
        this.buttonStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonStop.Location = new System.Drawing.Point(209, 104);
        this.buttonStop.Name = "buttonStop";
        this.buttonStop.Size = new System.Drawing.Size(194, 23);
        this.buttonStop.TabIndex = 4;
        this.buttonStop.Text = "Прервать экспорт";
        this.buttonStop.UseVisualStyleBackColor = true;
        this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
        // 
        // textBoxShowProgress
        // 
        this.textBoxShowProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.textBoxShowProgress.Location = new System.Drawing.Point(13, 13);
        this.textBoxShowProgress.Multiline = true;
        this.textBoxShowProgress.Name = "textBoxShowProgress";
        this.textBoxShowProgress.ReadOnly = true;
        this.textBoxShowProgress.Size = new System.Drawing.Size(390, 84);
        this.textBoxShowProgress.TabIndex = 6;
        // 
        // FormShowExportProgress
        // 
        this.AcceptButton = this.buttonStop;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(413, 139);
        this.Controls.Add(this.textBoxShowProgress);
        this.Controls.Add(this.buttonStop);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormShowExportProgress";
        this.Text = "Экспорт проекта";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormShowExportProgress_FormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
    private System.Windows.Forms.Button buttonStop;
    public System.Windows.Forms.TextBox textBoxShowProgress;
}
