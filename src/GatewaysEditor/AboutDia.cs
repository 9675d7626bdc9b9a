/*
 * Shows the about box and replaces the designer's version text with the running assembly's version
 * number.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace GatewaysEditor
{
	/// <summary>
	/// About dialog box.
	/// </summary>
    public partial class AboutDia : Form
    {
        public AboutDia()
        {
            InitializeComponent();

			Assembly assembly = Assembly.GetExecutingAssembly();
			AssemblyName an = assembly.GetName();

			// The minor number is padded to two digits, so assembly version 1.5 displays as
			// "Gateways Editor v1.05".
			this.VersionLabel.Text = "Gateways Editor v" +
				an.Version.Major + "." + an.Version.Minor.ToString("00");
		}
    }
}
