/*
 * Runs the program's entry point end to end, standing in for the user from Application.Idle: it
 * presses F5 in the key dialog and closes each other form as it appears, then checks the captions
 * in order and the console text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Pop3KeyRemapper.Tests
{
	public class ProgramTests
	{
		[Fact]
		public void StartCapturesAKeyAndShowsItsBinding()
		{
			MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
			List<Form> handled = new List<Form>();
			List<string> captions = new List<string>();
			EventHandler user = (sender, e) =>
			{
				// Copied because closing forms changes the collection during the loop; the handled
				// list keeps a form from being acted on again on later idle ticks.
				foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
				{
					if (!form.Visible || handled.Contains(form))
					{
						continue;
					}
					handled.Add(form);
					captions.Add(form.Text);
					if (form is KeyInputWait)
					{
						onKeyDown.Invoke(form, new object[] { new KeyEventArgs(Keys.F5) });
					}
					else
					{
						form.Close();
					}
				}
			};
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			Application.Idle += user;
			try
			{
				typeof(KeyInputWait).Assembly.EntryPoint.Invoke(null, null);
			}
			finally
			{
				Application.Idle -= user;
				Console.SetOut(console);
			}
			Assert.Equal(new[] { "Key Remap", "Advanced Settings", "PopKeyRemapper" }, captions);
			Assert.Equal("Key: F5\nAction flags: PRESS\nShift flags: 0\nASCII: 0\n", output.ToString().Replace("\r", ""));
		}
	}
}
