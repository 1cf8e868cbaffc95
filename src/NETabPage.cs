/*
 * Paints the tab page's whole area in its BackColor before the base painting runs. Both
 * constructors set BackColor to white and turn on UserPaint, so the control draws itself through
 * OnPaint.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WebQuery
{
    public class NETabPage : System.Windows.Forms.TabPage
    {
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public NETabPage(IContainer container)
        {
            // Adding the page to the container means it is disposed along with the container's
            // other components.
            container.Add(this); InitializeComponent();this.BackColor = Color.White;
            SetStyle(ControlStyles.UserPaint, true);
        }
        public NETabPage()
        {

            InitializeComponent();this.BackColor = Color.White;
            SetStyle(ControlStyles.UserPaint, true);
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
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
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The fill starts at the origin and spans the full size, so a 200 by 100 page is
            // filled from (0,0) to (200,100).
            Rectangle myPage = new Rectangle(0, 0, this.Width, this.Height);

            SolidBrush backColorBrush = new SolidBrush(this.BackColor);

            e.Graphics.FillRectangle(backColorBrush, myPage);
            // The brush is disposed straight after the fill, so each paint releases the GDI+
            // object it created.
            backColorBrush.Dispose();

            // Base painting runs after the fill, so Paint handlers draw on top of the background.
            base.OnPaint(e);
            
        }
    }
}
