/*
 * A fixed-size modal dialog that asks for a number; OK parses the text into the public id field
 * and closes with DialogResult.OK, while text that is not a number shows a message and keeps the
 * dialog open.
 */
namespace GatewaysEditor {
    using System;
    using System.Windows.Forms;

    internal class FindIdDia : Form {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox IdText;
        private System.Windows.Forms.Button Ok;
        private System.Windows.Forms.Button Cancel;
        public int id;

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.IdText = new System.Windows.Forms.TextBox();
            this.Ok = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID";
            // 
            // IdText
            // 
            this.IdText.Location = new System.Drawing.Point(64, 20);
            this.IdText.Name = "IdText";
            this.IdText.Size = new System.Drawing.Size(119, 20);
            this.IdText.TabIndex = 1;
            // 
            // Ok
            // 
            this.Ok.Location = new System.Drawing.Point(14, 60);
            this.Ok.Name = "Ok";
            this.Ok.Size = new System.Drawing.Size(82, 23);
            this.Ok.TabIndex = 2;
            this.Ok.Text = "OK";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(111, 60);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(82, 23);
            this.Cancel.TabIndex = 3;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // FindIdDia
            // 
            this.AcceptButton = this.Ok;
            this.CancelButton = this.Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(207, 100);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.IdText);
            this.Controls.Add(this.Ok);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindIdDia";
            this.Text = "Find ID";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FindIdDia() {
            this.InitializeComponent();
        }

        private void Ok_Click(object sender, EventArgs e) {
            if (!int.TryParse(IdText.Text, out id)) {
                MessageBox.Show("ID should be a numerical value");
                return;
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
