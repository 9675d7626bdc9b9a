/*
 * Edits a door's view-through direction and activator IDs. The constructor copies the door's
 * values into the controls. OK copies them back, activators first, then closes with
 * DialogResult.OK; Cancel closes without touching the door. The combo's five items are in the same
 * order as the direction checks, so indexes 0 to 4 stand for None, Up, Down, Left and Right when
 * loading and when saving.
 */
namespace GatewaysEditor {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class DoorDia : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox ViewCombo;
        private System.Windows.Forms.Button Ok;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox ActivateText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip;
        private Door door;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorDia));
            this.ViewCombo = new System.Windows.Forms.ComboBox();
            this.Ok = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.ActivateText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ViewCombo
            // 
            this.ViewCombo.FormattingEnabled = true;
            this.ViewCombo.Items.AddRange(new object[] {
            "None",
            "Up",
            "Down",
            "Left",
            "Right"});
            this.ViewCombo.Location = new System.Drawing.Point(152, 30);
            this.ViewCombo.Name = "ViewCombo";
            this.ViewCombo.Size = new System.Drawing.Size(119, 21);
            this.ViewCombo.TabIndex = 0;
            // 
            // Ok
            // 
            this.Ok.Location = new System.Drawing.Point(64, 110);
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
            this.Cancel.Location = new System.Drawing.Point(161, 110);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(82, 23);
            this.Cancel.TabIndex = 6;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "View Through Direction";
            this.toolTip.SetToolTip(this.label3, "The direction gateways can be fired through the door.");
            // 
            // ActivateText
            // 
            this.ActivateText.Location = new System.Drawing.Point(128, 63);
            this.ActivateText.Name = "ActivateText";
            this.ActivateText.Size = new System.Drawing.Size(143, 20);
            this.ActivateText.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(54, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Activator IDs";
            this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 32767;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // DoorDia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(311, 175);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ActivateText);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Ok);
            this.Controls.Add(this.ViewCombo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoorDia";
            this.Text = "Door";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public DoorDia(Door door) {
            this.InitializeComponent();
            this.door = door;
            // A direction other than these five leaves the combo with no selection (index -1), and
            // OK then keeps the door's direction as it was.
            if (door.ViewThrough == Direction.None) {
                ViewCombo.SelectedIndex = 0;
            }
            if (door.ViewThrough == Direction.Up) {
                ViewCombo.SelectedIndex = 1;
            }
            if (door.ViewThrough == Direction.Down) {
                ViewCombo.SelectedIndex = 2;
            }
            if (door.ViewThrough == Direction.Left) {
                ViewCombo.SelectedIndex = 3;
            }
            if (door.ViewThrough == Direction.Right) {
                ViewCombo.SelectedIndex = 4;
            }
            ActivateText.Text = door.Activators;
        }

        private void Ok_Click(object sender, EventArgs e) {
            try {
                // This is assigned before the direction. If the door rejects the text by throwing,
                // the dialog stays open and the door's direction is left unchanged.
                door.Activators = ActivateText.Text;
            } catch (Exception) {
                MessageBox.Show("Activator IDs format invalid");
                return;
            }
            if (ViewCombo.SelectedIndex == 0) {
                door.ViewThrough = Direction.None;
            }
            if (ViewCombo.SelectedIndex == 1) {
                door.ViewThrough = Direction.Up;
            }
            if (ViewCombo.SelectedIndex == 2) {
                door.ViewThrough = Direction.Down;
            }
            if (ViewCombo.SelectedIndex == 3) {
                door.ViewThrough = Direction.Left;
            }
            if (ViewCombo.SelectedIndex == 4) {
                door.ViewThrough = Direction.Right;
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The Cancel button's DialogResult is set to Cancel in InitializeComponent, so closing
        /// here reports Cancel to the caller.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e) {
            this.Close();
        }
    }
}
