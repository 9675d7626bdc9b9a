namespace GatewaysEditor
{
	partial class PublishDia
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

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

		private void InitializeComponent()
		{
			this.TitleText = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.DescText = new System.Windows.Forms.TextBox();
			this.PrevText = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.PrevButton = new System.Windows.Forms.Button();
			this.PublishButton = new System.Windows.Forms.Button();
			this.ProgressText = new System.Windows.Forms.TextBox();
			this.VisibilityCombo = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.UpdateButton = new System.Windows.Forms.Button();
			this.UpdateProgress = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// TitleText
			// 
			this.TitleText.Location = new System.Drawing.Point(98, 22);
			this.TitleText.MaxLength = 36;
			this.TitleText.Name = "TitleText";
			this.TitleText.Size = new System.Drawing.Size(166, 20);
			this.TitleText.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(65, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(27, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Title";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(32, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Description";
			// 
			// DescText
			// 
			this.DescText.Location = new System.Drawing.Point(98, 48);
			this.DescText.MaxLength = 250;
			this.DescText.Multiline = true;
			this.DescText.Name = "DescText";
			this.DescText.Size = new System.Drawing.Size(166, 60);
			this.DescText.TabIndex = 7;
			// 
			// PrevText
			// 
			this.PrevText.Location = new System.Drawing.Point(98, 141);
			this.PrevText.MaxLength = 36;
			this.PrevText.Name = "PrevText";
			this.PrevText.Size = new System.Drawing.Size(124, 20);
			this.PrevText.TabIndex = 8;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 144);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(76, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "Preview image";
			// 
			// PrevButton
			// 
			this.PrevButton.Location = new System.Drawing.Point(228, 141);
			this.PrevButton.Name = "PrevButton";
			this.PrevButton.Size = new System.Drawing.Size(36, 20);
			this.PrevButton.TabIndex = 10;
			this.PrevButton.Text = "...";
			this.PrevButton.UseVisualStyleBackColor = true;
			this.PrevButton.Click += new System.EventHandler(this.PrevButton_Click);
			// 
			// PublishButton
			// 
			this.PublishButton.Location = new System.Drawing.Point(81, 212);
			this.PublishButton.Name = "PublishButton";
			this.PublishButton.Size = new System.Drawing.Size(124, 24);
			this.PublishButton.TabIndex = 11;
			this.PublishButton.Text = "Publish New Level";
			this.PublishButton.UseVisualStyleBackColor = true;
			this.PublishButton.Click += new System.EventHandler(this.PublishButton_Click);
			// 
			// ProgressText
			// 
			this.ProgressText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ProgressText.Location = new System.Drawing.Point(81, 186);
			this.ProgressText.Name = "ProgressText";
			this.ProgressText.ReadOnly = true;
			this.ProgressText.Size = new System.Drawing.Size(124, 20);
			this.ProgressText.TabIndex = 12;
			this.ProgressText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// VisibilityCombo
			// 
			this.VisibilityCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.VisibilityCombo.FormattingEnabled = true;
			this.VisibilityCombo.Items.AddRange(new object[] {
            "Public",
            "Friends-only",
            "Hidden"});
			this.VisibilityCombo.Location = new System.Drawing.Point(98, 114);
			this.VisibilityCombo.Name = "VisibilityCombo";
			this.VisibilityCombo.Size = new System.Drawing.Size(166, 21);
			this.VisibilityCombo.TabIndex = 13;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(49, 117);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(43, 13);
			this.label4.TabIndex = 14;
			this.label4.Text = "Visibility";
			// 
			// UpdateButton
			// 
			this.UpdateButton.Enabled = false;
			this.UpdateButton.Location = new System.Drawing.Point(81, 242);
			this.UpdateButton.Name = "UpdateButton";
			this.UpdateButton.Size = new System.Drawing.Size(124, 24);
			this.UpdateButton.TabIndex = 15;
			this.UpdateButton.Text = "Update Existing Level";
			this.UpdateButton.UseVisualStyleBackColor = true;
			this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
			// 
			// UpdateProgress
			// 
			this.UpdateProgress.Location = new System.Drawing.Point(81, 272);
			this.UpdateProgress.Name = "UpdateProgress";
			this.UpdateProgress.Size = new System.Drawing.Size(124, 20);
			this.UpdateProgress.Step = 1;
			this.UpdateProgress.TabIndex = 16;
			this.UpdateProgress.Visible = false;
			// 
			// PublishDia
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(287, 304);
			this.Controls.Add(this.UpdateProgress);
			this.Controls.Add(this.UpdateButton);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.VisibilityCombo);
			this.Controls.Add(this.ProgressText);
			this.Controls.Add(this.PublishButton);
			this.Controls.Add(this.PrevButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.PrevText);
			this.Controls.Add(this.TitleText);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.DescText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PublishDia";
			this.Text = "Publish to Workshop";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox TitleText;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox DescText;
		private System.Windows.Forms.TextBox PrevText;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button PrevButton;
		private System.Windows.Forms.Button PublishButton;
		private System.Windows.Forms.TextBox ProgressText;
		private System.Windows.Forms.ComboBox VisibilityCombo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button UpdateButton;
		private System.Windows.Forms.ProgressBar UpdateProgress;
	}
}
