using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace WebQuery.Tests
{
	public class ControlTests
	{
		// The user32 stand-in's extra call: hands one mouse message to the installed hook.
		[DllImport("user32.dll")]
		private static extern int DeliverMouseMessage(int intMessage, int intX, int intY);

		private static Point centreOnScreen(NETabs tabs, string strPaintedRectangle)
		{
			Rectangle rec = (Rectangle)typeof(NETabs).GetField(strPaintedRectangle, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tabs);
			return tabs.PointToScreen(new Point(rec.Left + rec.Width / 2, rec.Top + rec.Height / 2));
		}

		private static void clickAt(Point pt)
		{
			DeliverMouseMessage(NETabs.HookEvents.WM_LBUTTONDOWN, pt.X, pt.Y);
			DeliverMouseMessage(NETabs.HookEvents.WM_LBUTTONUP, pt.X, pt.Y);
		}

		[Fact]
		public void TabsRaiseNewTabAndCloseTabOnceForEachClickOnTheirGlyphs()
		{
			Form frm = new Form();
			NETabs tabs = new NETabs();
			tabs.Size = new Size(440, 362);
			tabs.Controls.Add(new NETabPage());
			frm.Controls.Add(tabs);
			frm.Show();
			tabs.Refresh();
			int intNew = 0;
			int intClose = 0;
			tabs.NewTab += delegate { intNew++; };
			tabs.CloseTab += delegate { intClose++; };
			try
			{
				clickAt(centreOnScreen(tabs, "recExtraTab"));
				Assert.Equal(1, intNew);
				Assert.Equal(0, intClose);

				Point ptClose = centreOnScreen(tabs, "recCloseTab");
				clickAt(ptClose);
				Assert.Equal(1, intClose);

				// A second release without a new press raises nothing; a release elsewhere neither.
				DeliverMouseMessage(NETabs.HookEvents.WM_LBUTTONUP, ptClose.X, ptClose.Y);
				clickAt(tabs.PointToScreen(new Point(200, 200)));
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
		}
	}
}
