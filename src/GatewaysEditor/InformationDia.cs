/*
 * A form for editing a LevelInfo. The constructor copies the level's title, description,
 * difficulty, start items, counts and light settings into controls on three tabs. Ok_Click checks
 * every field before it writes any of them back. Start items are bit flags in startpowerups, and
 * light levels are shown as one minus the stored value and converted back on save. A failed check
 * shows a message and leaves both the object and the open dialog unchanged. Ok sets
 * DialogResult.OK before closing, while Cancel closes with the Cancel result set on its button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GatewaysEditor
{
    internal class InformationDia : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TitleText;
        private System.Windows.Forms.TextBox DescText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox DiffCombo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox StartSavePtText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage GeneralTab;
        private System.Windows.Forms.TabPage StartTab;
        private System.Windows.Forms.TabPage LightTab;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox TorchCheck;
        private System.Windows.Forms.CheckBox MirrorCheck;
        private System.Windows.Forms.CheckBox TimeSuitCheck;
        private System.Windows.Forms.CheckBox TimeGunCheck;
        private System.Windows.Forms.CheckBox RotationGunCheck;
        private System.Windows.Forms.TextBox TimeExtendsText;
        private System.Windows.Forms.CheckBox ResizingGunCheck;
        private System.Windows.Forms.TextBox PastEchoesText;
        private System.Windows.Forms.CheckBox GatewayGunCheck;
        private System.Windows.Forms.TextBox JumpBoostText;
        private System.Windows.Forms.CheckBox MultiGunCheck;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox MaxLightHeightText;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox MinLightHeightText;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox MinLightLevelText;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox MaxLightLevelText;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button Ok;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox ExtraLivesText;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox EditModeCheck;
        private System.Windows.Forms.Label label13;

        /// <summary>
        /// The object being edited. Ok_Click writes accepted values into this field, and Cancel
        /// leaves it alone.
        /// </summary>
        private LevelInfo info;

        /// <summary>
        /// Disposes the components container, which owns the tool tip, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three tabs, their controls and tool tips, and wires Ok and Cancel to their
        /// click handlers, with layout suspended until the end. Only Title (36) and Description
        /// (250) have length caps, so every numeric range is checked in Ok_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.TitleText = new System.Windows.Forms.TextBox();
            this.DescText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.DiffCombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.StartSavePtText = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.GeneralTab = new System.Windows.Forms.TabPage();
            this.EditModeCheck = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.StartTab = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ExtraLivesText = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.TorchCheck = new System.Windows.Forms.CheckBox();
            this.MirrorCheck = new System.Windows.Forms.CheckBox();
            this.TimeSuitCheck = new System.Windows.Forms.CheckBox();
            this.TimeGunCheck = new System.Windows.Forms.CheckBox();
            this.RotationGunCheck = new System.Windows.Forms.CheckBox();
            this.TimeExtendsText = new System.Windows.Forms.TextBox();
            this.ResizingGunCheck = new System.Windows.Forms.CheckBox();
            this.PastEchoesText = new System.Windows.Forms.TextBox();
            this.GatewayGunCheck = new System.Windows.Forms.CheckBox();
            this.JumpBoostText = new System.Windows.Forms.TextBox();
            this.MultiGunCheck = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.LightTab = new System.Windows.Forms.TabPage();
            this.label11 = new System.Windows.Forms.Label();
            this.MinLightLevelText = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.MaxLightLevelText = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.MinLightHeightText = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.MaxLightHeightText = new System.Windows.Forms.TextBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.Ok = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.GeneralTab.SuspendLayout();
            this.StartTab.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.LightTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Title";
            this.toolTip.SetToolTip(this.label1, "The title of the map which will be displayed in the\r\nlist of maps available when " +
                    "playing Gateways.");
            // 
            // TitleText
            // 
            this.TitleText.Location = new System.Drawing.Point(83, 24);
            this.TitleText.MaxLength = 36;
            this.TitleText.Name = "TitleText";
            this.TitleText.Size = new System.Drawing.Size(166, 20);
            this.TitleText.TabIndex = 1;
            // 
            // DescText
            // 
            this.DescText.Location = new System.Drawing.Point(83, 50);
            this.DescText.MaxLength = 250;
            this.DescText.Multiline = true;
            this.DescText.Name = "DescText";
            this.DescText.Size = new System.Drawing.Size(166, 60);
            this.DescText.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Description";
            this.toolTip.SetToolTip(this.label2, "Full description of the level which is displayed\r\nonce the level is selected in th" +
                    "e list.");
            // 
            // DiffCombo
            // 
            this.DiffCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DiffCombo.FormattingEnabled = true;
            this.DiffCombo.Items.AddRange(new object[] {
            "Easy",
            "Medium",
            "Hard"});
            this.DiffCombo.Location = new System.Drawing.Point(83, 116);
            this.DiffCombo.Name = "DiffCombo";
            this.DiffCombo.Size = new System.Drawing.Size(166, 21);
            this.DiffCombo.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 119);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Difficulty";
            this.toolTip.SetToolTip(this.label3, "Indicates to the player how difficult the level is.");
            // 
            // StartSavePtText
            // 
            this.StartSavePtText.Location = new System.Drawing.Point(149, 274);
            this.StartSavePtText.Name = "StartSavePtText";
            this.StartSavePtText.Size = new System.Drawing.Size(86, 20);
            this.StartSavePtText.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(45, 277);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Starting Save Point";
            this.toolTip.SetToolTip(this.label4, "The ID of the save point the player should start the game at.");
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.GeneralTab);
            this.tabControl1.Controls.Add(this.StartTab);
            this.tabControl1.Controls.Add(this.LightTab);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(289, 334);
            this.tabControl1.TabIndex = 8;
            // 
            // GeneralTab
            // 
            this.GeneralTab.Controls.Add(this.EditModeCheck);
            this.GeneralTab.Controls.Add(this.label13);
            this.GeneralTab.Controls.Add(this.TitleText);
            this.GeneralTab.Controls.Add(this.label1);
            this.GeneralTab.Controls.Add(this.label2);
            this.GeneralTab.Controls.Add(this.label3);
            this.GeneralTab.Controls.Add(this.DescText);
            this.GeneralTab.Controls.Add(this.DiffCombo);
            this.GeneralTab.Location = new System.Drawing.Point(4, 22);
            this.GeneralTab.Name = "GeneralTab";
            this.GeneralTab.Padding = new System.Windows.Forms.Padding(3);
            this.GeneralTab.Size = new System.Drawing.Size(281, 308);
            this.GeneralTab.TabIndex = 0;
            this.GeneralTab.Text = "General";
            this.GeneralTab.UseVisualStyleBackColor = true;
            // 
            // EditModeCheck
            // 
            this.EditModeCheck.AutoSize = true;
            this.EditModeCheck.Location = new System.Drawing.Point(103, 159);
            this.EditModeCheck.Name = "EditModeCheck";
            this.EditModeCheck.Size = new System.Drawing.Size(74, 17);
            this.EditModeCheck.TabIndex = 7;
            this.EditModeCheck.Text = "Edit Mode";
            this.toolTip.SetToolTip(this.EditModeCheck, "If edit mode is checked you can record solutions to help points when the map is pl" +
                    "ayed.\r\nThis should be unchecked when you distribute your map to the world.");
            this.EditModeCheck.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(78, 165);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(0, 13);
            this.label13.TabIndex = 6;
            this.toolTip.SetToolTip(this.label13, "Indicates to the player how difficult the level.");
            // 
            // StartTab
            // 
            this.StartTab.Controls.Add(this.groupBox1);
            this.StartTab.Controls.Add(this.label4);
            this.StartTab.Controls.Add(this.StartSavePtText);
            this.StartTab.Location = new System.Drawing.Point(4, 22);
            this.StartTab.Name = "StartTab";
            this.StartTab.Padding = new System.Windows.Forms.Padding(3);
            this.StartTab.Size = new System.Drawing.Size(281, 308);
            this.StartTab.TabIndex = 1;
            this.StartTab.Text = "Start Conditions";
            this.StartTab.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ExtraLivesText);
            this.groupBox1.Controls.Add(this.label12);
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
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Location = new System.Drawing.Point(15, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(251, 250);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Items";
            // 
            // ExtraLivesText
            // 
            this.ExtraLivesText.Location = new System.Drawing.Point(101, 211);
            this.ExtraLivesText.Name = "ExtraLivesText";
            this.ExtraLivesText.Size = new System.Drawing.Size(120, 20);
            this.ExtraLivesText.TabIndex = 30;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(34, 214);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 13);
            this.label12.TabIndex = 29;
            this.label12.Text = "Extra Lives";
            this.toolTip.SetToolTip(this.label12, "The number of extra lives the player starts with.\r\nThe player always starts with " +
                    "3 lives. [0..7]");
            // 
            // TorchCheck
            // 
            this.TorchCheck.AutoSize = true;
            this.TorchCheck.Location = new System.Drawing.Point(159, 28);
            this.TorchCheck.Name = "TorchCheck";
            this.TorchCheck.Size = new System.Drawing.Size(54, 17);
            this.TorchCheck.TabIndex = 28;
            this.TorchCheck.Text = "Torch";
            this.TorchCheck.UseVisualStyleBackColor = true;
            // 
            // MirrorCheck
            // 
            this.MirrorCheck.AutoSize = true;
            this.MirrorCheck.Location = new System.Drawing.Point(159, 51);
            this.MirrorCheck.Name = "MirrorCheck";
            this.MirrorCheck.Size = new System.Drawing.Size(52, 17);
            this.MirrorCheck.TabIndex = 27;
            this.MirrorCheck.Text = "Mirror";
            this.MirrorCheck.UseVisualStyleBackColor = true;
            // 
            // TimeSuitCheck
            // 
            this.TimeSuitCheck.AutoSize = true;
            this.TimeSuitCheck.Location = new System.Drawing.Point(159, 74);
            this.TimeSuitCheck.Name = "TimeSuitCheck";
            this.TimeSuitCheck.Size = new System.Drawing.Size(70, 17);
            this.TimeSuitCheck.TabIndex = 26;
            this.TimeSuitCheck.Text = "Time Suit";
            this.TimeSuitCheck.UseVisualStyleBackColor = true;
            // 
            // TimeGunCheck
            // 
            this.TimeGunCheck.AutoSize = true;
            this.TimeGunCheck.Location = new System.Drawing.Point(25, 74);
            this.TimeGunCheck.Name = "TimeGunCheck";
            this.TimeGunCheck.Size = new System.Drawing.Size(105, 17);
            this.TimeGunCheck.TabIndex = 25;
            this.TimeGunCheck.Text = "Time Travel Gun";
            this.TimeGunCheck.UseVisualStyleBackColor = true;
            // 
            // RotationGunCheck
            // 
            this.RotationGunCheck.AutoSize = true;
            this.RotationGunCheck.Location = new System.Drawing.Point(25, 97);
            this.RotationGunCheck.Name = "RotationGunCheck";
            this.RotationGunCheck.Size = new System.Drawing.Size(89, 17);
            this.RotationGunCheck.TabIndex = 24;
            this.RotationGunCheck.Text = "Rotation Gun";
            this.RotationGunCheck.UseVisualStyleBackColor = true;
            // 
            // TimeExtendsText
            // 
            this.TimeExtendsText.Location = new System.Drawing.Point(101, 185);
            this.TimeExtendsText.Name = "TimeExtendsText";
            this.TimeExtendsText.Size = new System.Drawing.Size(120, 20);
            this.TimeExtendsText.TabIndex = 18;
            // 
            // ResizingGunCheck
            // 
            this.ResizingGunCheck.AutoSize = true;
            this.ResizingGunCheck.Location = new System.Drawing.Point(25, 51);
            this.ResizingGunCheck.Name = "ResizingGunCheck";
            this.ResizingGunCheck.Size = new System.Drawing.Size(89, 17);
            this.ResizingGunCheck.TabIndex = 23;
            this.ResizingGunCheck.Text = "Resizing Gun";
            this.ResizingGunCheck.UseVisualStyleBackColor = true;
            // 
            // PastEchoesText
            // 
            this.PastEchoesText.Location = new System.Drawing.Point(101, 159);
            this.PastEchoesText.Name = "PastEchoesText";
            this.PastEchoesText.Size = new System.Drawing.Size(120, 20);
            this.PastEchoesText.TabIndex = 17;
            // 
            // GatewayGunCheck
            // 
            this.GatewayGunCheck.AutoSize = true;
            this.GatewayGunCheck.Location = new System.Drawing.Point(25, 28);
            this.GatewayGunCheck.Name = "GatewayGunCheck";
            this.GatewayGunCheck.Size = new System.Drawing.Size(91, 17);
            this.GatewayGunCheck.TabIndex = 22;
            this.GatewayGunCheck.Text = "Gateway Gun";
            this.GatewayGunCheck.UseVisualStyleBackColor = true;
            // 
            // JumpBoostText
            // 
            this.JumpBoostText.Location = new System.Drawing.Point(101, 133);
            this.JumpBoostText.Name = "JumpBoostText";
            this.JumpBoostText.Size = new System.Drawing.Size(120, 20);
            this.JumpBoostText.TabIndex = 16;
            // 
            // MultiGunCheck
            // 
            this.MultiGunCheck.AutoSize = true;
            this.MultiGunCheck.Location = new System.Drawing.Point(159, 97);
            this.MultiGunCheck.Name = "MultiGunCheck";
            this.MultiGunCheck.Size = new System.Drawing.Size(71, 17);
            this.MultiGunCheck.TabIndex = 21;
            this.MultiGunCheck.Text = "Multi Gun";
            this.MultiGunCheck.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 188);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Time Extends";
            this.toolTip.SetToolTip(this.label5, "The number of extra time extend power ups the player starts with. [0..8]");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(26, 136);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Jump Boosts";
            this.toolTip.SetToolTip(this.label6, "The number of jump boosts the player starts with.\r\nWith 0 boosts the player jump" +
                    "s 5 squares.\r\nWith 1 boost the player jumps 7 squares.\r\nWith 2 boosts the player " +
                    "jumps 9 squares.");
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(26, 162);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Past Echoes";
            this.toolTip.SetToolTip(this.label7, "The number of extra past echoes the player starts with.\r\nThe player always has 2 " +
                    "past echoes.");
            // 
            // LightTab
            // 
            this.LightTab.Controls.Add(this.label11);
            this.LightTab.Controls.Add(this.MinLightLevelText);
            this.LightTab.Controls.Add(this.label10);
            this.LightTab.Controls.Add(this.MaxLightLevelText);
            this.LightTab.Controls.Add(this.label9);
            this.LightTab.Controls.Add(this.MinLightHeightText);
            this.LightTab.Controls.Add(this.label8);
            this.LightTab.Controls.Add(this.MaxLightHeightText);
            this.LightTab.Location = new System.Drawing.Point(4, 22);
            this.LightTab.Name = "LightTab";
            this.LightTab.Size = new System.Drawing.Size(281, 308);
            this.LightTab.TabIndex = 2;
            this.LightTab.Text = "Light";
            this.LightTab.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(50, 115);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(79, 13);
            this.label11.TabIndex = 14;
            this.label11.Text = "Min Light Level";
            this.toolTip.SetToolTip(this.label11, "The minimum level of ambient light where\r\n0 is completely dark and 1 is completel" +
                    "y light.");
            // 
            // MinLightLevelText
            // 
            this.MinLightLevelText.Location = new System.Drawing.Point(135, 112);
            this.MinLightLevelText.Name = "MinLightLevelText";
            this.MinLightLevelText.Size = new System.Drawing.Size(86, 20);
            this.MinLightLevelText.TabIndex = 15;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(47, 54);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(82, 13);
            this.label10.TabIndex = 12;
            this.label10.Text = "Max Light Level";
            this.toolTip.SetToolTip(this.label10, "The maximum level of ambient light where\r\n0 is completely dark and 1 is completel" +
                    "y light.");
            // 
            // MaxLightLevelText
            // 
            this.MaxLightLevelText.Location = new System.Drawing.Point(135, 51);
            this.MaxLightLevelText.Name = "MaxLightLevelText";
            this.MaxLightLevelText.Size = new System.Drawing.Size(86, 20);
            this.MaxLightLevelText.TabIndex = 13;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(51, 89);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 13);
            this.label9.TabIndex = 10;
            this.label9.Text = "Min Light YPos";
            this.toolTip.SetToolTip(this.label9, "Below what height on the map the minimum light level applies.");
            // 
            // MinLightHeightText
            // 
            this.MinLightHeightText.Location = new System.Drawing.Point(135, 86);
            this.MinLightHeightText.Name = "MinLightHeightText";
            this.MinLightHeightText.Size = new System.Drawing.Size(86, 20);
            this.MinLightHeightText.TabIndex = 11;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(48, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(81, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "Max Light YPos";
            this.toolTip.SetToolTip(this.label8, "Above what height on the map the maximum light level applies.");
            // 
            // MaxLightHeightText
            // 
            this.MaxLightHeightText.Location = new System.Drawing.Point(135, 25);
            this.MaxLightHeightText.Name = "MaxLightHeightText";
            this.MaxLightHeightText.Size = new System.Drawing.Size(86, 20);
            this.MaxLightHeightText.TabIndex = 9;
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(164, 358);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(82, 23);
            this.Cancel.TabIndex = 10;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // Ok
            // 
            this.Ok.Location = new System.Drawing.Point(67, 358);
            this.Ok.Name = "Ok";
            this.Ok.Size = new System.Drawing.Size(82, 23);
            this.Ok.TabIndex = 9;
            this.Ok.Text = "OK";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 32767;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // InformationDia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 396);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Ok);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InformationDia";
            this.Text = "Map Information";
            this.tabControl1.ResumeLayout(false);
            this.GeneralTab.ResumeLayout(false);
            this.GeneralTab.PerformLayout();
            this.StartTab.ResumeLayout(false);
            this.StartTab.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.LightTab.ResumeLayout(false);
            this.LightTab.PerformLayout();
            this.ResumeLayout(false);

        }

        public InformationDia(LevelInfo info)
        {
            // InitializeComponent must run first so the controls exist before they are filled.
            InitializeComponent();

            this.info = info;

            TitleText.Text = info.title;
            DescText.Text = info.description;
            // Difficulty is used as an index into Easy, Medium and Hard, and any value outside
            // -1..2 makes SelectedIndex throw.
            DiffCombo.SelectedIndex = info.difficulty;
            EditModeCheck.Checked = info.editmode;

            // Each start item is one bit of startpowerups, from 2 up to 256. For example, 18
            // (2|16) ticks Gateway Gun and Mirror. Bit 1 has no check box here.
            GatewayGunCheck.Checked = (info.startpowerups & 2) != 0;
            TorchCheck.Checked = (info.startpowerups & 4) != 0;
            ResizingGunCheck.Checked = (info.startpowerups & 8) != 0;
            MirrorCheck.Checked = (info.startpowerups & 16) != 0;
            TimeGunCheck.Checked = (info.startpowerups & 32) != 0;
            RotationGunCheck.Checked = (info.startpowerups & 64) != 0;
            TimeSuitCheck.Checked = (info.startpowerups & 128) != 0;
            MultiGunCheck.Checked = (info.startpowerups & 256) != 0;

            JumpBoostText.Text = info.startjumpboosts.ToString();
            PastEchoesText.Text = info.startechoes.ToString();
            TimeExtendsText.Text = info.startextends.ToString();
            ExtraLivesText.Text = info.startextralives.ToString();
            StartSavePtText.Text = info.startsavept.ToString();

            MaxLightHeightText.Text = info.lightlevels.lightheight.ToString();
            MinLightHeightText.Text = info.lightlevels.darkheight.ToString();
            // Stored levels are inverted for display, so a stored lightlevel of 0.25 shows as
            // 0.75. Ok_Click reverses this.
            MaxLightLevelText.Text = (1f - info.lightlevels.lightlevel).ToString();
            MinLightLevelText.Text = (1f - info.lightlevels.darklevel).ToString();
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Checks run in order, and the first failure shows a message and returns before
            // anything is written. So info is never partly updated and the dialog stays open.
            if (!TextMan.CheckValid(TitleText.Text))
            {
                MessageBox.Show("Title " + TextMan.StringCanContain);
                return;
            }
            if (!TextMan.CheckValid(DescText.Text))
            {
                MessageBox.Show("Description " + TextMan.StringCanContain);
                return;
            }

            int jumps;
            // A parse failure and an out-of-range value share one message. Jump boosts accept only
            // 0 to 2.
            if (!int.TryParse(JumpBoostText.Text, out jumps) || jumps < 0 || jumps > 2)
            {
                MessageBox.Show("Jump Boosts should be 0, 1 or 2");
                return;
            }

            int echoes;
            if (!int.TryParse(PastEchoesText.Text, out echoes) || echoes < 0 || echoes > 100)
            {
                MessageBox.Show("Past Echoes should be a numerical value between 0 and 100");
                return;
            }

            int extends;
            if (!int.TryParse(TimeExtendsText.Text, out extends) || extends < 0 || extends > 8)
            {
                MessageBox.Show("Time Extends should be a numerical value between 0 and 8");
                return;
            }

            int lives;
            // 8 - 1 gives the upper bound 7, matching the tool tip's [0..7] range.
            if (!int.TryParse(ExtraLivesText.Text, out lives) || lives < 0 || lives >  8 - 1)
            {
                MessageBox.Show("Extra Lives should be a numerical value between 0 and " + (8 - 1));
                return;
            }

            int startsavept;
            // The save point and both light heights only need to parse as integers. No range is
            // checked, and neither is the order of the min and max heights.
            if (!int.TryParse(StartSavePtText.Text, out startsavept))
            {
                MessageBox.Show("Starting Save Point should be a numerical value");
                return;
            }

            int lighth;
            if (!int.TryParse(MaxLightHeightText.Text, out lighth))
            {
                MessageBox.Show("Max Light YPos should be a numerical value");
                return;
            }
            int darkh;
            if (!int.TryParse(MinLightHeightText.Text, out darkh))
            {
                MessageBox.Show("Min Light YPos should be a numerical value");
                return;
            }

            float ll;
            // The text is parsed with the current culture, so the decimal separator follows system
            // settings. The displayed value must lie in 0..1.
            if (!float.TryParse(MaxLightLevelText.Text, out ll) || ll < 0.0f || ll > 1.0f)
            {
                MessageBox.Show("Max Light Level should be a numerical value between 0 and 1");
                return;
            }
            float dl;
            if (!float.TryParse(MinLightLevelText.Text, out dl) || dl < 0.0f || dl > 1.0f)
            {
                MessageBox.Show("Min Light Level should be a numerical value between 0 and 1");
                return;
            }

            info.title = TitleText.Text;
            info.description = DescText.Text;
            info.difficulty = DiffCombo.SelectedIndex;
            info.editmode = EditModeCheck.Checked;

            // Starting from 0 rebuilds the mask from the check boxes alone, so any bit without a
            // box, such as 1, is cleared on save.
            info.startpowerups = 0;
            if (GatewayGunCheck.Checked)
            {
                info.startpowerups |= 2;
            }
            if (TorchCheck.Checked)
            {
                info.startpowerups |= 4;
            }
            if (ResizingGunCheck.Checked)
            {
                info.startpowerups |= 8;
            }
            if (MirrorCheck.Checked)
            {
                info.startpowerups |= 16;
            }
            if (TimeGunCheck.Checked)
            {
                info.startpowerups |= 32;
            }
            if (RotationGunCheck.Checked)
            {
                info.startpowerups |= 64;
            }
            if (TimeSuitCheck.Checked)
            {
                info.startpowerups |= 128;
            }
            if (MultiGunCheck.Checked)
            {
                info.startpowerups |= 256;
            }

            info.startjumpboosts = jumps;
            info.startechoes = echoes;
            info.startextends = extends;
            info.startextralives = lives;
            info.startsavept = startsavept;

            info.lightlevels.lightheight = lighth;
            info.lightlevels.darkheight = darkh;
            // Converts back from displayed to stored form, so entering 0.75 stores 0.25.
            info.lightlevels.lightlevel = 1.0f - ll;
            info.lightlevels.darklevel = 1.0f - dl;

            // Only this path, after every check has passed, gives the caller the OK result.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            // The Cancel button already carries DialogResult.Cancel, so the form closes with that
            // result and info untouched.
            Close();
        }
    }
}
