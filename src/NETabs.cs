using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;

namespace WebQuery
{
    //custom tab control
    public class NETabs : System.Windows.Forms.TabControl
    {
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public NETabs(IContainer container)
        {
            // Each instance installs its own hook and keeps its handle, so disposing one control
            // unhooks only that control.
            container.Add(this); InitializeComponent();StartUp();
        }

        public NETabs()
        {
            InitializeComponent();
            StartUp();
        }

        private void StartUp()
        {
            SetStyle(ControlStyles.UserPaint, true);
            // The delegate is held in a field so the garbage collector does not reclaim it while
            // native code still calls it through the hook.
            MouseHookProcedure = new HookProc(MouseHookProc);
            // Thread-local mouse hook: a null module handle plus the current thread id limits it
            // to mouse messages sent to windows of this UI thread.
            hHook = SetWindowsHookEx(WH_MOUSE,
                      MouseHookProcedure, System.IntPtr.Zero, AppDomain.GetCurrentThreadId());
        }

        public event NewTabEventHandler NewTab;
        public event CloseTabEventHandler CloseTab;

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetWindowsHookEx(int idHook, HookProc lpfn,
        IntPtr hInstance, int threadId);

        //-- If you use SetWindowsHook, you must call this method as well.

        [DllImport("user32.dll", CharSet = CharSet.Auto,
            CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int idHook);

        [DllImport("user32.dll", CharSet = CharSet.Auto,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int CallNextHookEx(int idHook, int nCode, IntPtr wParam, IntPtr lParam);


        /// <summary>
        /// This instance's hook; zero means no hook is installed.
        /// </summary>
        int hHook = 0;
        public delegate void NewTabEventHandler(object sender, System.EventArgs e);
        public class NewTabEventArgs : System.EventArgs
        {
            public NewTabEventArgs()
            {

            }
        }
        public delegate void CloseTabEventHandler(object sender, System.EventArgs e);
        public class CloseTabEventArgs : System.EventArgs
        {
            public CloseTabEventArgs()
            {

            }
        }


        //Constant for the wH_MOUSE hook.
        public const int WH_MOUSE = 7;

        public struct HookEvents
        {
            public const int WM_MOUSEMOVE = 0x200;
            public const int WM_LBUTTONDOWN = 0x201;
            public const int WM_LBUTTONUP = 0x202;
            public const int WM_LBUTTONDBLCLK = 0x203;
            public const int WM_RBUTTONDOWN = 0x204;
            public const int WM_RBUTTONUP = 0x205;
            public const int WM_RBUTTONDBLCLK = 0x206;
            public const int WM_MBUTTONDOWN = 0x207;
            public const int WM_MBUTTONUP = 0x208;
            public const int WM_MBUTTONDBLCLK = 0x209;
            public const int WM_XBUTTONDOWN = 0x20B;
            public const int WM_XBUTTONUP = 0x20C;
            public const int WM_XBUTTONDBLCLK = 0x20D;
            public const int WM_NCMOUSEMOVE = 0xA0;
            public const int WM_NCLBUTTONDOWN = 0xA1;
            public const int WM_NCLBUTTONUP = 0xA2;
            public const int WM_NCLBUTTONDBLCLK = 0xA3;
            public const int WM_NCRBUTTONDOWN = 0xA4;
            public const int WM_NCRBUTTONUP = 0xA5;
            public const int WM_NCRBUTTONDBLCLK = 0xA6;
            public const int WM_NCMBUTTONDOWN = 0xA7;
            public const int WM_NCMBUTTONUP = 0xA8;
            public const int WM_NCMBUTTONDBLCLK = 0xA9;
            public const int WM_NCXBUTTONDOWN = 0xAB;
            public const int WM_NCXBUTTONUP = 0xAC;
            public const int WM_NCXBUTTONDBLCLK = 0xAD;
            public const int VK_XBUTTON1 = 0x05;
            public const int VK_XBUTTON2 = 0x06;
            public const int HC_ACTION = 0;
            public const int HC_NOREMOVE = 0x0003;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unhook runs whether or not disposing is true, because the hook is an unmanaged
            // resource that outlives the managed object.
            if (hHook != 0)
            {
                NETabs.UnhookWindowsHookEx(hHook);
                hHook = 0;
            }
            //-- Normal disposable stuff.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        ////- Added properties for the color of the top and bottom of tabs, the color of
        ////- the highlight line, and also the color of the backgroud of the contol itself
        private Color m_BackColor = System.Drawing.Color.FromArgb(222, 224, 239);
        /// <summary>
        /// Hides Control.BackColor rather than overriding it; only this control's own painting uses
        /// this value.
        /// </summary>
        public Color BackColor
        {
            get { return m_BackColor; }
            set
            {
                m_BackColor = value;
                this.Invalidate();
            }
        }

        private Color m_TabTop = System.Drawing.Color.FromArgb(95, 123, 181);
        public Color TabTop
        {
            get { return m_TabTop; }
            set
            {
                m_TabTop = value;
                this.Invalidate();
            }
        }

        private Color m_TabBottom = System.Drawing.Color.FromArgb(52, 72, 113);
        public Color TabBottom
        {
            get { return m_TabBottom; }
            set
            {
                m_TabBottom = value;
                this.Invalidate();
            }
        }


        private Color m_SelectedTabIndicator = System.Drawing.Color.FromArgb(255, 102, 0);
        public Color SelectedTabIndicator
        {
            get { return m_SelectedTabIndicator; }
            set
            {
                m_SelectedTabIndicator = value;
                this.Invalidate();
            }
        }

        private Color m_UnSelectedTabIndicator = System.Drawing.Color.FromArgb(52, 72, 113);
        public Color UnSelectedTabIndicator
        {
            get { return m_UnSelectedTabIndicator; }
            set
            {
                m_UnSelectedTabIndicator = value;
                this.Invalidate();
            }
        }

        private Color m_UnselectedForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        public Color UnselectedForeColor
        {
            get { return m_UnselectedForeColor; }
            set
            {
                m_UnselectedForeColor = value;
                this.Invalidate();
            }
        }

        private Color m_SelectedForeColor = System.Drawing.Color.White;
        public Color SelectedForeColor
        {
            get { return m_SelectedForeColor; }
            set
            {
                m_SelectedForeColor = value;
                this.Invalidate();
            }
        }


        private Color m_TabUnderline = System.Drawing.Color.FromArgb(37, 52, 82);
        public Color TabUnderline
        {
            get { return m_TabUnderline; }
            set
            {
                m_TabUnderline = value;
                this.Invalidate();
            }
        }

        //- this prevents flickering with most user controls
        protected override void OnResize(System.EventArgs e)
        {
            this.Invalidate();
            base.OnResize(e);
        }

        //- this prevents flickering with most user controls
        protected override void OnLocationChanged(System.EventArgs e)
        {
            this.Invalidate();
            base.OnLocationChanged(e);
        }


        /// <summary>
        /// Start as 1x1 placeholders until the first paint sets their real positions; the hook uses
        /// whatever was last painted.
        /// </summary>
        private Rectangle recExtraTab = new Rectangle(0, 0, 1, 1);
        private Rectangle recCloseTab = new Rectangle(0, 0, 1, 1);

        //- on custom painting
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Reinstalls the hook after Dispose has cleared it, so painting a disposed-then-reused
            // control hooks again.
            if (hHook == 0)
            {
                hHook = SetWindowsHookEx(WH_MOUSE,
                          MouseHookProcedure, System.IntPtr.Zero, AppDomain.GetCurrentThreadId());
            }

            //- cover the entire control with a brush using the backcolor
            Rectangle myRect = new Rectangle(0, 0, this.Width, this.Height);
            SolidBrush backColorBrush = new SolidBrush(m_BackColor);
            e.Graphics.FillRectangle(backColorBrush, myRect);
            backColorBrush.Dispose();

            //- retreive the display rectangle
            Rectangle workRect = this.DisplayRectangle;

            //- if the tabs are on the top, slide the display rectangle down
            if (workRect.Top == 4)
            {
                workRect.Y = 23;
            }

            //- keep track of how tall the control will be so we can draw the bottom part of the highlight line.
            int endOfTabs = 0;

            //- create the portion of the tab control that is redundant (we need this so we can draw the top line and close tab button on the right).
            recExtraTab = new Rectangle(workRect.Left, workRect.Left, 30, workRect.Top - 4);

            //- enumerate the tabs and paint each one
            for (int i = 0; i < TabCount; i++)
            {
                TabPage curTab = TabPages[i];
                Rectangle curRect = GetTabRect(i);

                // Shifts each tab 2 right and 1 down from the rectangle the base control reports,
                // so the drawn tab and the hit areas differ slightly.
                curRect.X += 2;
                curRect.Y += 1;

                //- set the x location of the redundant tab to be the right side of the current tab.
                recExtraTab.X = curRect.Right;

                //- set the bottom of the tab control in relation to the last tab we painted
                endOfTabs = curRect.Bottom;

                //- check if it's the selected tab
                bool blIsSelected = Object.ReferenceEquals(curTab, this.SelectedTab);

                //-- call the procedure to paint the non redundant tab
                DrawTab(e.Graphics, curRect, blIsSelected);

                //-- draw the text for the control
                SolidBrush textBrush = new SolidBrush(m_UnselectedForeColor);

                if (Object.ReferenceEquals(curTab, this.SelectedTab))
                {
                    textBrush.Color = m_SelectedForeColor;
                }

                SizeF stringPixels = e.Graphics.MeasureString(curTab.Text, curTab.Font);

                // Centres the text: for a tab 80 wide at X 10 and text 40 wide, X = 10 + 40 - 20 =
                // 30.
                Point stringStart = new Point(
                    (int)(curRect.Left + (curRect.Width / 2) - (stringPixels.Width / 2)),
                    (int)(curRect.Top + (curRect.Height / 2) - (stringPixels.Height / 2) + 1)
                    );

                e.Graphics.DrawString(curTab.Text, curTab.Font, textBrush, stringStart);
                textBrush.Dispose();
            }

            //--- draw the redundant extra tab-- this lets us draw the murky grey line on the right and the close tab button
            DrawTab(e.Graphics, recExtraTab, false);

            //- set up drawing the open tag on redundant tab

            Point drawNewTab = new Point(recExtraTab.Left + 4, recExtraTab.Bottom - 10);
            Pen whitePen = new Pen(m_SelectedForeColor);


            //- draw open tag "<"
            Point topOpenTab = new Point(drawNewTab.X + 13, drawNewTab.Y);
            e.Graphics.DrawLine(whitePen, drawNewTab, topOpenTab);
            e.Graphics.DrawLine(whitePen, topOpenTab, new Point(topOpenTab.X - 5, topOpenTab.Y - 3));
            e.Graphics.DrawLine(whitePen, topOpenTab, new Point(topOpenTab.X - 5, topOpenTab.Y + 3));

            //- draw close tag
            int edge = 7;
            // The close circle is 14x14 and overlaps the extra tab by 2 pixels at its right edge;
            // its centre is 7 in from the left and bottom.
            recCloseTab = new Rectangle(recExtraTab.Right - 2, workRect.Left, edge * 2, edge * 2);
            Point drawCenter = new Point(recCloseTab.Left + edge, recCloseTab.Bottom - edge);

            SolidBrush lightPurple = new SolidBrush(Color.DarkSlateBlue);

            e.Graphics.FillEllipse(lightPurple, recCloseTab);
            lightPurple.Dispose();

			// The cross arms reach 2 pixels from the centre, giving a 4x4 cross inside the
			// 14-pixel circle.
			int offset = 2;
            e.Graphics.DrawLine(whitePen, new Point(drawCenter.X - offset, drawCenter.Y - offset), new Point(drawCenter.X + offset, drawCenter.Y + offset));
            e.Graphics.DrawLine(whitePen, new Point(drawCenter.X - offset, drawCenter.Y + offset), new Point(drawCenter.X + offset, drawCenter.Y - offset));
            whitePen.Dispose();

            //- draw the top line
            Pen underlinePen = new Pen(m_TabUnderline);
            e.Graphics.DrawLine(underlinePen, new Point(workRect.Left, workRect.Top - 1), new Point(workRect.Left + workRect.Width, workRect.Top - 1));
            underlinePen.Dispose();

        }

        private void DrawTab(Graphics g, Rectangle myTabRect, bool blSelected)
        {

            LinearGradientBrush myGrad = new LinearGradientBrush(myTabRect, m_TabTop, m_TabBottom, LinearGradientMode.Vertical);
            // The top-right corner is pulled in 10 pixels so each tab is a slanted quadrilateral
            // rather than a rectangle.
            Point[] myPoints = {new Point(myTabRect.Left, myTabRect.Top), 
						new Point(myTabRect.Right - 10, myTabRect.Top), 
						new Point(myTabRect.Right, myTabRect.Bottom),
                           new Point(myTabRect.Left, myTabRect.Bottom)
						};
            g.FillPolygon(myGrad, myPoints);
            myGrad.Dispose();

            //- set up the selection indicator
            if (blSelected == true)
            {
                SolidBrush myBrush = new SolidBrush(m_SelectedTabIndicator);
                Rectangle highlightRect = new Rectangle(myTabRect.Left, myTabRect.Top, 2, myTabRect.Height);
                g.FillRectangle(myBrush, highlightRect);
                myBrush.Dispose();
            }
            else
            {
                SolidBrush myBrush = new SolidBrush(m_UnSelectedTabIndicator);
                Rectangle highlightRect = new Rectangle(myTabRect.Left, myTabRect.Top, 1, myTabRect.Height);
                g.FillRectangle(myBrush, highlightRect);
                myBrush.Dispose();
            }

        }

        /// <summary>
        /// Receives every mouse message on this thread, not only those over this control, so a
        /// release counts only when it is for this control's window, and its point is converted
        /// to client coordinates and tested against the painted button rectangles.
        /// </summary>
        public int MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // The structure is read before checking nCode; lParam must point at a MOUSEHOOKSTRUCT
            // for every call.
            MouseHookStruct MyMouseHookStruct = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));

            // A negative code means the hook must pass the message on without processing it.
            if (nCode < 0)
            {
                //-- If code is less than zero, must return.
                return NETabs.CallNextHookEx(hHook, nCode, wParam, lParam);
            }
            else
            {
                Point clientP = this.PointToClient(new Point(MyMouseHookStruct.pt.x, MyMouseHookStruct.pt.y));

                // A left press, or the second press of a double click, re-arms the flag so that
                // exactly one NewTab or CloseTab fires per press-release pair.
                if (wParam.ToInt32() == HookEvents.WM_LBUTTONDOWN || wParam.ToInt32() == HookEvents.WM_LBUTTONDBLCLK)
                {
                    blAlreadyCalled = false;
                }
                // Only a release on this control counts, not one on another window above it.
                else if (wParam.ToInt32() == HookEvents.WM_LBUTTONUP && MyMouseHookStruct.hwnd == this.Handle.ToInt32()
                   && NewTab != null && clientP.X >= recExtraTab.Left
                   && clientP.X <= recExtraTab.Right
                   && clientP.Y >= recExtraTab.Top
                   && clientP.Y <= recExtraTab.Bottom)
                {
                    if (blAlreadyCalled == false)
                    {
                        blAlreadyCalled = true;
                        NewTab(this, new System.EventArgs());
                    }
                }
                else if (wParam.ToInt32() == HookEvents.WM_LBUTTONUP && MyMouseHookStruct.hwnd == this.Handle.ToInt32()
                    && CloseTab != null && clientP.X >= recCloseTab.Left
                   && clientP.X <= recCloseTab.Right
                   && clientP.Y >= recCloseTab.Top
                   && clientP.Y <= recCloseTab.Bottom)
                {
                    if (blAlreadyCalled == false)
                    {
                        blAlreadyCalled = true;
                        CloseTab(this, new System.EventArgs());
                    }
                }

                // Always passes the message on so the tab control and other hooks still receive
                // the click.
                return NETabs.CallNextHookEx(hHook, nCode, wParam, lParam);
            }
        }

        //Declare MouseHookStruct properties, refer to MSDN for Hook structures.
        [StructLayout(LayoutKind.Sequential)]
        public class POINT
        {
            public int x;
            public int y; public POINT() { }
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MouseHookStruct
        {
            public POINT pt;
            public int hwnd;
            public int wHitTestCode;
            public int dwExtraInfo;
            public MouseHookStruct() { }
        }
        /// <summary>
        /// Set on the first matching release after a press; cleared only by the next left press.
        /// </summary>
        private bool blAlreadyCalled = false;

        public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);
        HookProc MouseHookProcedure;

    }
}
