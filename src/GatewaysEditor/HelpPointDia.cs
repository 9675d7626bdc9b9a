/*
 * Edits a help point's required items, counts, description, enemy list and completion ID. The
 * constructor unpacks the itemneeded bit mask into seven check boxes and writes the numbers out as
 * text. OK parses and range-checks every number, then hands the enemy text to the help point. Only
 * after all of that succeeds does it write the remaining fields and close with DialogResult.OK.
 * Any failed check shows a message and returns with the dialog still open.
 */
namespace GatewaysEditor {
    using System;
    using System.Windows.Forms;

    internal partial class HelpPointDia : Form {
        private HelpPoint helppoint;

        public HelpPointDia(HelpPoint helppoint) {
            this.InitializeComponent();
            this.helppoint = helppoint;
            // Each box reads one bit, from 2 up to 128, and the value-1 bit has no box. For
            // example, itemneeded 34 (32 + 2) checks only Gateway Gun and Time Travel Gun.
            GatewayGunCheck.Checked = ((helppoint.itemneeded & 2) != 0);
            TorchCheck.Checked = ((helppoint.itemneeded & 4) != 0);
            ResizingGunCheck.Checked = ((helppoint.itemneeded & 8) != 0);
            MirrorCheck.Checked = ((helppoint.itemneeded & 16) != 0);
            TimeGunCheck.Checked = ((helppoint.itemneeded & 32) != 0);
            RotationGunCheck.Checked = ((helppoint.itemneeded & 64) != 0);
            TimeSuitCheck.Checked = ((helppoint.itemneeded & 128) != 0);
            MultiGunCheck.Checked = helppoint.multigun;
            JumpBoostText.Text = helppoint.jumpboosts.ToString();
            PastEchoesText.Text = helppoint.echoes.ToString();
            TimeExtendsText.Text = helppoint.timeextends.ToString();
            DescText.Text = helppoint.name;
            EnemiesText.Text = helppoint.Enemies;
            CompleteIdText.Text = helppoint.completeid.ToString();
        }

        private void Ok_Click(object sender, EventArgs e) {
            int jumpboosts;
            // The ranges are inclusive: jump boosts 0 to 2, echoes 0 to 100 and time extends 0 to
            // 8. So "3" or "-1" is refused here.
            if (!int.TryParse(JumpBoostText.Text, out jumpboosts) || jumpboosts < 0 || jumpboosts > 2) {
                MessageBox.Show("Jump Boosts should be 0, 1 or 2");
                return;
            }
            int echoes;
            if (!int.TryParse(PastEchoesText.Text, out echoes) || echoes < 0 || echoes > 100) {
                MessageBox.Show("Past Echoes should be a numerical value between 0 and 100");
                return;
            }
            int timeextends;
            if (!int.TryParse(TimeExtendsText.Text, out timeextends) || timeextends < 0 || timeextends > 8) {
                MessageBox.Show("Time Extends should be a numerical value between 0 and 8");
                return;
            }
            int completeid;
            // Any int is accepted, including negative ones.
            if (!int.TryParse(CompleteIdText.Text, out completeid)) {
                MessageBox.Show("Complete ID should be a numerical value");
                return;
            }
            // This runs after the number checks, so a bad number never leaves a changed enemy list
            // behind. A throwing setter returns before any other field is written.
            try {
                helppoint.Enemies = EnemiesText.Text;
            } catch (Exception) {
                MessageBox.Show("Enemy IDs should be a comma separated list of numerical values.");
                return;
            }
            // The mask is cleared before rebuilding, so unchecked items drop out and any bit
            // outside the seven boxes is lost. For example, 33 saved with the boxes unchanged
            // becomes 32.
            helppoint.itemneeded = 0;
            if (GatewayGunCheck.Checked) {
                helppoint.itemneeded |= 2;
            }
            if (TorchCheck.Checked) {
                helppoint.itemneeded |= 4;
            }
            if (ResizingGunCheck.Checked) {
                helppoint.itemneeded |= 8;
            }
            if (MirrorCheck.Checked) {
                helppoint.itemneeded |= 16;
            }
            if (TimeGunCheck.Checked) {
                helppoint.itemneeded |= 32;
            }
            if (RotationGunCheck.Checked) {
                helppoint.itemneeded |= 64;
            }
            if (TimeSuitCheck.Checked) {
                helppoint.itemneeded |= 128;
            }
            helppoint.multigun = MultiGunCheck.Checked;
            helppoint.jumpboosts = jumpboosts;
            helppoint.echoes = echoes;
            helppoint.timeextends = timeextends;
            helppoint.name = DescText.Text;
            helppoint.completeid = completeid;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Cancel_Click(object sender, EventArgs e) {
            this.Close();
        }
    }
}
