/*
 * Checks that the key-capture dialog closes with OK and keeps the pressed key, or returns Cancel
 * with Keys.None when closed without one.
 */
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pop3KeyRemapper.Tests
{
	public class KeyInputWaitTests
	{
		private class PressableKeyInputWait : KeyInputWait
		{
			public void Press(Keys key)
			{
				base.OnKeyDown(new KeyEventArgs(key));
			}
		}

		[Fact]
		public void CapturesTheFirstKeyOrNone()
		{
			PressableKeyInputWait pressed = new PressableKeyInputWait();
			pressed.Shown += (sender, e) => pressed.Press(Keys.F5);
			Assert.Equal(DialogResult.OK, pressed.ShowDialog());
			Assert.Equal(Keys.F5, pressed.Key);

			KeyInputWait closed = new KeyInputWait();
			closed.Shown += (sender, e) => closed.Close();
			Assert.Equal(DialogResult.Cancel, closed.ShowDialog());
			Assert.Equal(Keys.None, closed.Key);
		}
	}
}
