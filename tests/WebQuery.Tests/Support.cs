using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebQuery.Tests
{
	/// <summary>
	/// Helpers that let a test act as the user: build lists as the main window does, click a
	/// dialog's buttons, and answer the modal windows a click opens.
	/// </summary>
	public static class Ui
	{
		public static ListBox list(params string[] strItems)
		{
			ListBox lbx = new ListBox();
			lbx.SelectionMode = SelectionMode.MultiExtended;
			lbx.Items.AddRange(strItems);
			return lbx;
		}

		public static string[] items(ListBox lbx)
		{
			string[] strItems = new string[lbx.Items.Count];
			lbx.Items.CopyTo(strItems, 0);
			return strItems;
		}

		public static T find<T>(Form frm, string strName) where T : Control
		{
			return (T)frm.Controls.Find(strName, true)[0];
		}

		/// <summary>
		/// Runs the action and closes every window that it opens (a message box or a modal
		/// dialog) as the user closing it would; returns their captions.
		/// </summary>
		public static List<string> closeFormsDuring(Action action)
		{
			ArrayList arlBefore = new ArrayList(Application.OpenForms);
			List<string> arlCaptions = new List<string>();
			Timer tmrCloser = new Timer();
			tmrCloser.Interval = 50;
			tmrCloser.Tick += delegate
			{
				foreach (Form frm in new ArrayList(Application.OpenForms))
				{
					if (!arlBefore.Contains(frm) && frm.Visible)
					{
						arlCaptions.Add(frm.Text);
						frm.Close();
					}
				}
			};
			tmrCloser.Start();
			try
			{
				action();
			}
			finally
			{
				tmrCloser.Stop();
				tmrCloser.Dispose();
			}
			return arlCaptions;
		}

		/// <summary>
		/// Shows the dialog without blocking, clicks the named button and returns the captions of
		/// any message boxes that the click opened.
		/// </summary>
		public static List<string> click(Form frm, string strButton)
		{
			if (!frm.Visible)
			{
				frm.Show();
			}
			return closeFormsDuring(delegate { find<Button>(frm, strButton).PerformClick(); });
		}

		// The user32 stand-in's extra call: hands one mouse message for a window to the hooks.
		[DllImport("user32.dll")]
		public static extern int DeliverMouseMessage(int intMessage, IntPtr hwnd, int intX, int intY);

		public static void clickAt(IntPtr hwnd, Point pt)
		{
			DeliverMouseMessage(NETabs.HookEvents.WM_LBUTTONDOWN, hwnd, pt.X, pt.Y);
			DeliverMouseMessage(NETabs.HookEvents.WM_LBUTTONUP, hwnd, pt.X, pt.Y);
		}

		/// <summary>
		/// Clicks the middle of a glyph where the tab control last painted it; returns that point
		/// on the screen.
		/// </summary>
		public static Point clickGlyph(NETabs tabs, string strPaintedRectangle)
		{
			Rectangle rec = (Rectangle)typeof(NETabs).GetField(strPaintedRectangle, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tabs);
			Point pt = tabs.PointToScreen(new Point(rec.Left + rec.Width / 2, rec.Top + rec.Height / 2));
			clickAt(tabs.Handle, pt);
			return pt;
		}
	}
}
