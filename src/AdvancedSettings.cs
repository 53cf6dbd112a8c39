/*
 * Dialog for editing a key action's flag sets and ASCII code. The caller fills AFlags, SFlags and
 * ASCIIKey, and Load copies them into the controls. Each checkbox toggle writes its bit back
 * through Follow, which uses the checkbox's TabIndex as the bit position. On close, the ASCII code
 * is checked only while the ASCII action bit is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pop3KeyRemapper
{
	public partial class AdvancedSettings : Form
	{
		private GroupBox groupBox1;
		private CheckBox chbAFlagASCII;
		private CheckBox chbAFlagInkey;
		private CheckBox chbAFlagRelease;
		private CheckBox chbAFlagHold;
		private CheckBox chbAFlagPress;
		private CheckBox chbSFlagDCControl;
		private CheckBox chbSFlagDCShift;
		private CheckBox chbSFlagAlt;
		private CheckBox chbSFlagControl;
		private CheckBox chbSFlagShift;
		private GroupBox groupBox4;
		private CheckBox chbSFlagDC;
		private CheckBox chbSFlagDCAlt;
		private CheckBox chbFFlagCheat;
		private GroupBox groupBox2;
		private CheckBox chbFFlagSpectator;
		private TextBox tbASCIIKey;
		private Label label1;
		private GroupBox groupBox3;
		private ListView lvASCIITable;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private Label labelError;
		private Container components;

		/// <summary>
		/// Load reads these into the controls, so they must be set before the form is shown. AFlags
		/// and SFlags change on every toggle, but ASCIIKey changes only on a validated close.
		/// </summary>
		public ActionFlags AFlags;
		public ShiftFlags SFlags;
		public int ASCIIKey;

		public AdvancedSettings()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AdvancedSettings));
			this.groupBox1 = new GroupBox();
			this.chbAFlagASCII = new CheckBox();
			this.chbAFlagInkey = new CheckBox();
			this.chbAFlagRelease = new CheckBox();
			this.chbAFlagHold = new CheckBox();
			this.chbAFlagPress = new CheckBox();
			this.chbSFlagDCControl = new CheckBox();
			this.chbSFlagDCShift = new CheckBox();
			this.chbSFlagAlt = new CheckBox();
			this.chbSFlagControl = new CheckBox();
			this.chbSFlagShift = new CheckBox();
			this.groupBox4 = new GroupBox();
			this.chbSFlagDC = new CheckBox();
			this.chbSFlagDCAlt = new CheckBox();
			this.chbFFlagCheat = new CheckBox();
			this.groupBox2 = new GroupBox();
			this.chbFFlagSpectator = new CheckBox();
			this.tbASCIIKey = new TextBox();
			this.label1 = new Label();
			this.groupBox3 = new GroupBox();
			this.lvASCIITable = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.columnHeader5 = new ColumnHeader();
			this.columnHeader6 = new ColumnHeader();
			this.labelError = new Label();
			this.groupBox1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			base.SuspendLayout();
			this.groupBox1.Controls.Add(this.chbAFlagASCII);
			this.groupBox1.Controls.Add(this.chbAFlagInkey);
			this.groupBox1.Controls.Add(this.chbAFlagRelease);
			this.groupBox1.Controls.Add(this.chbAFlagHold);
			this.groupBox1.Controls.Add(this.chbAFlagPress);
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(506, 58);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Action Flags";
			this.chbAFlagASCII.AutoSize = true;
			this.chbAFlagASCII.Location = new Point(281, 26);
			this.chbAFlagASCII.Name = "chbAFlagASCII";
			this.chbAFlagASCII.Size = new Size(53, 17);
			this.chbAFlagASCII.TabIndex = 4;
			this.chbAFlagASCII.Text = "ASCII";
			this.chbAFlagASCII.UseVisualStyleBackColor = true;
			this.chbAFlagASCII.CheckedChanged += new EventHandler(this.chbAFlag_CheckedChanged);
			this.chbAFlagInkey.AutoSize = true;
			this.chbAFlagInkey.Location = new Point(217, 26);
			this.chbAFlagInkey.Name = "chbAFlagInkey";
			this.chbAFlagInkey.Size = new Size(58, 17);
			this.chbAFlagInkey.TabIndex = 3;
			this.chbAFlagInkey.Text = "INKEY";
			this.chbAFlagInkey.UseVisualStyleBackColor = true;
			this.chbAFlagInkey.CheckedChanged += new EventHandler(this.chbAFlag_CheckedChanged);
			this.chbAFlagRelease.AutoSize = true;
			this.chbAFlagRelease.Location = new Point(136, 26);
			this.chbAFlagRelease.Name = "chbAFlagRelease";
			this.chbAFlagRelease.Size = new Size(75, 17);
			this.chbAFlagRelease.TabIndex = 2;
			this.chbAFlagRelease.Text = "RELEASE";
			this.chbAFlagRelease.UseVisualStyleBackColor = true;
			this.chbAFlagRelease.CheckedChanged += new EventHandler(this.chbAFlag_CheckedChanged);
			this.chbAFlagHold.AutoSize = true;
			this.chbAFlagHold.Location = new Point(74, 26);
			this.chbAFlagHold.Name = "chbAFlagHold";
			this.chbAFlagHold.Size = new Size(56, 17);
			this.chbAFlagHold.TabIndex = 1;
			this.chbAFlagHold.Text = "HOLD";
			this.chbAFlagHold.UseVisualStyleBackColor = true;
			this.chbAFlagHold.CheckedChanged += new EventHandler(this.chbAFlag_CheckedChanged);
			this.chbAFlagPress.AutoSize = true;
			this.chbAFlagPress.Location = new Point(6, 26);
			this.chbAFlagPress.Name = "chbAFlagPress";
			this.chbAFlagPress.Size = new Size(62, 17);
			this.chbAFlagPress.TabIndex = 0;
			this.chbAFlagPress.Text = "PRESS";
			this.chbAFlagPress.UseVisualStyleBackColor = true;
			this.chbAFlagPress.CheckedChanged += new EventHandler(this.chbAFlag_CheckedChanged);
			this.chbSFlagDCControl.AutoSize = true;
			this.chbSFlagDCControl.Location = new Point(340, 26);
			this.chbSFlagDCControl.Name = "chbSFlagDCControl";
			this.chbSFlagDCControl.Size = new Size(150, 17);
			this.chbSFlagDCControl.TabIndex = 4;
			this.chbSFlagDCControl.Text = "DONT_CARE_CONTROL";
			this.chbSFlagDCControl.UseVisualStyleBackColor = true;
			this.chbSFlagDCControl.CheckedChanged += new EventHandler(this.chbSFlag_CheckedChanged);
			this.chbSFlagDCShift.AutoSize = true;
			this.chbSFlagDCShift.Location = new Point(205, 26);
			this.chbSFlagDCShift.Name = "chbSFlagDCShift";
			this.chbSFlagDCShift.Size = new Size(129, 17);
			this.chbSFlagDCShift.TabIndex = 3;
			this.chbSFlagDCShift.Text = "DONT_CARE_SHIFT";
			this.chbSFlagDCShift.UseVisualStyleBackColor = true;
			this.chbSFlagDCShift.CheckedChanged += new EventHandler(this.chbSFlag_CheckedChanged);
			this.chbSFlagAlt.AutoSize = true;
			this.chbSFlagAlt.Location = new Point(153, 26);
			this.chbSFlagAlt.Name = "chbSFlagAlt";
			this.chbSFlagAlt.Size = new Size(46, 17);
			this.chbSFlagAlt.TabIndex = 2;
			this.chbSFlagAlt.Text = "ALT";
			this.chbSFlagAlt.UseVisualStyleBackColor = true;
			this.chbSFlagAlt.CheckedChanged += new EventHandler(this.chbSFlag_CheckedChanged);
			this.chbSFlagControl.AutoSize = true;
			this.chbSFlagControl.Location = new Point(69, 26);
			this.chbSFlagControl.Name = "chbSFlagControl";
			this.chbSFlagControl.Size = new Size(78, 17);
			this.chbSFlagControl.TabIndex = 1;
			this.chbSFlagControl.Text = "CONTROL";
			this.chbSFlagControl.UseVisualStyleBackColor = true;
			this.chbSFlagControl.CheckedChanged += new EventHandler(this.chbSFlag_CheckedChanged);
			this.chbSFlagShift.AutoSize = true;
			this.chbSFlagShift.Location = new Point(6, 26);
			this.chbSFlagShift.Name = "chbSFlagShift";
			this.chbSFlagShift.Size = new Size(57, 17);
			this.chbSFlagShift.TabIndex = 0;
			this.chbSFlagShift.Text = "SHIFT";
			this.chbSFlagShift.UseVisualStyleBackColor = true;
			this.chbSFlagShift.CheckedChanged += new EventHandler(this.chbSFlag_CheckedChanged);
			this.groupBox4.Controls.Add(this.chbSFlagDC);
			this.groupBox4.Controls.Add(this.chbSFlagDCAlt);
			this.groupBox4.Controls.Add(this.chbSFlagDCControl);
			this.groupBox4.Controls.Add(this.chbSFlagDCShift);
			this.groupBox4.Controls.Add(this.chbSFlagAlt);
			this.groupBox4.Controls.Add(this.chbSFlagControl);
			this.groupBox4.Controls.Add(this.chbSFlagShift);
			this.groupBox4.Location = new Point(12, 76);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new Size(506, 75);
			this.groupBox4.TabIndex = 5;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Shift Flags";
			this.chbSFlagDC.AutoSize = true;
			this.chbSFlagDC.Location = new Point(130, 49);
			this.chbSFlagDC.Name = "chbSFlagDC";
			this.chbSFlagDC.Size = new Size(92, 17);
			this.chbSFlagDC.TabIndex = 6;
			this.chbSFlagDC.Text = "DONT_CARE";
			this.chbSFlagDC.UseVisualStyleBackColor = true;
			this.chbSFlagDC.CheckedChanged += new EventHandler(this.chbSFlag_CheckedChanged);
			this.chbSFlagDCAlt.AutoSize = true;
			this.chbSFlagDCAlt.Location = new Point(6, 49);
			this.chbSFlagDCAlt.Name = "chbSFlagDCAlt";
			this.chbSFlagDCAlt.Size = new Size(118, 17);
			this.chbSFlagDCAlt.TabIndex = 5;
			this.chbSFlagDCAlt.Text = "DONT_CARE_ALT";
			this.chbSFlagDCAlt.UseVisualStyleBackColor = true;
			this.chbSFlagDCAlt.CheckedChanged += new EventHandler(this.chbSFlag_CheckedChanged);
			this.chbFFlagCheat.AutoSize = true;
			this.chbFFlagCheat.Location = new Point(168, 26);
			this.chbFFlagCheat.Name = "chbFFlagCheat";
			this.chbFFlagCheat.Size = new Size(135, 17);
			this.chbFFlagCheat.TabIndex = 1;
			this.chbFFlagCheat.Text = "CHEAT_MODE_ONLY";
			this.chbFFlagCheat.UseVisualStyleBackColor = true;
			this.chbFFlagCheat.CheckedChanged += new EventHandler(this.chbFFlag_CheckedChanged);
			this.groupBox2.Controls.Add(this.chbFFlagCheat);
			this.groupBox2.Controls.Add(this.chbFFlagSpectator);
			this.groupBox2.Location = new Point(12, 157);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(506, 58);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Flags";
			this.chbFFlagSpectator.AutoSize = true;
			this.chbFFlagSpectator.Location = new Point(6, 26);
			this.chbFFlagSpectator.Name = "chbFFlagSpectator";
			this.chbFFlagSpectator.Size = new Size(156, 17);
			this.chbFFlagSpectator.TabIndex = 0;
			this.chbFFlagSpectator.Text = "VALID_FOR_SPECTATOR";
			this.chbFFlagSpectator.UseVisualStyleBackColor = true;
			this.chbFFlagSpectator.CheckedChanged += new EventHandler(this.chbFFlag_CheckedChanged);
			this.tbASCIIKey.Location = new Point(94, 22);
			this.tbASCIIKey.MaxLength = 3;
			this.tbASCIIKey.Name = "tbASCIIKey";
			this.tbASCIIKey.Size = new Size(111, 20);
			this.tbASCIIKey.TabIndex = 7;
			this.tbASCIIKey.KeyPress += new KeyPressEventHandler(this.tbASCIIKey_KeyPress);
			this.label1.AutoSize = true;
			this.label1.Location = new Point(6, 25);
			this.label1.Name = "label1";
			this.label1.Size = new Size(82, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "ASCII (decimal):";
			this.groupBox3.Controls.Add(this.labelError);
			this.groupBox3.Controls.Add(this.lvASCIITable);
			this.groupBox3.Controls.Add(this.tbASCIIKey);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Location = new Point(11, 221);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(507, 231);
			this.groupBox3.TabIndex = 9;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Key";
			this.lvASCIITable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lvASCIITable.Columns.AddRange(new ColumnHeader[]
			{
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5,
				this.columnHeader6
			});
			this.lvASCIITable.FullRowSelect = true;
			this.lvASCIITable.GridLines = true;
			this.lvASCIITable.HideSelection = false;
			this.lvASCIITable.Location = new Point(7, 48);
			this.lvASCIITable.MultiSelect = false;
			this.lvASCIITable.Name = "lvASCIITable";
			this.lvASCIITable.Size = new Size(494, 177);
			this.lvASCIITable.TabIndex = 9;
			this.lvASCIITable.TileSize = new Size(1, 1);
			this.lvASCIITable.UseCompatibleStateImageBehavior = false;
			this.lvASCIITable.View = View.Details;
			this.columnHeader1.Text = "Decimal";
			this.columnHeader1.Width = 80;
			this.columnHeader2.Text = "ASCII";
			this.columnHeader2.Width = 80;
			this.columnHeader3.Text = "Decimal";
			this.columnHeader3.Width = 80;
			this.columnHeader4.Text = "ASCII";
			this.columnHeader4.Width = 80;
			this.columnHeader5.Text = "Decimal";
			this.columnHeader5.Width = 80;
			this.columnHeader6.Text = "ASCII";
			this.columnHeader6.Width = 70;
			this.labelError.AutoSize = true;
			this.labelError.BackColor = SystemColors.Control;
			this.labelError.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.labelError.ForeColor = Color.Crimson;
			this.labelError.Location = new Point(215, 25);
			this.labelError.Name = "labelError";
			this.labelError.Size = new Size(185, 13);
			this.labelError.TabIndex = 10;
			this.labelError.Text = "Action doesn't have ASCII flag.";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(530, 464);
			base.Controls.Add(this.groupBox3);
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.groupBox4);
			base.Controls.Add(this.groupBox1);
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MaximumSize = new Size(546, 503);
			base.MinimizeBox = false;
			base.MinimumSize = new Size(546, 503);
			base.Name = "AdvancedSettings";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Advanced Settings";
			base.FormClosing += new FormClosingEventHandler(this.AdvancedSettings_FormClosing);
			base.Load += new EventHandler(this.AdvancedSettings_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			base.ResumeLayout(false);
		}

		private void AdvancedSettings_Load(object sender, EventArgs e)
		{
			// Every control in groupBox1 and groupBox4 is cast to CheckBox, so adding any other
			// control there would throw. TabIndex 0..4 matches PRESS..ASCII (1..16).
			foreach (CheckBox checkBox in this.groupBox1.Controls)
			{
				checkBox.Checked = ((int)this.AFlags & (1 << checkBox.TabIndex)) != 0;
			}
			foreach (CheckBox checkBox in this.groupBox4.Controls)
			{
				checkBox.Checked = ((int)this.SFlags & (1 << checkBox.TabIndex)) != 0;
			}
			this.tbASCIIKey.Text = this.ASCIIKey.ToString();
			// Thirty-two rows of three decimal/character pairs cover codes 32 to 127; for example,
			// row 0 holds 32 space, 64 '@' and 96 '`'.
			for (int r = 0; r < 32; r++)
			{
				this.lvASCIITable.Items.Add(new ListViewItem(new string[]
				{
					(r + 32).ToString(),
					((char)(r + 32)).ToString(),
					(r + 64).ToString(),
					((char)(r + 64)).ToString(),
					(r + 96).ToString(),
					((char)(r + 96)).ToString()
				}));
			}
			this.labelError.Visible = (this.AFlags & ActionFlags.ASCII) == 0;
		}

		/// <summary>
		/// Sets or clears bit 1 &lt;&lt; TabIndex to match the sender's Checked state. For example,
		/// flags 5 with TabIndex 1 checked gives 7, and with TabIndex 2 unchecked gives 1.
		/// </summary>
		private static int Follow(int flags, object sender)
		{
			CheckBox checkBox = (CheckBox)sender;
			int flag = 1 << checkBox.TabIndex;
			return checkBox.Checked ? (flags | flag) : (flags & ~flag);
		}

		private void chbAFlag_CheckedChanged(object sender, EventArgs e)
		{
			this.AFlags = (ActionFlags)AdvancedSettings.Follow((int)this.AFlags, sender);
			this.labelError.Text = "Action doesn't have ASCII flag.";
			this.labelError.Visible = (this.AFlags & ActionFlags.ASCII) == 0;
		}

		private void chbSFlag_CheckedChanged(object sender, EventArgs e)
		{
			this.SFlags = (ShiftFlags)AdvancedSettings.Follow((int)this.SFlags, sender);
		}

		/// <summary>
		/// These boxes only show a message; no flag value is stored.
		/// </summary>
		private void chbFFlag_CheckedChanged(object sender, EventArgs e)
		{
			MessageBox.Show("No available in Release mode.", "PopKeyRemapper", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		private void tbASCIIKey_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Control characters such as Backspace pass through. Pasted text is not filtered here,
			// so FormClosing still parses the text.
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		private void AdvancedSettings_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Without the ASCII action bit, the text box is ignored and ASCIIKey keeps its old
			// value.
			if ((this.AFlags & ActionFlags.ASCII) == 0)
			{
				return;
			}
			int key;
			// Empty or non-numeric text, or a value such as 200, keeps the dialog open and shows
			// the range message.
			if (!int.TryParse(this.tbASCIIKey.Text, out key) || key < 0 || key > 127)
			{
				this.labelError.Text = "ASCII key must be a number from 0 to 127.";
				this.labelError.Visible = true;
				e.Cancel = true;
				return;
			}
			this.ASCIIKey = key;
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

	[Flags]
	public enum ActionFlags
	{
		PRESS = 1,
		HOLD = 2,
		RELEASE = 4,
		INKEY = 8,
		ASCII = 16
	}

	[Flags]
	public enum ShiftFlags
	{
		SHIFT = 1,
		CONTROL = 2,
		ALT = 4,
		DONT_CARE_SHIFT = 8,
		DONT_CARE_CONTROL = 16,
		DONT_CARE_ALT = 32,
		DONT_CARE = 64
	}
}
