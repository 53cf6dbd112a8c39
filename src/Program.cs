/*
 * Captures one key, lets the user edit its flags starting from PRESS, then writes the binding to
 * the console and shows it in a message box.
 */
using System;
using System.Windows.Forms;

namespace Pop3KeyRemapper
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			KeyInputWait keyInputWait = new KeyInputWait();
			// Any result but OK, such as closing the window, ends the program without settings.
			if (keyInputWait.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			AdvancedSettings advancedSettings = new AdvancedSettings();
			advancedSettings.AFlags = ActionFlags.PRESS;
			advancedSettings.ShowDialog();
			string binding = string.Format("Key: {0}\nAction flags: {1}\nShift flags: {2}\nASCII: {3}", keyInputWait.Key, advancedSettings.AFlags, advancedSettings.SFlags, advancedSettings.ASCIIKey);
			Console.WriteLine(binding);
			MessageBox.Show(binding, "PopKeyRemapper");
		}
	}
}
