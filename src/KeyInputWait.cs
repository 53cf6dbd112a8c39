/*
 * Modal prompt that records the first key pressed and then closes itself; KeyPreview lets the form
 * see keys before its label does. Load resets Key to None, and KeyDown stores the key and closes
 * the form. FormClosing reports OK only when a key was captured and Cancel otherwise, for example
 * when the form is closed from the title bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pop3KeyRemapper
{
	
	public partial class KeyInputWait : Form
	{
		public Label lblWait;

		public Keys Key;

		private Container components;

		public KeyInputWait()
		{
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			this.lblWait = new Label();
			base.SuspendLayout();
			this.lblWait.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblWait.Location = new Point(85, 15);
			this.lblWait.Name = "lblWait";
			this.lblWait.Size = new Size(118, 18);
			this.lblWait.TabIndex = 0;
			this.lblWait.Text = "Waiting for key...";
			this.lblWait.TextAlign = ContentAlignment.MiddleLeft;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(284, 47);
			base.Controls.Add(this.lblWait);
			base.KeyPreview = true;
			base.MaximizeBox = false;
			base.MaximumSize = new Size(300, 86);
			base.MinimizeBox = false;
			base.MinimumSize = new Size(300, 86);
			base.Name = "KeyInputWait";
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Key Remap";
			base.TopMost = true;
			base.FormClosing += new FormClosingEventHandler(this.KeyInputWait_FormClosing);
			base.Load += new EventHandler(this.KeyInputWait_Load);
			base.KeyDown += new KeyEventHandler(this.KeyInputWait_KeyDown);
			base.KeyPress += new KeyPressEventHandler(this.KeyInputWait_KeyPress);
			base.ResumeLayout(false);
		}

		private void KeyInputWait_Load(object sender, EventArgs e)
		{
			this.Key = Keys.None;
		}

		private void KeyInputWait_KeyDown(object sender, KeyEventArgs e)
		{
			this.Key = e.KeyCode;
			base.Close();
		}

		private void KeyInputWait_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void KeyInputWait_FormClosing(object sender, FormClosingEventArgs e)
		{
			base.DialogResult = (this.Key != Keys.None) ? DialogResult.OK : DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (this.components != null)
					{
						this.components.Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}
	}
}
