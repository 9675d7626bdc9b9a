namespace GatewaysEditor {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal partial class HelpPointDia : Form {
        private IContainer components;
        private System.Windows.Forms.Button Ok;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox JumpBoostText;
        private System.Windows.Forms.TextBox PastEchoesText;
        private System.Windows.Forms.TextBox TimeExtendsText;
        private System.Windows.Forms.TextBox EnemiesText;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox MultiGunCheck;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox CompleteIdText;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox TorchCheck;
        private System.Windows.Forms.CheckBox MirrorCheck;
        private System.Windows.Forms.CheckBox TimeSuitCheck;
        private System.Windows.Forms.CheckBox TimeGunCheck;
        private System.Windows.Forms.CheckBox RotationGunCheck;
        private System.Windows.Forms.CheckBox ResizingGunCheck;
        private System.Windows.Forms.CheckBox GatewayGunCheck;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox DescText;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpPointDia));
            this.Ok = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.JumpBoostText = new System.Windows.Forms.TextBox();
            this.PastEchoesText = new System.Windows.Forms.TextBox();
            this.TimeExtendsText = new System.Windows.Forms.TextBox();
            this.EnemiesText = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MultiGunCheck = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CompleteIdText = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TorchCheck = new System.Windows.Forms.CheckBox();
            this.MirrorCheck = new System.Windows.Forms.CheckBox();
            this.TimeSuitCheck = new System.Windows.Forms.CheckBox();
            this.TimeGunCheck = new System.Windows.Forms.CheckBox();
            this.RotationGunCheck = new System.Windows.Forms.CheckBox();
            this.ResizingGunCheck = new System.Windows.Forms.CheckBox();
            this.GatewayGunCheck = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.DescText = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Ok
            // 
            this.Ok.Location = new System.Drawing.Point(49, 361);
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
            this.Cancel.Location = new System.Drawing.Point(146, 361);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(82, 23);
            this.Cancel.TabIndex = 6;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 147);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "JumpBoosts";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(31, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "PastEchoes";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(27, 199);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "TimeExtends";
            // 
            // JumpBoostText
            // 
            this.JumpBoostText.Location = new System.Drawing.Point(101, 144);
            this.JumpBoostText.Name = "JumpBoostText";
            this.JumpBoostText.Size = new System.Drawing.Size(120, 20);
            this.JumpBoostText.TabIndex = 16;
            // 
            // PastEchoesText
            // 
            this.PastEchoesText.Location = new System.Drawing.Point(101, 170);
            this.PastEchoesText.Name = "PastEchoesText";
            this.PastEchoesText.Size = new System.Drawing.Size(120, 20);
            this.PastEchoesText.TabIndex = 17;
            // 
            // TimeExtendsText
            // 
            this.TimeExtendsText.Location = new System.Drawing.Point(101, 196);
            this.TimeExtendsText.Name = "TimeExtendsText";
            this.TimeExtendsText.Size = new System.Drawing.Size(120, 20);
            this.TimeExtendsText.TabIndex = 18;
            // 
            // EnemiesText
            // 
            this.EnemiesText.Location = new System.Drawing.Point(113, 289);
            this.EnemiesText.Name = "EnemiesText";
            this.EnemiesText.Size = new System.Drawing.Size(120, 20);
            this.EnemiesText.TabIndex = 19;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(49, 292);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 13);
            this.label5.TabIndex = 20;
            this.label5.Text = "Enemy IDs";
            this.toolTip.SetToolTip(this.label5, "A comma separated list containing the IDs of all enemies\r\nthat might otherwise b" +
        "e in the way when playing back\r\nthe solution to the puzzle.");
            // 
            // MultiGunCheck
            // 
            this.MultiGunCheck.AutoSize = true;
            this.MultiGunCheck.Location = new System.Drawing.Point(159, 108);
            this.MultiGunCheck.Name = "MultiGunCheck";
            this.MultiGunCheck.Size = new System.Drawing.Size(68, 17);
            this.MultiGunCheck.TabIndex = 21;
            this.MultiGunCheck.Text = "MultiGun";
            this.MultiGunCheck.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(42, 318);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "Complete ID";
            this.toolTip.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // CompleteIdText
            // 
            this.CompleteIdText.Location = new System.Drawing.Point(113, 315);
            this.CompleteIdText.Name = "CompleteIdText";
            this.CompleteIdText.Size = new System.Drawing.Size(120, 20);
            this.CompleteIdText.TabIndex = 22;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TorchCheck);
            this.groupBox1.Controls.Add(this.MirrorCheck);
            this.groupBox1.Controls.Add(this.TimeSuitCheck);
            this.groupBox1.Controls.Add(this.TimeGunCheck);
            this.groupBox1.Controls.Add(this.RotationGunCheck);
            this.groupBox1.Controls.Add(this.TimeExtendsText);
            this.groupBox1.Controls.Add(this.ResizingGunCheck);
            this.groupBox1.Controls.Add(this.PastEchoesText);
            this.groupBox1.Controls.Add(this.GatewayGunCheck);
            this.groupBox1.Controls.Add(this.JumpBoostText);
            this.groupBox1.Controls.Add(this.MultiGunCheck);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(251, 232);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Required Items";
            // 
            // TorchCheck
            // 
            this.TorchCheck.AutoSize = true;
            this.TorchCheck.Location = new System.Drawing.Point(159, 39);
            this.TorchCheck.Name = "TorchCheck";
            this.TorchCheck.Size = new System.Drawing.Size(54, 17);
            this.TorchCheck.TabIndex = 28;
            this.TorchCheck.Text = "Torch";
            this.TorchCheck.UseVisualStyleBackColor = true;
            // 
            // MirrorCheck
            // 
            this.MirrorCheck.AutoSize = true;
            this.MirrorCheck.Location = new System.Drawing.Point(159, 62);
            this.MirrorCheck.Name = "MirrorCheck";
            this.MirrorCheck.Size = new System.Drawing.Size(52, 17);
            this.MirrorCheck.TabIndex = 27;
            this.MirrorCheck.Text = "Mirror";
            this.MirrorCheck.UseVisualStyleBackColor = true;
            // 
            // TimeSuitCheck
            // 
            this.TimeSuitCheck.AutoSize = true;
            this.TimeSuitCheck.Location = new System.Drawing.Point(159, 85);
            this.TimeSuitCheck.Name = "TimeSuitCheck";
            this.TimeSuitCheck.Size = new System.Drawing.Size(70, 17);
            this.TimeSuitCheck.TabIndex = 26;
            this.TimeSuitCheck.Text = "Time Suit";
            this.TimeSuitCheck.UseVisualStyleBackColor = true;
            // 
            // TimeGunCheck
            // 
            this.TimeGunCheck.AutoSize = true;
            this.TimeGunCheck.Location = new System.Drawing.Point(25, 85);
            this.TimeGunCheck.Name = "TimeGunCheck";
            this.TimeGunCheck.Size = new System.Drawing.Size(105, 17);
            this.TimeGunCheck.TabIndex = 25;
            this.TimeGunCheck.Text = "Time Travel Gun";
            this.TimeGunCheck.UseVisualStyleBackColor = true;
            // 
            // RotationGunCheck
            // 
            this.RotationGunCheck.AutoSize = true;
            this.RotationGunCheck.Location = new System.Drawing.Point(25, 108);
            this.RotationGunCheck.Name = "RotationGunCheck";
            this.RotationGunCheck.Size = new System.Drawing.Size(89, 17);
            this.RotationGunCheck.TabIndex = 24;
            this.RotationGunCheck.Text = "Rotation Gun";
            this.RotationGunCheck.UseVisualStyleBackColor = true;
            // 
            // ResizingGunCheck
            // 
            this.ResizingGunCheck.AutoSize = true;
            this.ResizingGunCheck.Location = new System.Drawing.Point(25, 62);
            this.ResizingGunCheck.Name = "ResizingGunCheck";
            this.ResizingGunCheck.Size = new System.Drawing.Size(89, 17);
            this.ResizingGunCheck.TabIndex = 23;
            this.ResizingGunCheck.Text = "Resizing Gun";
            this.ResizingGunCheck.UseVisualStyleBackColor = true;
            // 
            // GatewayGunCheck
            // 
            this.GatewayGunCheck.AutoSize = true;
            this.GatewayGunCheck.Location = new System.Drawing.Point(25, 39);
            this.GatewayGunCheck.Name = "GatewayGunCheck";
            this.GatewayGunCheck.Size = new System.Drawing.Size(91, 17);
            this.GatewayGunCheck.TabIndex = 22;
            this.GatewayGunCheck.Text = "Gateway Gun";
            this.GatewayGunCheck.UseVisualStyleBackColor = true;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 32767;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(47, 266);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "Description";
            this.toolTip.SetToolTip(this.label3, "Text that appears in the help point pop-up.");
            // 
            // DescText
            // 
            this.DescText.Location = new System.Drawing.Point(113, 263);
            this.DescText.MaxLength = 26;
            this.DescText.Name = "DescText";
            this.DescText.Size = new System.Drawing.Size(120, 20);
            this.DescText.TabIndex = 25;
            // 
            // HelpPointDia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(275, 411);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.DescText);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.CompleteIdText);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.EnemiesText);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelpPointDia";
            this.Text = "Help Point";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
