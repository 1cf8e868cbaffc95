using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace WebQuery.Tests
{
	public class ControlTests
	{
		[Fact]
		public void TabsRaiseNewTabAndCloseTabOnceForEachClickOnTheirGlyphs()
		{
			// A tab control made before this one and then disposed takes its hook with it alone.
			Form frmEarlier = new Form();
			frmEarlier.Controls.Add(new NETabs());
			frmEarlier.Show();
			Form frm = new Form();
			NETabs tabs = new NETabs();
			tabs.Size = new Size(440, 362);
			tabs.Controls.Add(new NETabPage());
			frm.Controls.Add(tabs);
			frm.Show();
			tabs.Refresh();
			frmEarlier.Dispose();
			int intNew = 0;
			int intClose = 0;
			tabs.NewTab += delegate { intNew++; };
			tabs.CloseTab += delegate { intClose++; };
			try
			{
				Ui.clickGlyph(tabs, "recExtraTab");
				Assert.Equal(1, intNew);
				Assert.Equal(0, intClose);

				Point ptClose = Ui.clickGlyph(tabs, "recCloseTab");
				Assert.Equal(1, intClose);

				// A second release without a new press raises nothing; a release elsewhere neither.
				Ui.DeliverMouseMessage(NETabs.HookEvents.WM_LBUTTONUP, tabs.Handle, ptClose.X, ptClose.Y);
				Ui.clickAt(tabs.Handle, tabs.PointToScreen(new Point(200, 200)));
				// Nor does a click on another window above a glyph, such as a dialog's button.
				Ui.clickAt(frm.Handle, ptClose);
				Assert.Equal(1, intNew);
				Assert.Equal(1, intClose);
			}
			finally
			{
				frm.Dispose();
			}
		}

		/// <summary>
		/// Lets the test release the mouse over the toolbar as the user would.
		/// </summary>
		private class ReleasableToolbar : NEToolbar
		{
			public void release(int intX, int intY)
			{
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, intX, intY, 0));
			}
		}

		[Fact]
		public void ToolbarRaisesTitleOfButtonReleasedUnderMouseAndNothingForSeparator()
		{
			ReleasableToolbar tbr = new ReleasableToolbar();
			tbr.Size = new Size(762, 32);
			// As TabbedForm_Load adds them: relative to the working folder, with Windows separators.
			tbr.AddToolBarButton("Images\\New.gif", "New");
			tbr.AddSeperator();
			tbr.AddToolBarButton("Images\\Open.gif", "Open");
			string strPressed = "";
			tbr.ButtonPressed += delegate(object sender, NEToolbar.ButtonPressEventArgs e) { strPressed += e.Title + ";"; };

			tbr.release(15, 15);
			Assert.Equal("New;", strPressed);
			tbr.release(tbr.Buttons[1].recButton.Left + 3, 15);
			tbr.release(tbr.Buttons[2].recButton.Left + 13, 15);
			Assert.Equal("New;Open;", strPressed);

			// A disabled button raises nothing, as the search button while a search waits.
			tbr.Buttons[2].Enabled = false;
			tbr.release(tbr.Buttons[2].recButton.Left + 13, 15);
			Assert.Equal("New;Open;", strPressed);

			// A toolbar laid out with no height, or recoloured then, keeps going.
			tbr.Size = new Size(762, 0);
			tbr.BackColor = Color.Navy;
			tbr.Size = new Size(0, 32);
			tbr.ForeColor = Color.White;
		}
	}
}
