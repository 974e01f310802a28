public partial class FormAddTable
{
    /// <summary>
    /// The required designer variable.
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
            this.labelGiveNameForTable = new System.Windows.Forms.Label();
            this.textBoxTableName = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonCreate = new System.Windows.Forms.Button();
            this.labelRestSymbols = new System.Windows.Forms.Label();
            this.textBoxRestSymbols = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelGiveNameForTable
            // 
            this.labelGiveNameForTable.AutoSize = true;
            this.labelGiveNameForTable.Location = new System.Drawing.Point(13, 13);
            this.labelGiveNameForTable.Name = "labelGiveNameForTable";
            this.labelGiveNameForTable.Size = new System.Drawing.Size(103, 13);
            this.labelGiveNameForTable.TabIndex = 0;
            this.labelGiveNameForTable.Text = "Название таблицы";
            // 
            // textBoxTableName
            // 
            this.textBoxTableName.Location = new System.Drawing.Point(16, 30);
            this.textBoxTableName.Name = "textBoxTableName";
            this.textBoxTableName.Size = new System.Drawing.Size(174, 20);
            this.textBoxTableName.TabIndex = 1;
            this.textBoxTableName.TextChanged += new System.EventHandler(this.textBoxTableName_TextChanged);
            this.textBoxTableName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxTableName_KeyDown);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(137, 82);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(109, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonCreate
            // 
            this.buttonCreate.Location = new System.Drawing.Point(15, 82);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size(109, 23);
            this.buttonCreate.TabIndex = 6;
            this.buttonCreate.Text = "Создать";
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // labelRestSymbols
            // 
            this.labelRestSymbols.AutoSize = true;
            this.labelRestSymbols.Location = new System.Drawing.Point(15, 59);
            this.labelRestSymbols.Name = "labelRestSymbols";
            this.labelRestSymbols.Size = new System.Drawing.Size(109, 13);
            this.labelRestSymbols.TabIndex = 8;
            this.labelRestSymbols.Text = "Осталось символов";
            // 
            // textBoxRestSymbols
            // 
            this.textBoxRestSymbols.Location = new System.Drawing.Point(130, 56);
            this.textBoxRestSymbols.Name = "textBoxRestSymbols";
            this.textBoxRestSymbols.ReadOnly = true;
            this.textBoxRestSymbols.Size = new System.Drawing.Size(33, 20);
            this.textBoxRestSymbols.TabIndex = 9;
            // 
            // FormAddTable
            // 
            this.AcceptButton = this.buttonCreate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(256, 117);
            this.Controls.Add(this.textBoxRestSymbols);
            this.Controls.Add(this.labelRestSymbols);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonCreate);
            this.Controls.Add(this.textBoxTableName);
            this.Controls.Add(this.labelGiveNameForTable);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(264, 144);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(264, 144);
            this.Name = "FormAddTable";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Добавить таблицу";
            this.Load += new System.EventHandler(this.FormAddTable_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
    }
    private System.Windows.Forms.Label labelGiveNameForTable;
    private System.Windows.Forms.TextBox textBoxTableName;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Label labelRestSymbols;
    private System.Windows.Forms.TextBox textBoxRestSymbols;
    private System.Windows.Forms.Button buttonCreate;

    #endregion
}
