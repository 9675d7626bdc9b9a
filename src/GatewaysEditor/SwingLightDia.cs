/*
 * Dialog that edits a SwingingLight in place. The constructor copies the light's values into the
 * form's fields, and OK writes them back only after every field parses and falls within its range.
 * Fields are checked in on-screen order, and the first failure shows a message and leaves the
 * dialog open with the light unchanged. Cancel closes the dialog without touching the light.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GatewaysEditor
{
    using Microsoft.Xna.Framework;

    partial class SwingLightDia : Form
    {
        private SwingingLight light;
        

        public SwingLightDia(SwingingLight light)
        {
            InitializeComponent();
            this.light = light;
            // The combo items are listed in the same order as the Light.ActiveType values, because
            // the index is cast straight to and from the enum.
            this.ActiveTypeCombo.SelectedIndex = (int)(light.activetype);
            this.StrengthText.Text = light.strength.ToString();
            this.RedText.Text = (light.color.R).ToString();
            this.GreenText.Text = (light.color.G).ToString();
            this.BlueText.Text = (light.color.B).ToString();
            // The light keeps its swing in radians, while the form shows and accepts degrees, so
            // 90 entered here is stored as about 1.5708.
            this.SwingDistText.Text = MathHelper.ToDegrees(light.swingdist).ToString();
            this.SwingSpeedText.Text = light.swingspeed.ToString();
            this.FlipCheck.Checked = light.flip;
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            float strength, swingdist, swingspeed;
            int r, g, b;
            if (!float.TryParse(this.StrengthText.Text, out strength) || strength<0 || strength >50)
            {
                MessageBox.Show("Strength should be a numerical value between 0 and 50");
                return;
            }
            if (!int.TryParse(this.RedText.Text, out r) || r < 0 || r > 255)
            {
                MessageBox.Show("Red should be a numerical value between 0 and 255");
                return;
            }
            if (!int.TryParse(this.GreenText.Text, out g) || g < 0 || g > 255)
            {
                MessageBox.Show("Green should be a numerical value between 0 and 255");
                return;
            }
            if (!int.TryParse(this.BlueText.Text, out b) || b < 0 || b > 255)
            {
                MessageBox.Show("Blue should be a numerical value between 0 and 255");
                return;
            }
            if (!float.TryParse(this.SwingDistText.Text, out swingdist) || swingdist < 0 || swingdist > 180)
            {
                MessageBox.Show("Swing Distance should be a numerical value between 0 and 180");
                return;
            }
            if (!float.TryParse(this.SwingSpeedText.Text, out swingspeed) || swingspeed < 0 || swingspeed > 1)
            {
                MessageBox.Show("Swing Speed should be a numerical value between 0 and 1");
                return;
            }
            // These values are written only after all six checks pass, so a rejected entry never
            // leaves the light half updated.
            this.light.activetype = (Light.ActiveType)(ActiveTypeCombo.SelectedIndex);
            this.light.strength = strength;
            this.light.color = new Color(r,g,b);
            this.light.swingdist = MathHelper.ToRadians(swingdist);
            this.light.swingspeed = swingspeed;
            this.light.flip = FlipCheck.Checked;
            // Setting DialogResult tells a ShowDialog caller that the light was changed.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
