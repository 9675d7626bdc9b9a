namespace GatewaysEditor
{
    partial class SwingLightDia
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwingLightDia));
            this.Ok = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.ActiveTypeCombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.StrengthText = new System.Windows.Forms.TextBox();
            this.RedText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.GreenText = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.BlueText = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SwingSpeedText = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.SwingDistText = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.FlipCheck = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // Ok
            // 
            this.Ok.Location = new System.Drawing.Point(55, 283);
            this.Ok.Name = "Ok";
            this.Ok.Size = new System.Drawing.Size(82, 23);
            this.Ok.TabIndex = 5;
            this.Ok.Text = "OK";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(152, 283);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(82, 23);
            this.Cancel.TabIndex = 6;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // ActiveTypeCombo
            // 
            this.ActiveTypeCombo.FormattingEnabled = true;
            this.ActiveTypeCombo.Items.AddRange(new object[] {
            "On",
            "Off",
            "FlickerMostlyOn",
            "FlickerMostlyOff"});
            this.ActiveTypeCombo.Location = new System.Drawing.Point(111, 28);
            this.ActiveTypeCombo.Name = "ActiveTypeCombo";
            this.ActiveTypeCombo.Size = new System.Drawing.Size(120, 21);
            this.ActiveTypeCombo.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(41, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Active Type";
            this.toolTip.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Strength";
            this.toolTip.SetToolTip(this.label1, "The strength of the light by how far it travels in game units. [0..50]\r\n");
            // 
            // StrengthText
            // 
            this.StrengthText.Location = new System.Drawing.Point(111, 56);
            this.StrengthText.Name = "StrengthText";
            this.StrengthText.Size = new System.Drawing.Size(120, 20);
            this.StrengthText.TabIndex = 14;
            // 
            // RedText
            // 
            this.RedText.Location = new System.Drawing.Point(111, 82);
            this.RedText.Name = "RedText";
            this.RedText.Size = new System.Drawing.Size(120, 20);
            this.RedText.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(78, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Red";
            this.toolTip.SetToolTip(this.label2, "The amount of red in the light. [0..255]");
            // 
            // GreenText
            // 
            this.GreenText.Location = new System.Drawing.Point(111, 108);
            this.GreenText.Name = "GreenText";
            this.GreenText.Size = new System.Drawing.Size(120, 20);
            this.GreenText.TabIndex = 18;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(69, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Green";
            this.toolTip.SetToolTip(this.label4, "The amount of green in the light. [0..255]");
            // 
            // BlueText
            // 
            this.BlueText.Location = new System.Drawing.Point(111, 134);
            this.BlueText.Name = "BlueText";
            this.BlueText.Size = new System.Drawing.Size(120, 20);
            this.BlueText.TabIndex = 20;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(77, 137);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Blue";
            this.toolTip.SetToolTip(this.label5, "The amount of blue in the light. [0..255]");
            // 
            // SwingSpeedText
            // 
            this.SwingSpeedText.Location = new System.Drawing.Point(111, 204);
            this.SwingSpeedText.Name = "SwingSpeedText";
            this.SwingSpeedText.Size = new System.Drawing.Size(120, 20);
            this.SwingSpeedText.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(35, 207);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "Swing Speed";
            this.toolTip.SetToolTip(this.label6, "The speed the light swings.");
            // 
            // SwingDistText
            // 
            this.SwingDistText.Location = new System.Drawing.Point(111, 178);
            this.SwingDistText.Name = "SwingDistText";
            this.SwingDistText.Size = new System.Drawing.Size(120, 20);
            this.SwingDistText.TabIndex = 22;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(24, 181);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Swing Distance";
            this.toolTip.SetToolTip(this.label7, "How far the light swings in degrees.");
            // 
            // FlipCheck
            // 
            this.FlipCheck.AutoSize = true;
            this.FlipCheck.Location = new System.Drawing.Point(124, 230);
            this.FlipCheck.Name = "FlipCheck";
            this.FlipCheck.Size = new System.Drawing.Size(42, 17);
            this.FlipCheck.TabIndex = 26;
            this.FlipCheck.Text = "Flip";
            this.toolTip.SetToolTip(this.FlipCheck, "If checked the light will swing from the right hand side rather than the left.");
            this.FlipCheck.UseVisualStyleBackColor = true;
            // 
            // SwingLightDia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 336);
            this.Controls.Add(this.FlipCheck);
            this.Controls.Add(this.SwingSpeedText);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.SwingDistText);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.BlueText);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.GreenText);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.RedText);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.StrengthText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ActiveTypeCombo);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwingLightDia";
            this.Text = "Swing Light";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button Ok;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.ComboBox ActiveTypeCombo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox StrengthText;
        private System.Windows.Forms.TextBox RedText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox GreenText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox BlueText;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox SwingSpeedText;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox SwingDistText;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox FlipCheck;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
