/*
 * Lays out entries from left to right as they are added, each starting a fixed gap after the
 * previous entry's right edge, with both rectangles fixed at that moment. The last mouse event is
 * kept in m_MME and is the one piece of state shared by hit testing, hover tracking and painting.
 * A Button value of None there means released, and any other value means a button is held. Mouse
 * handlers update each entry's hover flag and repaint only when a flag changes. GenerateBrushes
 * rebuilds the three gradients and border pen whenever the colours or size change.
 */
namespace WebQuery
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;

    /// <summary>
    /// Draws a gradient background and a row of buttons laid out left to right, and raises
    /// ButtonPressed when an enabled, titled button is released under the mouse.
    /// </summary>
    public class NEToolbar : System.Windows.Forms.Control
    {
        #region Button Class
        /// <summary>
        /// An entry is either a separator or an image button.
        /// </summary>
        public class ToolbarButton
        {
            #region Fields and Properties

            public string m_strImagePath;
            public int m_iPosition;
            public string m_strTitle;
            public NEToolbar m_netParent;
            private Image imOriginalImage;
            public Image imButton;
            private float fAspectRatio;
            public Rectangle recButton;
            public Rectangle recImage;
            /// <summary>
            /// Hover flag kept by the toolbar's RequiresUpdate; it is only set for entries with a
            /// title.
            /// </summary>
            public bool blIsOver = false;
            private bool blEnabled = true;
            /// <summary>
            /// Setting it repaints the parent so the greyed or normal look appears at once.
            /// </summary>
            public bool Enabled
            {
                get
                {
                    return blEnabled;
                }
                set
                {
                    blEnabled = value;
                    m_netParent.Invalidate();
                }
            }
            private bool blDefault = false;
            public bool Default
            {
                get
                {
                    return blDefault;
                }
                set
                {
                    blDefault = value;
                }
            }

            #endregion Fields and Properties

            #region Seperator

            /// <summary>
            /// Draws a 2 by 23 bitmap with a dark line at x 0 and a light line at x 1. The entry is
            /// 6 by 27, 2 pixels after the previous edge. After an entry ending at 29 it spans x 31
            /// to 37, and its image sits at x 33, y 4. Its empty title means it is never hovered or
            /// pressed.
            /// </summary>
            public ToolbarButton(int iPosition, Pen pDarkcolor, Pen pLightcolor, NEToolbar netParent)
            {
                m_iPosition = iPosition;
                m_strImagePath = "";
                m_strTitle = "";
                m_netParent = netParent;

                imOriginalImage = new Bitmap(2, iImageWidth, PixelFormat.Format24bppRgb);
                Graphics gpSeperator = Graphics.FromImage(imOriginalImage);
                gpSeperator.DrawLine(pDarkcolor, 0, 0, 0, iImageWidth);
                gpSeperator.DrawLine(pLightcolor, 1, 0, 1, iImageWidth);
                gpSeperator.Dispose();

                imButton = imOriginalImage;
                m_iPosition += iSeperatorDistance;
                recButton = new Rectangle(m_iPosition, iPadding, 6, 27);
                recImage = new Rectangle(
                    recButton.Left + (recButton.Width / 2) - (imButton.Width / 2),
                    recButton.Top + (recButton.Height / 2) - (imButton.Height / 2),
                    2, imButton.Height);
            }

            #endregion Seperator

            #region Image

            /// <summary>
            /// Scales the image so its longer side is 23 pixels: a 46 by 92 image becomes 11 by 23,
            /// and a 100 by 50 image becomes 23 by 11. The button is 27 by 27, starting 2 pixels
            /// after the previous entry's right edge.
            /// </summary>
            public ToolbarButton(int iPosition, string strImagePath, string strTitle, NEToolbar netParent)
            {
                m_iPosition = iPosition;
                m_strImagePath = strImagePath;
                m_strTitle = strTitle;
                m_netParent = netParent;

                imOriginalImage = new Bitmap(m_strImagePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
                fAspectRatio = (float)imOriginalImage.Height / (float)imOriginalImage.Width;
                if (imOriginalImage.Height > imOriginalImage.Width)
                {
                    imButton = new Bitmap(imOriginalImage, (int)(iImageWidth / fAspectRatio), iImageWidth);
                }
                else
                {
                    imButton = new Bitmap(imOriginalImage, iImageWidth, (int)(iImageWidth * fAspectRatio));
                }

                m_iPosition += iPadding;
                recButton = new Rectangle(m_iPosition, iPadding, 27, 27);
                // Centres the scaled image in the button at its scaled size, so a tall image keeps
                // its proportions.
                recImage = new Rectangle(
                    recButton.Left + (recButton.Width / 2) - (imButton.Width / 2), 
                    recButton.Top + (recButton.Height / 2) - (imButton.Height / 2),
                    imButton.Width, imButton.Height);
            }

            #endregion Image

            #region Utility

            /// <summary>
            /// Strict comparisons put the left and top edges outside. Entries are 2 pixels apart,
            /// so at most one entry matches a point.
            /// </summary>
            public bool IsOver(int X, int Y)
            {
                return ( (X > recButton.Left) &&
                         (X < recButton.Right) &&
                         (Y > recButton.Top) &&
                         (Y < recButton.Bottom));
            }
            #endregion Utility
        }
        #endregion Button Class

        #region Vars & Props

        /// <summary>
        /// These are, in pixels, the gap before a separator, the gap before an image button (also
        /// every entry's top), and the scaled image's longer side (also the separator height).
        /// </summary>
        private const int iSeperatorDistance = 2;
        private const int iPadding = 2;
        private const int iImageWidth = 23;

        /// <summary>
        /// Size at the last brush generation; the background fills this rather than the current
        /// size.
        /// </summary>
        private Rectangle rBounds;
        private LinearGradientBrush lgbBackground;
        private LinearGradientBrush lgbDarker;
        private LinearGradientBrush lgbDarkest;
        private Pen pBorderPen;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Typed copy of alToolbarbuttons, rebuilt after each add, and read by hit testing and
        /// painting.
        /// </summary>
        private ToolbarButton[] iButtons;
        public ToolbarButton[] Buttons
        {
            get 
            {
                return iButtons;
            }
        }
        private ArrayList alToolbarbuttons = new ArrayList();
        private MouseEventArgs m_MME;


        #endregion Vars & Props

        #region Constructor

        public NEToolbar()
        {
            InitializeComponent();
            // A click must not take the focus from the list whose selection the tools use.
            SetStyle(ControlStyles.Selectable, false);

            // ForeColor is the gradient's bottom colour and the source of the separators' light
            // line.
            this.ForeColor = Color.FromArgb(206, 238, 253);
            this.BackColor = Color.FromArgb(6, 108, 157);

            // If the control has no size yet, nothing is built here; OnResize builds the brushes
            // once it has one.
            GenerateBrushes();
            iButtons = new ToolbarButton[0];
        }

        #endregion Constructor

        #region Utility

        /// <summary>
        /// Starts at 0 when the toolbar is empty. The line colours are fixed now, so later colour
        /// changes do not redraw them. The pens are disposed right away because the lines are
        /// already in the bitmap.
        /// </summary>
        public void AddSeperator()
        {
            int _iTemp = 0;
            if (alToolbarbuttons.Count > 0)
            {
                _iTemp = ((ToolbarButton)alToolbarbuttons[alToolbarbuttons.Count - 1]).recButton.Right;
            }
            Pen _pDark = new Pen(MakeDarker(BackColor));
            Pen _pLight = new Pen(MakeLighter(ForeColor));
            alToolbarbuttons.Add(new ToolbarButton(_iTemp, _pDark, _pLight, this));
            _pDark.Dispose();
            _pLight.Dispose();
            // The "+" is the runtime name syntax for the nested class.
            iButtons = (ToolbarButton[])alToolbarbuttons.ToArray(Type.GetType("WebQuery.NEToolbar+ToolbarButton"));
        }

        public void AddToolBarButton(string strImagePath, string strTitle)
        {
            int _iTemp = 0;
            if (alToolbarbuttons.Count > 0)
            {
                _iTemp = ((ToolbarButton)alToolbarbuttons[alToolbarbuttons.Count-1]).recButton.Right;
            }
            alToolbarbuttons.Add(new ToolbarButton(_iTemp, strImagePath, strTitle, this));
            iButtons = (ToolbarButton[])alToolbarbuttons.ToArray(Type.GetType("WebQuery.NEToolbar+ToolbarButton"));
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            GenerateBrushes();
            Invalidate();
            base.OnBackColorChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            GenerateBrushes();
            Invalidate();
            base.OnForeColorChanged(e);
        }

        private Color MakeLighter(Color cStart)
        {
            return ChangeColor(cStart, 20);
        }

        private Color MakeDarker(Color cStart)
        {
            return ChangeColor(cStart, -20);
        }

        /// <summary>
        /// Shifts each channel equally, clamps it to 0 to 255 and returns an opaque colour. For
        /// example, BackColor (6, 108, 157) made darker gives (0, 88, 137).
        /// </summary>
        private Color ChangeColor(Color cStart, int iDifference)
        {
            int _iTempR = cStart.R;
            int _iTempG = cStart.G;
            int _iTempB = cStart.B;

            _iTempR += iDifference;
            _iTempG += iDifference;
            _iTempB += iDifference;
            if (_iTempR < 0) { _iTempR = 0; }
            if (_iTempG < 0) { _iTempG = 0; }
            if (_iTempB < 0) { _iTempB = 0; }
            if (_iTempR > 255) { _iTempR = 255; }
            if (_iTempG > 255) { _iTempG = 255; }
            if (_iTempB > 255) { _iTempB = 255; }
            return Color.FromArgb(_iTempR, _iTempG, _iTempB);
        }

        /// <summary>
        /// Skipped when the width or height is zero, because a gradient brush needs a non-empty
        /// rectangle. The brushes from the previous size stay in use until then.
        /// </summary>
        private void GenerateBrushes()
        {
            if ((Size.Width > 0) && (Size.Height > 0))
            {
                DisposeBrushes();
                rBounds = new Rectangle(new Point(0, 0), Size);
                lgbBackground = new LinearGradientBrush(rBounds, BackColor, ForeColor, LinearGradientMode.Vertical);
                // Each brush darkens both ends of the previous one by 20, and the pen darkens the
                // darkest bottom by 20 more. With the default colours the border is (146, 178,
                // 193).
                lgbDarker = new LinearGradientBrush(rBounds, MakeDarker(lgbBackground.LinearColors[0]), MakeDarker(lgbBackground.LinearColors[1]), LinearGradientMode.Vertical);
                lgbDarkest = new LinearGradientBrush(rBounds, MakeDarker(lgbDarker.LinearColors[0]), MakeDarker(lgbDarker.LinearColors[1]), LinearGradientMode.Vertical);
                pBorderPen = new Pen(MakeDarker(lgbDarkest.LinearColors[1]));
            }
        }

        /// <summary>
        /// Checks one brush because all four are created together.
        /// </summary>
        private void DisposeBrushes()
        {
            if (lgbBackground != null)
            {
                lgbBackground.Dispose();
                lgbDarker.Dispose();
                lgbDarkest.Dispose();
                pBorderPen.Dispose();
            }
        }
        #endregion Utility

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                DisposeBrushes();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            pe.Graphics.FillRectangle(lgbBackground, rBounds);
        }

        #region Events

        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_MME = e;
            if (RequiresUpdate())
            {
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Sets the flag of a titled entry under the pointer and clears it on any entry no longer
        /// under it, returning true if any flag changed. Moving straight from one button to the
        /// next flips two flags.
        /// </summary>
        private bool RequiresUpdate()
        {
            bool _blReturn = false;
            for (int i = 0; i < iButtons.Length; i++)
            {
                if (iButtons[i].IsOver(m_MME.X, m_MME.Y) && (!iButtons[i].blIsOver) && (iButtons[i].m_strTitle != ""))
                {
                    iButtons[i].blIsOver = true;
                    _blReturn = true;
                }
                else if ((!iButtons[i].IsOver(m_MME.X, m_MME.Y)) && (iButtons[i].blIsOver))
                {
                    iButtons[i].blIsOver = false;
                    _blReturn = true;
                }
            }
            return _blReturn;
        }

        /// <summary>
        /// Returns the index of the titled entry under the stored position, or -1.
        /// </summary>
        private int IsOver()
        {
            int _iOver = -1;
            for (int i = 0; i < iButtons.Length; i++)
            {
                if (iButtons[i].IsOver(m_MME.X, m_MME.Y) && (iButtons[i].m_strTitle != ""))
                { 
                    _iOver = i;
                }
            }
            return _iOver;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Stored with no button held, so the repaint shows the released hover look.
            m_MME = new MouseEventArgs(MouseButtons.None, e.Clicks, e.X, e.Y, e.Delta);
            // A disabled button is not pressed.
            if ((IsOver() > -1) && (iButtons[IsOver()].Enabled))
            {
                Invalidate();
                if (ButtonPressed != null)
                {
                    ButtonPressed(iButtons[IsOver()], new ButtonPressEventArgs(iButtons[IsOver()].m_strTitle));
                    // (0, 0) is above every entry's top at 2, so this clears all hover flags after
                    // the handler returns; it only happens when ButtonPressed has subscribers.
                    m_MME = new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0);
                    if (RequiresUpdate())
                    {
                        Invalidate();
                    }
                }
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_MME = e;
            // Repaints so a hovered button shows its pressed fill.
            if (IsOver() > -1)
            {
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            Invalidate();
            base.OnLocationChanged(e);
        }

        /// <summary>
        /// At zero width neither the brushes nor the base handler run, so Resize subscribers are
        /// not notified then.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (Size.Width > 0)
            {
                GenerateBrushes();
                Invalidate();
                base.OnResize(e);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // (0, 0) lies outside every entry, so all hover flags clear.
            m_MME = new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0);
            if (RequiresUpdate())
            {
                Invalidate();
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// For a hovered, enabled entry, draws the darker fill when no button is held or the
        /// darkest while one is, then the border.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            for (int i = 0; i < iButtons.Length; i++)
            {
                bool blDownAndOver = false;
                if ((m_MME != null) && (iButtons[i].blIsOver) && (iButtons[i].Enabled))
                {
                    if (m_MME.Button == MouseButtons.None)
                    {
                        blDownAndOver = true;
                        pe.Graphics.FillRectangle(lgbDarker, iButtons[i].recButton);
                    }
                    else
                    {
                        pe.Graphics.FillRectangle(lgbDarkest, iButtons[i].recButton);
                    }
                    pe.Graphics.DrawRectangle(pBorderPen, iButtons[i].recButton);
                }

                Rectangle _tempR = iButtons[i].recImage;
                Rectangle _tempS = iButtons[i].recImage;
                if (iButtons[i].Enabled)
                {
                    // With no button held, gives a raised look: a shadow 1 pixel down and right,
                    // then the image 1 pixel up and left. The matrix makes every channel 0.05
                    // times R+G+B, at most about 38, and keeps alpha.
                    if (blDownAndOver)
                    {
                        _tempS.X += 1;
                        _tempS.Y += 1;
                        _tempR.X -= 1;
                        _tempR.Y -= 1;
                        ColorMatrix _cmMat = new ColorMatrix();
                        _cmMat[0, 0] = 0.05f; _cmMat[0, 1] = 0.05f; _cmMat[0, 2] = 0.05f;
                        _cmMat[1, 0] = 0.05f; _cmMat[1, 1] = 0.05f; _cmMat[1, 2] = 0.05f;
                        _cmMat[2, 0] = 0.05f; _cmMat[2, 1] = 0.05f; _cmMat[2, 2] = 0.05f;
                        ImageAttributes _iaAttributes = new ImageAttributes();
                        _iaAttributes.SetColorMatrix(_cmMat);
                        pe.Graphics.DrawImage(iButtons[i].imButton, _tempS, 0, 0, iButtons[i].imButton.Width, iButtons[i].imButton.Height, GraphicsUnit.Pixel, _iaAttributes);
                        _iaAttributes.Dispose();
                    }
                    // Drawn at image size, offset only when hovered.
                    pe.Graphics.DrawImage(iButtons[i].imButton, _tempR);
                }
                else
                {
                    // Every channel becomes (R+G+B)/6, so white turns to grey at about 128 and
                    // colour is lost.
                    ColorMatrix _cmMat = new ColorMatrix();
                    _cmMat[0, 0] = 1.0f / 6.0f; _cmMat[0, 1] = 1.0f / 6.0f; _cmMat[0, 2] = 1.0f / 6.0f; 
                    _cmMat[1, 0] = 1.0f / 6.0f; _cmMat[1, 1] = 1.0f / 6.0f; _cmMat[1, 2] = 1.0f / 6.0f; 
                    _cmMat[2, 0] = 1.0f / 6.0f; _cmMat[2, 1] = 1.0f / 6.0f; _cmMat[2, 2] = 1.0f / 6.0f; 
                    ImageAttributes _iaAttributes = new ImageAttributes();
                    _iaAttributes.SetColorMatrix(_cmMat);
                    pe.Graphics.DrawImage(iButtons[i].imButton, iButtons[i].recImage, 0, 0, iButtons[i].imButton.Width, iButtons[i].imButton.Height, GraphicsUnit.Pixel, _iaAttributes);
                    _iaAttributes.Dispose();
                }
            }
        }

        #endregion Events

        #region Delegates

        public class ButtonPressEventArgs : EventArgs
        {
            public string Title;
            public ButtonPressEventArgs(string strTitle)
            {
                this.Title = strTitle;
            }
        }
        public delegate void ButtonPressEventHandler(object sender, ButtonPressEventArgs e);
        /// <summary>
        /// Raised from OnMouseUp with the ToolbarButton as sender, not the toolbar.
        /// </summary>
        public event ButtonPressEventHandler ButtonPressed;

        #endregion
    }
}
