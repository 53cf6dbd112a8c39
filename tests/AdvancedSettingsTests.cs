/*
 * Drives the AdvancedSettings dialog by putting the assertions in its Shown handler, which runs
 * while ShowDialog's modal loop is active, and closing the form there hands control back to the
 * checks after ShowDialog. It covers how the boxes map to the flag properties, how the ASCII field
 * is validated on edit and on close, and what the ASCII table lists. Controls are found by their
 * designer names, so renaming one breaks these tests.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Pop3KeyRemapper.Tests
{
	public class AdvancedSettingsTests
	{
		/// <summary>
		/// Searches nested containers too; if no control has that name, indexing the empty result
		/// throws.
		/// </summary>
		private static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void LoadShowsTheBindingAndFillsTheTable()
		{
			AdvancedSettings form = new AdvancedSettings();
			form.AFlags = ActionFlags.HOLD | ActionFlags.ASCII;
			form.SFlags = ShiftFlags.ALT | ShiftFlags.DONT_CARE;
			form.ASCIIKey = 65;
			form.Shown += (sender, e) =>
			{
				Assert.False(Find<CheckBox>(form, "chbAFlagPress").Checked);
				Assert.True(Find<CheckBox>(form, "chbAFlagHold").Checked);
				Assert.True(Find<CheckBox>(form, "chbAFlagASCII").Checked);
				Assert.True(Find<CheckBox>(form, "chbSFlagAlt").Checked);
				Assert.True(Find<CheckBox>(form, "chbSFlagDC").Checked);
				Assert.False(Find<CheckBox>(form, "chbSFlagDCAlt").Checked);
				Assert.False(Find<Label>(form, "labelError").Visible);
				Assert.Equal("65", Find<TextBox>(form, "tbASCIIKey").Text);
				ListView table = Find<ListView>(form, "lvASCIITable");
				// Row 1 holds codes 33, 65 and 97, so row i lists i, i+32, i+64 and i+96 with
				// their characters; row 31 therefore ends at 127.
				Assert.Equal(32, table.Items.Count);
				ListViewItem row = table.Items[1];
				Assert.Equal(new[] { "33", "!", "65", "A", "97", "a" }, new[] { row.SubItems[0].Text, row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[3].Text, row.SubItems[4].Text, row.SubItems[5].Text });
				Assert.Equal("127", table.Items[31].SubItems[4].Text);
				form.Close();
			};
			form.ShowDialog();
			// No box was touched, so both flag sets read back as they were set before showing.
			Assert.Equal(ActionFlags.HOLD | ActionFlags.ASCII, form.AFlags);
			Assert.Equal(ShiftFlags.ALT | ShiftFlags.DONT_CARE, form.SFlags);
		}

		[Fact]
		public void BoxesSetTheFlagsAndModeFlagsOnlyShowTheMessage()
		{
			string message = null;
			// Finds the form captioned PopKeyRemapper, records its caption and closes it, so the
			// message opened by the cheat box doesn't block the test.
			EventHandler closeMessage = (sender, e) =>
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open.Text == "PopKeyRemapper")
					{
						message = open.Text;
						open.Close();
						return;
					}
				}
			};
			AdvancedSettings form = new AdvancedSettings();
			form.AFlags = ActionFlags.PRESS | ActionFlags.ASCII;
			form.ASCIIKey = 7;
			form.Shown += (sender, e) =>
			{
				Find<CheckBox>(form, "chbAFlagPress").Checked = false;
				Find<CheckBox>(form, "chbAFlagRelease").Checked = true;
				Find<CheckBox>(form, "chbAFlagASCII").Checked = false;
				Find<CheckBox>(form, "chbSFlagDCShift").Checked = true;
				// Clearing the ASCII flag while a key is set shows this warning.
				Assert.True(Find<Label>(form, "labelError").Visible);
				Assert.Equal("Action doesn't have ASCII flag.", Find<Label>(form, "labelError").Text);
				// The handler is attached just around the cheat box change, so it acts only on the
				// message that change opens.
				Application.Idle += closeMessage;
				Find<CheckBox>(form, "chbFFlagCheat").Checked = true;
				Application.Idle -= closeMessage;
				// 300 is outside 0 to 127, but the ASCII flag is now off, so closing succeeds and
				// ASCIIKey stays 7.
				Find<TextBox>(form, "tbASCIIKey").Text = "300";
				form.Close();
			};
			form.ShowDialog();
			Assert.Equal("PopKeyRemapper", message);
			// The cheat box changed neither flag set; only the action and shift boxes shaped these
			// values.
			Assert.Equal(ActionFlags.RELEASE, form.AFlags);
			Assert.Equal(ShiftFlags.DONT_CARE_SHIFT, form.SFlags);
			Assert.Equal(7, form.ASCIIKey);
		}

		[Fact]
		public void ClosingWithTheASCIIFlagStoresOnlyAValidKey()
		{
			AdvancedSettings form = new AdvancedSettings();
			form.AFlags = ActionFlags.ASCII;
			form.Shown += (sender, e) =>
			{
				// With the ASCII flag set, both out-of-range and empty text cancel the close,
				// keeping the form visible with the range error.
				foreach (string refused in new[] { "300", "" })
				{
					Find<TextBox>(form, "tbASCIIKey").Text = refused;
					form.Close();
					Assert.True(form.Visible);
					Assert.True(Find<Label>(form, "labelError").Visible);
					Assert.Equal("ASCII key must be a number from 0 to 127.", Find<Label>(form, "labelError").Text);
				}
				// A value inside 0 to 127 lets the close go through and is stored as ASCIIKey.
				Find<TextBox>(form, "tbASCIIKey").Text = "65";
				form.Close();
			};
			form.ShowDialog();
			Assert.Equal(65, form.ASCIIKey);
		}

		[Fact]
		public void ASCIIFieldTakesDigitsOnly()
		{
			TextBox field = Find<TextBox>(new AdvancedSettings(), "tbASCIIKey");
			// OnKeyPress is protected, so reflection raises it; a handled press is dropped, which
			// is how letters are refused.
			MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
			KeyPressEventArgs letter = new KeyPressEventArgs('a');
			KeyPressEventArgs digit = new KeyPressEventArgs('5');
			onKeyPress.Invoke(field, new object[] { letter });
			onKeyPress.Invoke(field, new object[] { digit });
			Assert.True(letter.Handled);
			Assert.False(digit.Handled);
		}
	}
}
