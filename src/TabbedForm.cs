/*
 * Runs a keyword-list editor window. A web query fills the left-hand search-results list, and its
 * lines can be copied into named tabs, each holding a ListBox that toolbar buttons transform
 * through Translations. Parallel collections are kept aligned with the tabs: arlNumberingBools
 * holds one numbering flag per tab at the tab's index, and arlSaveStrings holds the search
 * results' file path at index 0 and tab i's at i+1, the same numbering getWindowSaveIndex returns.
 * activeListBox, set by mouse-up and tab selection, decides which list menus, saving and edits act
 * on, and most edits call backup first so that one Undo can restore the list. Saved files carry
 * the tab name as their first line, so loading sends a file with an empty first line back to the
 * search results and any other into a new tab; a project file lists these per-list files.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Web;
using System.Net;
using System.Management;

namespace WebQuery {
	/// <summary>
	/// The constructor's LicenseManager.IsValid call consults the provider named here; a null
	/// license leads to the activation dialog.
	/// </summary>
	[LicenseProvider(typeof(NELicenseProvider))]
	public class TabbedForm : System.Windows.Forms.Form {
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuNew;
		private System.Windows.Forms.MenuItem mnuOpen;
		private System.Windows.Forms.MenuItem mnuSave;
		private System.Windows.Forms.MenuItem mnuSaveAs;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuDatacenter;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.MenuItem menuItem22;
		private System.Windows.Forms.MenuItem menuItem23;
		private System.Windows.Forms.MenuItem menuItem24;
		private System.Windows.Forms.MenuItem menuItem25;
		private System.Windows.Forms.MenuItem menuItem26;
		private System.Windows.Forms.MenuItem menuItem27;
		private System.Windows.Forms.MenuItem menuItem28;
		private System.Windows.Forms.MenuItem menuItem29;
		private System.Windows.Forms.MenuItem menuItem30;
		private System.Windows.Forms.MenuItem menuItem31;
		private System.Windows.Forms.MenuItem menuItem32;
		private System.Windows.Forms.MenuItem menuItem33;
		private System.Windows.Forms.MenuItem menuItem34;
		private System.Windows.Forms.MenuItem menuItem35;
		private System.Windows.Forms.MenuItem menuItem36;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem mnuUndo;
		private System.Windows.Forms.MenuItem mnuCut;
		private System.Windows.Forms.MenuItem mnuCopy;
		private System.Windows.Forms.MenuItem mnuPaste;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.MenuItem mnuFind;
		private System.Windows.Forms.MenuItem mnuReplace;
		private System.Windows.Forms.MenuItem mnuSelectAll;
		private System.Windows.Forms.MenuItem menuItem49;
		private System.Windows.Forms.MenuItem mnuNewProject;
		private System.Windows.Forms.MenuItem mnuOpenProject;
		private System.Windows.Forms.MenuItem mnuSaveProject;
		private System.Windows.Forms.MenuItem mnuSaveProjectAs;
		private System.Windows.Forms.MenuItem menuItem55;
		private System.Windows.Forms.MenuItem mnuPrint;
		private System.Windows.Forms.MenuItem menuItem56;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem mnuUsefulLinks;
		private System.Windows.Forms.MenuItem mnuAdwords;
		private System.Windows.Forms.MenuItem mnuGoogleSandbox;
		private System.Windows.Forms.MenuItem mnuSearchSpell;
		private System.Windows.Forms.MenuItem mnuDictionary;
		private System.Windows.Forms.MenuItem mnuTranslator;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnuAdwordsAnalyser;
		private System.Windows.Forms.MenuItem mnuGoogleCash;
		private System.Windows.Forms.MenuItem mnuClicktracks;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem mnuResources;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuSuggest;
		private System.Windows.Forms.MenuItem mnuOnlineHelp;
		private System.Windows.Forms.MenuItem mnuWebsite;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.ListBox lbxMain;
		private System.Windows.Forms.Button btnCopyOver;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.TextBox tbxSearchTerm;
		private System.Windows.Forms.Timer popupTimer;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem mnuContextCut;
		private System.Windows.Forms.MenuItem mnuContextCopy;
		private System.Windows.Forms.MenuItem mnuContextPaste;
		private System.Windows.Forms.MenuItem mnuContextDelete;
		private System.Windows.Forms.MenuItem mnuContextSelect;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.ComponentModel.IContainer components;

		private OvertureTool myOvertureTool;
		/// <summary>
		/// One entry per tab, in tab order, true when that tab's lines carry line numbers; it is
		/// read back with ToString()=="True" because the ArrayList holds boxed bools.
		/// </summary>
		private ArrayList arlNumberingBools;
		private NETabs tabControl1;
		/// <summary>
		/// Single-level undo: a copy of one list's items, plus the tab index recorded when it was
		/// taken (-1 for the search results, or when there is none) and that tab's numbering flag.
		/// </summary>
		private ArrayList arlDataBackup;
		private int intBackedUpTab;
		private bool blBackedUpNumbering;
		/// <summary>
		/// Never added to the form; it is an ordered store of lines for printDocument1_PrintPage,
		/// with a marker line between lists when separate pages are asked for.
		/// </summary>
		private ListBox lbxPrintItems;
		private PictureBox pictureBox2;
		/// <summary>
		/// The list that menus, saving and toolbar edits act on; null until a list is clicked or a
		/// tab selected, and null again after clearAll, which turns those commands into no-ops.
		/// </summary>
		private ListBox activeListBox;
		private NEToolbar netToolbar;
		/// <summary>
		/// File path per window, search results at index 0 and tab i at i+1; an empty string means
		/// the window was never saved, so Save falls through to Save As and CloseTab warns.
		/// </summary>
		private ArrayList arlSaveStrings;
		/// <summary>
		/// Path of the last project file written; empty makes Save Project ask for a name.
		/// </summary>
		private string strCurrentProjectName;
		private SaveFileDialog saveFileDialog;
		private SaveFileDialog saveProjectDialog;
		private OpenFileDialog openFileDialog;
		private OpenFileDialog openProjectDialog;
		private DateTime dtLastSave;
		/// <summary>
		/// Position in lbxPrintItems reached so far; it carries over between PrintPage calls, so
		/// mnuPrint_Click resets it before each job.
		/// </summary>
		private int intPrintItem;
		private License license = null;
		/// <summary>
		/// Set when activation is declined; TabbedForm_Load reads it and closes the form.
		/// </summary>
		private bool blCloseNow=false;
	
		public TabbedForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// IsValid fills license through the out parameter; the returned bool is not read, only
			// whether license came back null.
			bool validated=LicenseManager.IsValid(typeof(TabbedForm), this, out license);
			
			if (license == null) {
				frmActivate fa=new frmActivate(typeof(TabbedForm));

				fa.StartPosition=FormStartPosition.Manual;
				fa.Location=new Point(this.Location.X+350, this.Location.Y+200);
				fa.ShowDialog();

				// Any result other than Yes, including closing the dialog, marks the form for
				// closing in Load.
				if (fa.DialogResult!=DialogResult.Yes) {
					blCloseNow=true;
				}
			}

			myOvertureTool=new OvertureTool();
			// Syncs the Datacenter check marks with the tool's initial selection instead of
			// relying on the item checked in the designer.
			updateDatacentreMenu();

			arlNumberingBools=new ArrayList();

			arlDataBackup=new ArrayList();
			intBackedUpTab=-1;

			// All four file dialogs start in a Save folder beside the executable, created here
			// when it is absent.
			string strSavePath=System.Windows.Forms.Application.StartupPath + "\\Save";
			if (System.IO.Directory.Exists(strSavePath)==false) {
				System.IO.Directory.CreateDirectory(strSavePath);
			}
				
			this.saveFileDialog.InitialDirectory = strSavePath;
			this.saveProjectDialog.InitialDirectory=strSavePath;

			arlSaveStrings=new ArrayList();
			// Slot 0 belongs to the search results; newBlankTab appends one slot per tab after it.
			arlSaveStrings.Add("");
			strCurrentProjectName="";

			this.openFileDialog.InitialDirectory = strSavePath;
			this.openProjectDialog.InitialDirectory=strSavePath;

			lbxPrintItems=new ListBox();

			// start them in the past, this resets every save - used to give reminders when saves are needed.
			dtLastSave=DateTime.Now.AddMinutes(-1);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The license is released whether or not disposing is true; the designer components
			// only when it is.
			if (license != null) {
				license.Dispose();
				license = null;
			}
			
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabbedForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuNew = new System.Windows.Forms.MenuItem();
			this.mnuOpen = new System.Windows.Forms.MenuItem();
			this.mnuSave = new System.Windows.Forms.MenuItem();
			this.mnuSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem49 = new System.Windows.Forms.MenuItem();
			this.mnuNewProject = new System.Windows.Forms.MenuItem();
			this.mnuOpenProject = new System.Windows.Forms.MenuItem();
			this.mnuSaveProject = new System.Windows.Forms.MenuItem();
			this.mnuSaveProjectAs = new System.Windows.Forms.MenuItem();
			this.menuItem55 = new System.Windows.Forms.MenuItem();
			this.mnuPrint = new System.Windows.Forms.MenuItem();
			this.menuItem56 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuDatacenter = new System.Windows.Forms.MenuItem();
			this.menuItem21 = new System.Windows.Forms.MenuItem();
			this.menuItem22 = new System.Windows.Forms.MenuItem();
			this.menuItem23 = new System.Windows.Forms.MenuItem();
			this.menuItem24 = new System.Windows.Forms.MenuItem();
			this.menuItem25 = new System.Windows.Forms.MenuItem();
			this.menuItem26 = new System.Windows.Forms.MenuItem();
			this.menuItem27 = new System.Windows.Forms.MenuItem();
			this.menuItem28 = new System.Windows.Forms.MenuItem();
			this.menuItem29 = new System.Windows.Forms.MenuItem();
			this.menuItem30 = new System.Windows.Forms.MenuItem();
			this.menuItem31 = new System.Windows.Forms.MenuItem();
			this.menuItem32 = new System.Windows.Forms.MenuItem();
			this.menuItem33 = new System.Windows.Forms.MenuItem();
			this.menuItem34 = new System.Windows.Forms.MenuItem();
			this.menuItem35 = new System.Windows.Forms.MenuItem();
			this.menuItem36 = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.mnuUndo = new System.Windows.Forms.MenuItem();
			this.mnuCut = new System.Windows.Forms.MenuItem();
			this.mnuCopy = new System.Windows.Forms.MenuItem();
			this.mnuPaste = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.mnuFind = new System.Windows.Forms.MenuItem();
			this.mnuReplace = new System.Windows.Forms.MenuItem();
			this.mnuSelectAll = new System.Windows.Forms.MenuItem();
			this.mnuUsefulLinks = new System.Windows.Forms.MenuItem();
			this.mnuAdwords = new System.Windows.Forms.MenuItem();
			this.mnuGoogleSandbox = new System.Windows.Forms.MenuItem();
			this.mnuSearchSpell = new System.Windows.Forms.MenuItem();
			this.mnuDictionary = new System.Windows.Forms.MenuItem();
			this.mnuTranslator = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuAdwordsAnalyser = new System.Windows.Forms.MenuItem();
			this.mnuGoogleCash = new System.Windows.Forms.MenuItem();
			this.mnuClicktracks = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.mnuResources = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuSuggest = new System.Windows.Forms.MenuItem();
			this.mnuOnlineHelp = new System.Windows.Forms.MenuItem();
			this.mnuWebsite = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.lbxMain = new System.Windows.Forms.ListBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.mnuContextCut = new System.Windows.Forms.MenuItem();
			this.mnuContextCopy = new System.Windows.Forms.MenuItem();
			this.mnuContextPaste = new System.Windows.Forms.MenuItem();
			this.mnuContextSelect = new System.Windows.Forms.MenuItem();
			this.mnuContextDelete = new System.Windows.Forms.MenuItem();
			this.btnCopyOver = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.tbxSearchTerm = new System.Windows.Forms.TextBox();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.saveProjectDialog = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.openProjectDialog = new System.Windows.Forms.OpenFileDialog();
			this.popupTimer = new System.Windows.Forms.Timer(this.components);
			this.tabControl1 = new WebQuery.NETabs(this.components);
			this.netToolbar = new WebQuery.NEToolbar();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem2,
																					  this.mnuUsefulLinks,
																					  this.mnuHelp});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuNew,
																					  this.mnuOpen,
																					  this.mnuSave,
																					  this.mnuSaveAs,
																					  this.menuItem49,
																					  this.mnuNewProject,
																					  this.mnuOpenProject,
																					  this.mnuSaveProject,
																					  this.mnuSaveProjectAs,
																					  this.menuItem55,
																					  this.mnuPrint,
																					  this.menuItem56,
																					  this.mnuExit});
			this.menuItem1.Text = "&File";
			// 
			// mnuNew
			// 
			this.mnuNew.Index = 0;
			this.mnuNew.Text = "New";
			this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
			// 
			// mnuOpen
			// 
			this.mnuOpen.Index = 1;
			this.mnuOpen.Text = "Open ...";
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// mnuSave
			// 
			this.mnuSave.Index = 2;
			this.mnuSave.Text = "Save";
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// mnuSaveAs
			// 
			this.mnuSaveAs.Index = 3;
			this.mnuSaveAs.Text = "Save As ...";
			this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
			// 
			// menuItem49
			// 
			this.menuItem49.Index = 4;
			this.menuItem49.Text = "-";
			// 
			// mnuNewProject
			// 
			this.mnuNewProject.Index = 5;
			this.mnuNewProject.Text = "New Project";
			this.mnuNewProject.Click += new System.EventHandler(this.mnuNewProject_Click);
			// 
			// mnuOpenProject
			// 
			this.mnuOpenProject.Index = 6;
			this.mnuOpenProject.Text = "Open Project ...";
			this.mnuOpenProject.Click += new System.EventHandler(this.mnuOpenProject_Click);
			// 
			// mnuSaveProject
			// 
			this.mnuSaveProject.Index = 7;
			this.mnuSaveProject.Text = "Save Project";
			this.mnuSaveProject.Click += new System.EventHandler(this.mnuSaveProject_Click);
			// 
			// mnuSaveProjectAs
			// 
			this.mnuSaveProjectAs.Index = 8;
			this.mnuSaveProjectAs.Text = "Save Project As ...";
			this.mnuSaveProjectAs.Click += new System.EventHandler(this.mnuSaveProjectAs_Click);
			// 
			// menuItem55
			// 
			this.menuItem55.Index = 9;
			this.menuItem55.Text = "-";
			// 
			// mnuPrint
			// 
			this.mnuPrint.Index = 10;
			this.mnuPrint.Text = "Print ...";
			this.mnuPrint.Click += new System.EventHandler(this.mnuPrint_Click);
			// 
			// menuItem56
			// 
			this.menuItem56.Index = 11;
			this.menuItem56.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 12;
			this.mnuExit.Text = "Exit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuDatacenter,
																					  this.menuItem20,
																					  this.mnuUndo,
																					  this.mnuCut,
																					  this.mnuCopy,
																					  this.mnuPaste,
																					  this.mnuDelete,
																					  this.mnuFind,
																					  this.mnuReplace,
																					  this.mnuSelectAll});
			this.menuItem2.Text = "&Edit";
			// 
			// mnuDatacenter
			// 
			this.mnuDatacenter.Index = 0;
			this.mnuDatacenter.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItem21,
																						  this.menuItem22,
																						  this.menuItem23,
																						  this.menuItem24,
																						  this.menuItem25,
																						  this.menuItem26,
																						  this.menuItem27,
																						  this.menuItem28,
																						  this.menuItem29,
																						  this.menuItem30,
																						  this.menuItem31,
																						  this.menuItem32,
																						  this.menuItem33,
																						  this.menuItem34,
																						  this.menuItem35,
																						  this.menuItem36});
			this.mnuDatacenter.Text = "Datacenter";
			// 
			// menuItem21
			// 
			this.menuItem21.Index = 0;
			this.menuItem21.Text = "Australia";
			this.menuItem21.Click += new System.EventHandler(this.menuItem21_Click);
			// 
			// menuItem22
			// 
			this.menuItem22.Index = 1;
			this.menuItem22.Text = "Austria";
			this.menuItem22.Click += new System.EventHandler(this.menuItem22_Click);
			// 
			// menuItem23
			// 
			this.menuItem23.Index = 2;
			this.menuItem23.Text = "Denmark";
			this.menuItem23.Click += new System.EventHandler(this.menuItem23_Click);
			// 
			// menuItem24
			// 
			this.menuItem24.Index = 3;
			this.menuItem24.Text = "Finland";
			this.menuItem24.Click += new System.EventHandler(this.menuItem24_Click);
			// 
			// menuItem25
			// 
			this.menuItem25.Index = 4;
			this.menuItem25.Text = "France";
			this.menuItem25.Click += new System.EventHandler(this.menuItem25_Click);
			// 
			// menuItem26
			// 
			this.menuItem26.Index = 5;
			this.menuItem26.Text = "Germany";
			this.menuItem26.Click += new System.EventHandler(this.menuItem26_Click);
			// 
			// menuItem27
			// 
			this.menuItem27.Index = 6;
			this.menuItem27.Text = "Italy";
			this.menuItem27.Click += new System.EventHandler(this.menuItem27_Click);
			// 
			// menuItem28
			// 
			this.menuItem28.Index = 7;
			this.menuItem28.Text = "Japan";
			this.menuItem28.Click += new System.EventHandler(this.menuItem28_Click);
			// 
			// menuItem29
			// 
			this.menuItem29.Index = 8;
			this.menuItem29.Text = "Korea";
			this.menuItem29.Click += new System.EventHandler(this.menuItem29_Click);
			// 
			// menuItem30
			// 
			this.menuItem30.Index = 9;
			this.menuItem30.Text = "Netherlands";
			this.menuItem30.Click += new System.EventHandler(this.menuItem30_Click);
			// 
			// menuItem31
			// 
			this.menuItem31.Index = 10;
			this.menuItem31.Text = "Norway";
			this.menuItem31.Click += new System.EventHandler(this.menuItem31_Click);
			// 
			// menuItem32
			// 
			this.menuItem32.Index = 11;
			this.menuItem32.Text = "Spain";
			this.menuItem32.Click += new System.EventHandler(this.menuItem32_Click);
			// 
			// menuItem33
			// 
			this.menuItem33.Index = 12;
			this.menuItem33.Text = "Sweden";
			this.menuItem33.Click += new System.EventHandler(this.menuItem33_Click);
			// 
			// menuItem34
			// 
			this.menuItem34.Index = 13;
			this.menuItem34.Text = "Switzerland";
			this.menuItem34.Click += new System.EventHandler(this.menuItem34_Click);
			// 
			// menuItem35
			// 
			this.menuItem35.Index = 14;
			this.menuItem35.Text = "United Kingdom";
			this.menuItem35.Click += new System.EventHandler(this.menuItem35_Click);
			// 
			// menuItem36
			// 
			this.menuItem36.Checked = true;
			this.menuItem36.Index = 15;
			this.menuItem36.Text = "United States";
			this.menuItem36.Click += new System.EventHandler(this.menuItem36_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 1;
			this.menuItem20.Text = "-";
			// 
			// mnuUndo
			// 
			this.mnuUndo.Enabled = false;
			this.mnuUndo.Index = 2;
			this.mnuUndo.Text = "Undo";
			this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
			// 
			// mnuCut
			// 
			this.mnuCut.Index = 3;
			this.mnuCut.Text = "Cut";
			this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
			// 
			// mnuCopy
			// 
			this.mnuCopy.Index = 4;
			this.mnuCopy.Text = "Copy";
			this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
			// 
			// mnuPaste
			// 
			this.mnuPaste.Index = 5;
			this.mnuPaste.Text = "Paste";
			this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Index = 6;
			this.mnuDelete.Text = "Delete";
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// mnuFind
			// 
			this.mnuFind.Index = 7;
			this.mnuFind.Text = "Find";
			this.mnuFind.Click += new System.EventHandler(this.mnuFind_Click);
			// 
			// mnuReplace
			// 
			this.mnuReplace.Index = 8;
			this.mnuReplace.Text = "Find And Replace";
			this.mnuReplace.Click += new System.EventHandler(this.mnuReplace_Click);
			// 
			// mnuSelectAll
			// 
			this.mnuSelectAll.Index = 9;
			this.mnuSelectAll.Text = "Select All";
			this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
			// 
			// mnuUsefulLinks
			// 
			this.mnuUsefulLinks.Index = 2;
			this.mnuUsefulLinks.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mnuAdwords,
																							this.mnuGoogleSandbox,
																							this.mnuSearchSpell,
																							this.mnuDictionary,
																							this.mnuTranslator,
																							this.menuItem14,
																							this.menuItem3,
																							this.mnuAdwordsAnalyser,
																							this.mnuGoogleCash,
																							this.mnuClicktracks,
																							this.menuItem4,
																							this.menuItem18,
																							this.mnuResources});
			this.mnuUsefulLinks.Text = "Useful &Links";
			// 
			// mnuAdwords
			// 
			this.mnuAdwords.Index = 0;
			this.mnuAdwords.Text = "Adwords";
			this.mnuAdwords.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// mnuGoogleSandbox
			// 
			this.mnuGoogleSandbox.Index = 1;
			this.mnuGoogleSandbox.Text = "Google Sandbox";
			this.mnuGoogleSandbox.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// mnuSearchSpell
			// 
			this.mnuSearchSpell.Index = 2;
			this.mnuSearchSpell.Text = "Search Spell Typo Generator";
			this.mnuSearchSpell.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// mnuDictionary
			// 
			this.mnuDictionary.Index = 3;
			this.mnuDictionary.Text = "Dictionary And Thesaurus";
			this.mnuDictionary.Click += new System.EventHandler(this.menuItem12_Click);
			// 
			// mnuTranslator
			// 
			this.mnuTranslator.Index = 4;
			this.mnuTranslator.Text = "Translator";
			this.mnuTranslator.Click += new System.EventHandler(this.menuItem13_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 5;
			this.menuItem14.Text = "-";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 6;
			this.menuItem3.Text = "Adwords Equalizer";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// mnuAdwordsAnalyser
			// 
			this.mnuAdwordsAnalyser.Index = 7;
			this.mnuAdwordsAnalyser.Text = "Adwords Analyser";
			this.mnuAdwordsAnalyser.Click += new System.EventHandler(this.menuItem15_Click);
			// 
			// mnuGoogleCash
			// 
			this.mnuGoogleCash.Index = 8;
			this.mnuGoogleCash.Text = "Google Cash";
			this.mnuGoogleCash.Click += new System.EventHandler(this.menuItem16_Click);
			// 
			// mnuClicktracks
			// 
			this.mnuClicktracks.Index = 9;
			this.mnuClicktracks.Text = "Clicktracks Free Trial";
			this.mnuClicktracks.Click += new System.EventHandler(this.menuItem17_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 10;
			this.menuItem4.Text = "Wordtracker";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 11;
			this.menuItem18.Text = "-";
			// 
			// mnuResources
			// 
			this.mnuResources.Index = 12;
			this.mnuResources.Text = "Extensive Resources";
			this.mnuResources.Click += new System.EventHandler(this.menuItem19_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 3;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuSuggest,
																					this.mnuOnlineHelp,
																					this.mnuWebsite,
																					this.mnuAbout});
			this.mnuHelp.Text = "&Help";
			// 
			// mnuSuggest
			// 
			this.mnuSuggest.Index = 0;
			this.mnuSuggest.Text = "Suggest A Feature";
			this.mnuSuggest.Click += new System.EventHandler(this.mnuSuggest_Click);
			// 
			// mnuOnlineHelp
			// 
			this.mnuOnlineHelp.Index = 1;
			this.mnuOnlineHelp.Text = "Online Help";
			this.mnuOnlineHelp.Click += new System.EventHandler(this.mnuOnlineHelp_Click);
			// 
			// mnuWebsite
			// 
			this.mnuWebsite.Index = 2;
			this.mnuWebsite.Text = "Website";
			this.mnuWebsite.Click += new System.EventHandler(this.mnuWebsite_Click);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Index = 3;
			this.mnuAbout.Text = "About";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// lbxMain
			// 
			this.lbxMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.lbxMain.ContextMenu = this.contextMenu1;
			this.lbxMain.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbxMain.Location = new System.Drawing.Point(8, 40);
			this.lbxMain.Name = "lbxMain";
			this.lbxMain.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxMain.Size = new System.Drawing.Size(264, 355);
			this.lbxMain.TabIndex = 3;
			this.lbxMain.Leave += new System.EventHandler(this.lbxMain_Leave);
			this.lbxMain.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbxMain_DrawItem);
			this.lbxMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbxMain_MouseUp);
			this.lbxMain.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lbxMain_KeyPress);
			this.lbxMain.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbxMain_KeyUp);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuContextCut,
																						 this.mnuContextCopy,
																						 this.mnuContextPaste,
																						 this.mnuContextSelect,
																						 this.mnuContextDelete});
			// 
			// mnuContextCut
			// 
			this.mnuContextCut.Index = 0;
			this.mnuContextCut.Text = "Cut";
			this.mnuContextCut.Click += new System.EventHandler(this.mnuContextCut_Click);
			// 
			// mnuContextCopy
			// 
			this.mnuContextCopy.Index = 1;
			this.mnuContextCopy.Text = "Copy";
			this.mnuContextCopy.Click += new System.EventHandler(this.mnuContextCopy_Click);
			// 
			// mnuContextPaste
			// 
			this.mnuContextPaste.Index = 2;
			this.mnuContextPaste.Text = "Paste";
			this.mnuContextPaste.Click += new System.EventHandler(this.mnuContextPaste_Click);
			// 
			// mnuContextSelect
			// 
			this.mnuContextSelect.Index = 3;
			this.mnuContextSelect.Text = "Select All";
			this.mnuContextSelect.Click += new System.EventHandler(this.mnuContextSelect_Click);
			// 
			// mnuContextDelete
			// 
			this.mnuContextDelete.Index = 4;
			this.mnuContextDelete.Text = "Delete";
			this.mnuContextDelete.Click += new System.EventHandler(this.mnuContextDelete_Click);
			// 
			// btnCopyOver
			// 
			this.btnCopyOver.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyOver.Image")));
			this.btnCopyOver.Location = new System.Drawing.Point(280, 40);
			this.btnCopyOver.Name = "btnCopyOver";
			this.btnCopyOver.Size = new System.Drawing.Size(24, 24);
			this.btnCopyOver.TabIndex = 2;
			this.btnCopyOver.Click += new System.EventHandler(this.btnCopyOver_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 6000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// tbxSearchTerm
			// 
			this.tbxSearchTerm.Location = new System.Drawing.Point(632, 5);
			this.tbxSearchTerm.Name = "tbxSearchTerm";
			this.tbxSearchTerm.Size = new System.Drawing.Size(120, 20);
			this.tbxSearchTerm.TabIndex = 0;
			this.tbxSearchTerm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxSearchTerm_KeyPress);
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "txt";
			this.saveFileDialog.Filter = "Text files|*.txt";
			this.saveFileDialog.Title = "Save";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(288, 80);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(8, 331);
			this.pictureBox2.TabIndex = 31;
			this.pictureBox2.TabStop = false;
			// 
			// saveProjectDialog
			// 
			this.saveProjectDialog.DefaultExt = "dat";
			this.saveProjectDialog.Filter = "Project data files|*.dat";
			this.saveProjectDialog.Title = "Save Project";
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = "txt";
			this.openFileDialog.Filter = "Text files|*.txt";
			this.openFileDialog.Title = "Open";
			// 
			// openProjectDialog
			// 
			this.openProjectDialog.DefaultExt = "dat";
			this.openProjectDialog.Filter = "Project data files|*.dat";
			this.openProjectDialog.Title = "Open Project";
			// 
			// popupTimer
			// 
			this.popupTimer.Interval = 2000;
			this.popupTimer.Tick += new System.EventHandler(this.popupTimer_Tick);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Location = new System.Drawing.Point(312, 40);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedForeColor = System.Drawing.Color.White;
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.SelectedTabIndicator = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(102)), ((System.Byte)(0)));
			this.tabControl1.Size = new System.Drawing.Size(440, 362);
			this.tabControl1.TabBottom = System.Drawing.Color.FromArgb(((System.Byte)(52)), ((System.Byte)(72)), ((System.Byte)(113)));
			this.tabControl1.TabIndex = 4;
			this.tabControl1.TabTop = System.Drawing.Color.FromArgb(((System.Byte)(95)), ((System.Byte)(123)), ((System.Byte)(181)));
			this.tabControl1.TabUnderline = System.Drawing.Color.FromArgb(((System.Byte)(37)), ((System.Byte)(52)), ((System.Byte)(82)));
			this.tabControl1.UnselectedForeColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(204)), ((System.Byte)(204)));
			this.tabControl1.UnSelectedTabIndicator = System.Drawing.Color.FromArgb(((System.Byte)(52)), ((System.Byte)(72)), ((System.Byte)(113)));
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			this.tabControl1.NewTab += new WebQuery.NETabs.NewTabEventHandler(this.tabControl1_NewTab);
			this.tabControl1.CloseTab += new WebQuery.NETabs.CloseTabEventHandler(this.tabControl1_CloseTab);
			// 
			// netToolbar
			// 
			this.netToolbar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(80)), ((System.Byte)(105)), ((System.Byte)(152)));
			this.netToolbar.Dock = System.Windows.Forms.DockStyle.Top;
			this.netToolbar.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(151)), ((System.Byte)(193)));
			this.netToolbar.Location = new System.Drawing.Point(0, 0);
			this.netToolbar.Name = "netToolbar";
			this.netToolbar.Size = new System.Drawing.Size(762, 32);
			this.netToolbar.TabIndex = 29;
			this.netToolbar.Text = "netToolbar";
			this.netToolbar.ButtonPressed += new WebQuery.NEToolbar.ButtonPressEventHandler(this.netToolbar_ButtonPressed);
			// 
			// TabbedForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(151)), ((System.Byte)(193)));
			this.ClientSize = new System.Drawing.Size(762, 411);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.tbxSearchTerm);
			this.Controls.Add(this.btnCopyOver);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.lbxMain);
			this.Controls.Add(this.netToolbar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(765, 445);
			this.Name = "TabbedForm";
			this.Text = "PPC Accelerator";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TabbedForm_Closing);
			this.Load += new System.EventHandler(this.TabbedForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			// Must run before the first form is created for the visual styles to take effect.
			Application.EnableVisualStyles();

			Application.Run(new TabbedForm());
		}

		#region File IO
		private void mnuNew_Click(object sender, System.EventArgs e) {
			this.btnNew_Click(sender, e);
		}

		private void mnuOpen_Click(object sender, System.EventArgs e) {
			this.btnOpen_Click(sender, e);
		}

		private void mnuSave_Click(object sender, System.EventArgs e) {
			this.btnSave_Click(sender, e);
		}

		private void mnuSaveAs_Click(object sender, System.EventArgs e) {
			// Save As needs a chosen window; getWindowSaveIndex turns it into that window's
			// arlSaveStrings slot.
			if (activeListBox!=null) {
				saveFileAs(getWindowSaveIndex());
			}
		}

		private void mnuNewProject_Click(object sender, System.EventArgs e) {
			clearAll();
		}

		private void mnuOpenProject_Click(object sender, System.EventArgs e) {
			DialogResult dr=this.openProjectDialog.ShowDialog();
			if (dr.ToString()!="Cancel") {
				// Any result other than Cancel goes ahead, and the old windows are cleared before
				// the file is read, so a read failure leaves an empty workspace.
				clearAll();

				bool blSafe=true;
				ArrayList arlFilenames=new ArrayList();
				
				try {
					// getProjectData returns the per-list paths written by saveProjectToFile;
					// setupAndOpen then sends the search-results file back to lbxMain by its empty
					// first line and each other file into a new tab, in listed order.
					arlFilenames=Translations.getProjectData(this.openProjectDialog.FileName);
				} catch {
					MessageBox.Show("Error reading file at " + this.openProjectDialog.FileName, "File IO Error", System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Error);
					blSafe=false;
				}

				if (blSafe) {
					foreach(string fn in arlFilenames) {
						setupAndOpen(fn);
					}
				}
			}
		}

		private void mnuSaveProject_Click(object sender, System.EventArgs e) {
			btnSaveProject_Click(sender, e);
		}

		private void mnuSaveProjectAs_Click(object sender, System.EventArgs e) {
			if (activeListBox!=null) {
				saveProjectAs();
			}
		}

		private string[] getWindowNames() {
			// Index 0 is the search results and tab i sits at i+1, the same numbering as
			// arlSaveStrings, so a choice made in a dialog built from this array maps straight
			// onto a window.
			int intTabs=tabControl1.Controls.Count;
			string[] names=new string[intTabs + 1];
			names[0]="Search Results";
			for (int i=0; i < intTabs; i++) {
				names[i + 1] = tabControl1.Controls[i].Text;
			}
			return names;
		}
		#endregion

		#region Printing
		private void mnuPrint_Click(object sender, System.EventArgs e) {
			string[] windowData=getWindowNames();
			frmPrintOptions fpo=new frmPrintOptions(windowData);

			fpo.Owner=this;
			fpo.StartPosition=FormStartPosition.Manual;
			fpo.Location=new Point(this.Location.X+350, this.Location.Y+150);
			
			if (fpo.ShowDialog()==System.Windows.Forms.DialogResult.Yes) {
				lbxPrintItems.Items.Clear();
				if (fpo.blPrintAllPages) {
					// Search results come first, then each tab in order; with separate pages on, a
					// marker line goes before each tab's lines so every tab begins a new printed
					// page.
					populatePrintList(lbxMain);

					//print all windows
					for (int i=0; i < tabControl1.Controls.Count; i++) {
						if (fpo.blSeparatePages) {
							lbxPrintItems.Items.Add("--- Start New Print Page ---");
						}
						// Each NETabPage built by newBlankTab holds its ListBox as Controls[0].
						ListBox lbx=(ListBox)tabControl1.Controls[i].Controls[0];
						populatePrintList(lbx);
					}
				} else {
					// intPrintChoice counts positions in the getWindowNames array, so choice 0
					// becomes -1 for the search results and choice k becomes tab k-1.
					int intSel=fpo.intPrintChoice-1;
					if (intSel==-1) {
						populatePrintList(lbxMain);
					} else {
						ListBox lbx=(ListBox)tabControl1.Controls[intSel].Controls[0];
						populatePrintList(lbx);
					}
				}

				//set the counter to zero and send the print job off.
				intPrintItem=0;
				// Print raises PrintPage repeatedly until a handler leaves HasMorePages false.
				printDocument1.Print();
			}
		}
		#endregion

		private void mnuExit_Click(object sender, System.EventArgs e) {
			this.Close ();
		}

		private void menuItem21_Click(object sender, System.EventArgs e) {
			// The menu text is passed as the tool name, and updateDatacentreMenu then checks
			// whichever item matches SelectedTool, so the mark follows what the tool accepted
			// rather than what was clicked.
			myOvertureTool.selectTool(menuItem21.Text);
			updateDatacentreMenu();
		}

		private void menuItem22_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem22.Text);
			updateDatacentreMenu();
		}

		private void menuItem23_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem23.Text);
			updateDatacentreMenu();
		}

		private void menuItem24_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem24.Text);
			updateDatacentreMenu();
		}

		private void menuItem25_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem25.Text);
			updateDatacentreMenu();
		}

		private void menuItem26_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem26.Text);
			updateDatacentreMenu();
		}

		private void menuItem27_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem27.Text);
			updateDatacentreMenu();
		}

		private void menuItem28_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem28.Text);
			updateDatacentreMenu();
		}

		private void menuItem29_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem29.Text);
			updateDatacentreMenu();
		}

		private void menuItem30_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem30.Text);
			updateDatacentreMenu();
		}

		private void menuItem31_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem31.Text);
			updateDatacentreMenu();
		}

		private void menuItem32_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem32.Text);
			updateDatacentreMenu();
		}

		private void menuItem33_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem33.Text);
			updateDatacentreMenu();
		}

		private void menuItem34_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem34.Text);
			updateDatacentreMenu();
		}

		private void menuItem35_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem35.Text);
			updateDatacentreMenu();
		}

		private void menuItem36_Click(object sender, System.EventArgs e) {
			myOvertureTool.selectTool(menuItem36.Text);
			updateDatacentreMenu();
		}

		private void updateDatacentreMenu() {
			// One item is checked when SelectedTool equals some menu text, none when it equals no
			// text.
			foreach (MenuItem mi in mnuDatacenter.MenuItems) {
				if (mi.Text==myOvertureTool.SelectedTool) {
					mi.Checked=true;
				} else {
					mi.Checked=false;
				}
			}
		}

		private void mnuUndo_Click(object sender, System.EventArgs e) {
			// Edit and context menu commands go through fireEvent, which picks the target list and
			// replays the matching key event.
			fireEvent("undo");
		}

		private void mnuCut_Click(object sender, System.EventArgs e) {
			fireEvent("cut");
		}

		private void mnuCopy_Click(object sender, System.EventArgs e) {
			fireEvent("copy");
		}

		private void mnuPaste_Click(object sender, System.EventArgs e) {
			fireEvent("paste");
		}

		private void mnuDelete_Click(object sender, System.EventArgs e) {
			fireEvent("delete");
		}

		private void mnuFind_Click(object sender, System.EventArgs e) {
			// false opens find only; mnuReplace passes true for find and replace.
			search(false);
		}

		private void mnuReplace_Click(object sender, System.EventArgs e) {
			search(true);
		}

		private void mnuSelectAll_Click(object sender, System.EventArgs e) {
			fireEvent("select");
		}

		private void menuItem9_Click(object sender, System.EventArgs e) {
			launch("http://adwords.google.com");
		}

		private void menuItem10_Click(object sender, System.EventArgs e) {
			launch("https://adwords.google.com/select/main?cmd=KeywordSandbox");
		}

		private void menuItem11_Click(object sender, System.EventArgs e) {
			launch("http://www.searchspell.com/typo/");
		}

		private void menuItem12_Click(object sender, System.EventArgs e) {
			launch("http://www.dictionary.com");
		}

		private void menuItem13_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/translator");
		}
		
		private void menuItem3_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/adwords-equalizer/");
		}

		private void menuItem15_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/adwords-analyzer/");
		}

		private void menuItem16_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/google-cash/");
		}

		private void menuItem17_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/clicktracks/");
		}

		private void menuItem4_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/wordtracker/");
		}

		private void menuItem19_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/resources.php");
		}

		/// <summary>
		/// Process.Start with an address hands it to the system shell, which opens the default
		/// browser.
		/// </summary>
		private void launch(string targetURL) {
			try {
				Process.Start(targetURL);
			}
			catch (Win32Exception) {
				// Mono's shell hand-off fails on Linux, so the address goes to xdg-open instead.
				Process.Start("xdg-open", targetURL);
			}
		}

		private void mnuSuggest_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/suggest.php");
		}

		private void mnuOnlineHelp_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/help.php");
		}

		private void mnuWebsite_Click(object sender, System.EventArgs e) {
			launch("http://www.keyword-helper.example/");
		}

		private void mnuAbout_Click(object sender, System.EventArgs e) {
			frmAbout fa=new frmAbout();
			fa.StartPosition=FormStartPosition.Manual;
			fa.Location=new Point(this.Location.X+250, this.Location.Y+100);
			fa.ShowDialog();
		}

		#region Toolbar button and general button events
		private void netToolbar_ButtonPressed(object sender, NEToolbar.ButtonPressEventArgs e) {
			NEToolbar.ToolbarButton tb=(NEToolbar.ToolbarButton)sender;
			// Dispatches on the button title, so each case has to match a title given to
			// AddToolBarButton in TabbedForm_Load exactly, including the spelling of Delimeters.
			switch (tb.m_strTitle) {
				case "New":
					btnNew_Click(sender, e);
					break;
				case "Open":
					btnOpen_Click(sender, e);
					break;
				case "Save":
					btnSave_Click(sender, e);
					break;
				case "Save Project":
					btnSaveProject_Click(sender, e);
					break;
				case "Numbers":
					btnLineNumbers_Click(sender, e);
					break;
				case "Sort":
					btnSort_Click(sender, e);
					break;
				case "Combo":
					btnCombo_Click(sender, e);
					break;
				case "Delimeters":
					btnDelimeters_Click(sender, e);
					break;
				case "Minus":
					btnMinus_Click(sender, e);
					break;
				case "No Spaces":
					btnNoSpaces_Click(sender, e);
					break;
				case "Plus":
					btnPlus_Click(sender, e);
					break;
				case "Copies":
					btnCopies_Click(sender, e);
					break;
				case "Extras":
					btnExtras_Click(sender, e);
					break;
				case "Brackets":
					btnBrackets_Click(sender, e);
					break;
				case "Quotes":
					btnQuotes_Click(sender, e);
					break;
				case "Front":
					btnAddFront_Click(sender, e);
					break;
				case "Back":
					btnAddBack_Click(sender, e);
					break;
				case "Delete Word":
					btnDelWord_Click(sender, e);
					break;
				case "Delete Line":
					btnDelLine_Click(sender, e);
					break;
				case "Overture":
					btnOverture_Click(sender, e);
					break;
				default:
					System.Windows.Forms.MessageBox.Show("Unknown button pressed!");
					break;
			}
		}

		private void btnNew_Click(object sender, System.EventArgs e) {
			// The new tab goes at the end, so its index equals the count before adding; selecting
			// it makes its list active through SelectedIndexChanged.
			int intExistingTabs=tabControl1.Controls.Count;
			this.newBlankTab(intExistingTabs, false, "");
			tabControl1.SelectedIndex=intExistingTabs;
		}

		private void btnOpen_Click(object sender, System.EventArgs e) {
			DialogResult dr=this.openFileDialog.ShowDialog();
			if (dr.ToString()!="Cancel") {
				this.setupAndOpen(this.openFileDialog.FileName);
			}
		}

		private void setupAndOpen(string strFilename) {
			ListBox lbxOpenedData=new ListBox();
			string strSaveIdentifier="";

			bool blSafe=true;
				
			try {
				// A saved file's first line is its save identifier, the tab name or empty for the
				// search results; it is removed so only keyword lines remain. An empty file throws
				// at Items[0] and is reported as a read error.
				lbxOpenedData=Translations.loadData(strFilename);
				strSaveIdentifier=lbxOpenedData.Items[0].ToString();
				lbxOpenedData.Items.RemoveAt(0);
			} catch {
				MessageBox.Show("Error reading file at " + strFilename, "File IO Error", System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Error);
				blSafe=false;
			}
	
			if (blSafe) {
				// A named file becomes a new tab with numbering off; an unnamed one replaces the
				// search results, gets numbered, and leaves slot 0 empty so it counts as unsaved.
				if (strSaveIdentifier!="") {
					int intExistingTabs=tabControl1.Controls.Count;
					newFilledTab(intExistingTabs, lbxOpenedData, false, false, strSaveIdentifier);
					tabControl1.SelectedIndex=intExistingTabs;
				} else {
					lbxMain.Items.Clear();
					arlSaveStrings[0]="";
					foreach (string s in lbxOpenedData.Items) {
						lbxMain.Items.Add(s);
					}
					Translations.addLineNumbers(lbxMain);
				}
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e) {
			if (activeListBox!=null) {
				int intArrayIndex=getWindowSaveIndex();
				// The slot holds this window's last path; an empty one falls through to Save As.
				string strFilename=arlSaveStrings[intArrayIndex].ToString();
				if (strFilename!="") {
					saveToFile(strFilename, intArrayIndex);
				} else {
					saveFileAs(intArrayIndex);
				}
			}
		}

		private void saveToFile(string filename, int arrayListIndex) {
			ListBox lbxSave;
			bool blRemoveNumbers;
			string strSaveIdentifier;
			// Slot 0 is the search results, saved with numbers stripped and an empty identifier so
			// reopening returns them to lbxMain. Any other slot is read from the selected tab,
			// which is slot minus one when the slot came from getWindowSaveIndex.
			if (arrayListIndex==0) {
				lbxSave=lbxMain;
				blRemoveNumbers=true;
				strSaveIdentifier="";
			} else {
				lbxSave=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
				blRemoveNumbers=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
				strSaveIdentifier=tabControl1.Controls[tabControl1.SelectedIndex].Text;
			}
			
			try {
				Translations.saveData(lbxSave, filename, blRemoveNumbers, strSaveIdentifier);
				// The path is kept only after a successful write; a failure empties the slot so
				// the next Save asks for a name again.
				arlSaveStrings[arrayListIndex]=filename;
				// Resets the one-minute reminder checked in TabbedForm_Closing.
				dtLastSave=DateTime.Now;
			} catch {
				System.Windows.Forms.MessageBox.Show("Save failed: File may be read-only", "Save", System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Error);
				arlSaveStrings[arrayListIndex]="";
			}
		}

		private void saveFileAs(int arrayListIndex) {
			if (arrayListIndex==0) {
				// The dialog suggests the window's own name as the file name.
				saveFileDialog.FileName="Search Results";
			} else {
				saveFileDialog.FileName=tabControl1.Controls[arrayListIndex-1].Text;
			}
			DialogResult dr=saveFileDialog.ShowDialog();
			if (dr.ToString()!="Cancel") {
				saveToFile(saveFileDialog.FileName, arrayListIndex);
			}
		}

		private int getWindowSaveIndex() {
			//0 is LBX, [tab+1] is tab across all arraylists
			if (activeListBox!=null) {
				// Only the name tells lbxMain apart from tab lists, which are named lbxWordList
				// plus a number; with no active list the result is -1, which callers treat as
				// nothing to do.
				if (activeListBox.Name=="lbxMain") {
					return 0;
				} else {
					return tabControl1.SelectedIndex + 1;
				}
			} else {
				return -1;
			}
		}

		private void btnSaveProject_Click(object sender, System.EventArgs e) {
			if (activeListBox!=null) {
				// A project saved once is rewritten to the same path without a dialog.
				if (strCurrentProjectName!="") {
					saveProjectToFile(strCurrentProjectName);
				} else {
					saveProjectAs();
				}
			}
		}

		private void saveProjectToFile(string projectName) {
			ListBox lbxSave;
			bool blRemoveNumbers;
			bool blSafe=false;
			string strSaveIdentifier;
			string strSaveFileName;
			// Drops the extension and keeps the rest as a stem, so the name needs a '.'. Example:
			// Save\Shop.dat with two tabs writes Save\Shop_SRS.txt, Save\Shop_KW1.txt and
			// Save\Shop_KW2.txt.
			string projectData=projectName.Substring(0, projectName.LastIndexOf('.'));
			string filenameString="";
			// One pass for the search results at i=0, then one per tab.
			for (int i=0; i<tabControl1.Controls.Count + 1; i++) {
				strSaveFileName=projectData;
				if (i==0) {
					lbxSave=lbxMain;
					strSaveFileName=strSaveFileName + "_SRS.txt";
					blRemoveNumbers=true;
					strSaveIdentifier="";
				} else {
					lbxSave=(ListBox)tabControl1.Controls[i-1].Controls[0];
					strSaveFileName=strSaveFileName + "_KW" + i + ".txt";
					blRemoveNumbers=(arlNumberingBools[i-1].ToString()=="True");
					strSaveIdentifier=tabControl1.Controls[i-1].Text;
				}
					
				try {
					Translations.saveData(lbxSave, strSaveFileName, blRemoveNumbers, strSaveIdentifier);
					blSafe=true;
					// Paths are gathered with '|' separators; the trailing one is trimmed before
					// the project file is written.
					filenameString=filenameString + strSaveFileName + "|";
				} catch {
					System.Windows.Forms.MessageBox.Show("Save failed: File may be read-only", "Save Project", System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Error);
					blSafe=false;
					// The first failure stops the loop; files already written stay on disk, but
					// the project file, the current project name and the save time are left
					// unchanged.
					break;
				}
			}


			if (blSafe) {
				Translations.saveProjectData(projectName, filenameString.TrimEnd('|'));
				strCurrentProjectName=projectName;
				dtLastSave=DateTime.Now;
			}
		}

		private void saveProjectAs() {
			// The dialog always suggests the same default name, even when a project name is
			// already set.
			saveProjectDialog.FileName="New Project";
			DialogResult dr=saveProjectDialog.ShowDialog();
			if (dr.ToString()!="Cancel") {
				saveProjectToFile(saveProjectDialog.FileName);
			}
		}

		private void btnLineNumbers_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				// Toolbar edits act only on a tab list, never on the search results.
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					// The backup comes before the flag changes, so it records the old flag, which
					// restore puts back.
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					Translations.toggleLineNumbers(lbxToAdd, blToggle);
					// The flag flips after the list changes, so later edits on this tab know
					// whether numbers are present.
					arlNumberingBools[tabControl1.SelectedIndex]=!blToggle;
				}
			}
		}

		private void btnSort_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					// Like every transform below: backup first so Undo can restore the list, then
					// pass the tab's numbering flag to the Translations call.
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					Translations.sortAlpha(lbxToAdd, blToggle);
				}
			}
		}

		private void btnCombo_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					Translations.modifyAndAppend(lbxToAdd, "tumble", blToggle);
				}
			}
		}

		private void btnDelimeters_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					// Variants with '-', '+' and no separator are appended in turn, then
					// duplicates removed; all four steps share one backup, so one Undo reverses
					// them together.
					Translations.modifyAndAppend(lbxToAdd, "-", blToggle);
					Translations.modifyAndAppend(lbxToAdd, "+", blToggle);
					Translations.modifyAndAppend(lbxToAdd, "", blToggle);
					Translations.removeDuplicates(lbxToAdd, blToggle);
				}
			}
		}

		private void btnMinus_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					Translations.modifyAndAppend(lbxToAdd, "-", blToggle);
				}
			}
		}

		private void btnNoSpaces_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					Translations.modifyAndAppend(lbxToAdd, "", blToggle);
				}
			}
		}

		private void btnPlus_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					Translations.modifyAndAppend(lbxToAdd, "+", blToggle);
				}
			}
		}

		private void btnCopies_Click(object sender, System.EventArgs e) {
			if (activeListBox!=null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					Translations.removeDuplicates(lbxToAdd, blToggle);
				}
			}
		}

		private void btnExtras_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					// Brackets then quotes, under one backup.
					Translations.modifyAndAppend(lbxToAdd, "brackets", blToggle);
					Translations.modifyAndAppend(lbxToAdd, "quotes", blToggle);
				}
			}
		}

		private void btnBrackets_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					Translations.modifyAndAppend(lbxToAdd, "brackets", blToggle);
				}
			}
		}

		private void btnQuotes_Click(object sender, System.EventArgs e) {
			if (activeListBox != null) {
				if (activeListBox.Name!="lbxMain") {
					ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					backup(lbxToAdd);
					bool blToggle=(arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
					Translations.modifyAndAppend(lbxToAdd, "quotes", blToggle);
				}
			}
		}

		private void btnAddFront_Click(object sender, System.EventArgs e) {
			addWords(true);
		}

		private void btnAddBack_Click(object sender, System.EventArgs e) {
			addWords(false);
		}

		private void btnDelWord_Click(object sender, System.EventArgs e) {
			doDeletes(false);
		}

		private void btnDelLine_Click(object sender, System.EventArgs e) {
			doDeletes(true);
		}

		private void btnOverture_Click(object sender, System.EventArgs e) {
			// timer1 (6000 ms) runs from the end of one query until its first tick, and any query
			// attempted meanwhile is refused.
			if (timer1.Enabled==true) {
				MessageBox.Show("Due to Overture restrictions you must wait" + Environment.NewLine + "at least 6 seconds between searches.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			} else {
				// clear search results.
				lbxMain.Items.Clear();

				// now proceed with search.
				string strSearchTerm=this.tbxSearchTerm.Text.Trim();
				// The results are cleared even when the term is blank, but then nothing is queried
				// and the timer is not started.
				if (strSearchTerm != "") {
					string[] arrData=myOvertureTool.performWebQuery(strSearchTerm);
					// An empty first element means no results; otherwise elements are read until
					// the first null, each '|' turned into a space, and the list is then numbered.
					if (arrData[0] != "") {
						for (int i=0; i < arrData.Length; i++) {
							if (arrData[i] != null) {
								lbxMain.Items.Add(arrData[i].Replace("|", " "));
							} else {
								break;
							}
						}
						Translations.addLineNumbers(lbxMain);
					} else {
						lbxMain.Items.Add("No Results Found");
					}

					activeListBox=lbxMain;
					// Button 23 is the one made default in TabbedForm_Load; it stays disabled
					// until timer1_Tick.
					netToolbar.Buttons[23].Enabled=false;
					timer1.Enabled=true;
				}
			}
		}

		// Add Front or Back Words
		private void addWords(bool blAddToFront) {
			// The search box doubles as the input for the words to add.
			string strWordsToAdd=tbxSearchTerm.Text;
			if (strWordsToAdd != "") {
				if (activeListBox != null) {
					if (activeListBox.Name!="lbxMain") {
						ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
						backup(lbxToAdd);
						bool blToggle = (arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
						// The words go in as a prefix with a trailing space or a suffix with a
						// leading space: typing cheap gives prefix "cheap " or suffix " cheap".
						if (blAddToFront) {
							Translations.addExtras(lbxToAdd, strWordsToAdd + " ", "", blToggle);
						} else {
							Translations.addExtras(lbxToAdd, "", " " + strWordsToAdd, blToggle);
						}
					}
				}
			}
		}

		private void doDeletes(bool blDeletePhrase) {
			string strDeleteWord=tbxSearchTerm.Text;
			if (strDeleteWord != "") {
				if (activeListBox != null) {
					if (activeListBox.Name!="lbxMain") {
						ListBox lbxToAdd=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
						backup(lbxToAdd);
						bool blToggle = (arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");
						// The term is lower-cased first; blDeletePhrase is true for the Delete
						// Line button and false for Delete Word.
						Translations.deletions(lbxToAdd, strDeleteWord.ToLower(), blToggle, blDeletePhrase);
					}
				}
			}
		}
		#endregion

		#region overture timer
		private void timer1_Tick(object sender, System.EventArgs e) {
			// Disables itself after one tick, so each query gets a single six-second lockout.
			netToolbar.Buttons[23].Enabled=true;
			timer1.Enabled=false;
		}
		#endregion

		#region Copy Over Button
		private void btnCopyOver_Click(object sender, System.EventArgs e) {
			bool blCreateNew=false;
			bool blCancel=false;

			int intExistingTabs=tabControl1.Controls.Count;

			// With no tabs there is nothing to append to, so a new tab is made without asking.
			if (intExistingTabs>0) {
				DialogResult dlgAction=MessageBox.Show("You already have a word collection open. Would you like to create a new one to accomodate this list" + Environment.NewLine + "or append these words to the existing active collection?" + Environment.NewLine + Environment.NewLine + "Choose Yes to create or No to append.", "Create or Append", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (dlgAction==DialogResult.Yes) {
					blCreateNew=true;
				} else if (dlgAction==DialogResult.Cancel) {
					blCancel=true;
				}
			} else {
				blCreateNew=true;
			}

			if (!blCancel) {
				if (blCreateNew) {
					// The new tab shows numbers and has the last space-separated token cut from
					// each search-result line.
					newFilledTab(intExistingTabs, lbxMain, true, true, "");
					tabControl1.SelectedIndex=intExistingTabs;
				} else {
					ListBox lbxAppend=(ListBox)tabControl1.Controls[tabControl1.SelectedIndex].Controls[0];
					// Appending goes into the selected tab and is backed up first so Undo can
					// remove the added lines.
					backup(lbxAppend);
					bool blNeedsNumbers = (arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True");

					Translations.appendToList(lbxMain, lbxAppend, blNeedsNumbers);
				}
			}
		}
		#endregion

		#region Tab routines
		/// <summary>
		/// blRemoveOvertureNumbers cuts every line at its last space; a line without one, such as
		/// a pasted word, is kept whole. Example: "red shoes 120" becomes "red shoes".
		/// </summary>
		private void newFilledTab(int intExistingTabs, ListBox lbxDataSource, bool blAccommodateNumbers, bool blRemoveOvertureNumbers, string strNewTabName) {
			ListBox newList=newBlankTab(intExistingTabs, blAccommodateNumbers, strNewTabName);
			string strData;
			// The source list is only read, so it can be lbxMain or another tab's list.
			for (int i=0; i < lbxDataSource.Items.Count; i++) {
				strData=lbxDataSource.Items[i].ToString();
				if (blRemoveOvertureNumbers && strData.LastIndexOf(" ") > -1) {
					strData=strData.Substring(0, strData.LastIndexOf(" "));
				}
				newList.Items.Add(strData);
			}
		}

		private ListBox newBlankTab(int intNoOfTabsSoFar, bool blNeedsNumbers, string strTabName) {
			NETabPage newPage=new NETabPage();

			// An empty name asks the user, suggesting Keywords N where N is the count before
			// adding plus one; a cancelled dialog keeps the suggestion. Example: with two tabs
			// open the suggestion is Keywords 3.
			if (strTabName=="") {
				frmNameTab fnt=new frmNameTab("Keywords " + (intNoOfTabsSoFar + 1), getWindowNames());
				fnt.StartPosition=FormStartPosition.Manual;
				fnt.Location=new Point(this.Location.X+350, this.Location.Y+200);
				fnt.ShowDialog();
				if (fnt.DialogResult != DialogResult.OK) {
					newPage.Text="Keywords " + (intNoOfTabsSoFar + 1);
				} else {
					newPage.Text=fnt.strChosenName;
				}
			} else {
				newPage.Text=strTabName;
			}
			
			ListBox lbxNew=new ListBox();
			// These names can repeat after tabs close; code only compares list names against
			// lbxMain.
			lbxNew.Name="lbxWordList" + (intNoOfTabsSoFar + 1);
			lbxNew.Location=new Point(8, 6);
			lbxNew.Size=new Size(358, 325);
			lbxNew.Anchor |= System.Windows.Forms.AnchorStyles.Top;
			lbxNew.Anchor |= System.Windows.Forms.AnchorStyles.Left;
			lbxNew.SelectionMode=SelectionMode.MultiExtended;
			lbxNew.Dock=DockStyle.Fill;
			lbxNew.ContextMenu=contextMenu1;
			lbxNew.DrawMode=DrawMode.OwnerDrawFixed;

			// Shares the search list's handlers; DoubleClick is wired only here, since its handler
			// reads the selected tab's numbering flag.
			lbxNew.KeyPress+=new KeyPressEventHandler(this.lbxMain_KeyPress);
			lbxNew.KeyUp+=new KeyEventHandler(this.lbxMain_KeyUp);
			lbxNew.MouseUp+=new MouseEventHandler(this.lbxMain_MouseUp);
			lbxNew.DrawItem+=new DrawItemEventHandler(this.lbxMain_DrawItem);
			lbxNew.Leave+=new EventHandler(this.lbxMain_Leave);
			lbxNew.DoubleClick+=new EventHandler(this.lbxMain_DoubleClick);
			
			newPage.Controls.Add(lbxNew);
			tabControl1.Controls.Add(newPage);

			// Both parallel lists grow with the tab, keeping arlNumberingBools[i] and
			// arlSaveStrings[i+1] aligned with tab i.
			arlNumberingBools.Add(blNeedsNumbers);
			this.arlSaveStrings.Add("");

			return lbxNew;
		}
		#endregion

		#region Print routines
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
			float fltX = e.MarginBounds.Left;
			float fltY = e.MarginBounds.Top;
			float fltYPos=0;
			float fltLinesPerPage=0;
			int intLinesPrinted = 0;
			string strItem;
			// Tahoma at 16 pixels, so every printed line has the same height.
			Font fntPrintFont=new Font("Tahoma", 16, FontStyle.Regular, GraphicsUnit.Pixel);
			
			// Lines that fit between the margins are the margin height divided by the line height,
			// e.g. 960 / 19.2 gives 50 lines.
			fltLinesPerPage = e.MarginBounds.Height / fntPrintFont.GetHeight(e.Graphics);
			while(intLinesPrinted < fltLinesPerPage && intPrintItem < lbxPrintItems.Items.Count) {
				strItem=lbxPrintItems.Items[intPrintItem].ToString();
				// The marker ends the page and is skipped rather than printed; the next call
				// resumes after it.
				if (strItem=="--- Start New Print Page ---") {
					intPrintItem++;
					break;
				}

				fltYPos = fltY + (intLinesPrinted * fntPrintFont.GetHeight(e.Graphics));
				e.Graphics.DrawString(strItem, fntPrintFont, Brushes.Black, fltX, fltYPos, new StringFormat());
				intLinesPrinted++;
				intPrintItem++;
			}

			// More pages follow while items remain; intPrintItem carries the position to the next
			// call.
			e.HasMorePages = intPrintItem < lbxPrintItems.Items.Count;
		}

		private void populatePrintList(ListBox lbxSource) {
			foreach(string s in lbxSource.Items) {
				lbxPrintItems.Items.Add(s);
			}
		}
		#endregion

		#region Event methods
		private void lbxMain_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Clicking a list makes it the target for menus, saving and edits.
			this.activeListBox=(ListBox)sender;
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (((NETabs)sender).SelectedTab!=null) {
				// Selecting a tab makes its list active without a click; SelectedTab is null once
				// the last tab has gone.
				this.activeListBox=(ListBox)((NETabs)sender).SelectedTab.Controls[0];
			}
		}

		private void tabControl1_NewTab(object sender, System.EventArgs e) {
			int intExistingTabs=tabControl1.Controls.Count;

			// The first tab starts empty; later ones copy the last tab's lines and numbering flag
			// unchanged.
			if (intExistingTabs==0) {
				this.newBlankTab(intExistingTabs, false, "");
			} else {
				this.newFilledTab(intExistingTabs, (ListBox)tabControl1.Controls[intExistingTabs-1].Controls[0], (arlNumberingBools[intExistingTabs-1].ToString()=="True"), false, "");
			}

			tabControl1.SelectedIndex=intExistingTabs;
		}

		private void tabControl1_CloseTab(object sender, System.EventArgs e) {
			int intTabs=tabControl1.Controls.Count;
			// Only a tab list yields a slot above 0, so with the search results active or nothing
			// active the close is ignored; the slot is SelectedIndex+1.
			int intClosingTab=this.getWindowSaveIndex();

			if (intTabs>0 && intClosingTab>0) {
				bool blCloseTab=false;

				// Only a never-saved tab prompts; a tab saved once closes without asking even if
				// edited since.
				if (arlSaveStrings[intClosingTab].ToString()=="") {
					DialogResult dlgSure=MessageBox.Show("You have unsaved data in this window. Are you sure you want to close it?", "Unsaved Data", MessageBoxButtons.YesNo);
					if (dlgSure==DialogResult.Yes) {
						blCloseTab=true;
					}
				} else {
					blCloseTab=true;
				}

				if (blCloseTab) {
					// Parallel entries are removed before the page is disposed, while
					// SelectedIndex still names the closing tab.
					arlNumberingBools.RemoveAt(tabControl1.SelectedIndex);
					arlSaveStrings.RemoveAt(intClosingTab);
				
					// A backup of the closing tab has no list left to restore into, so Undo is
					// turned off.
					if (intBackedUpTab==tabControl1.SelectedIndex) {
						arlDataBackup.Clear();
						mnuUndo.Enabled=false;
						intBackedUpTab=-1;
					} else if (intBackedUpTab > tabControl1.SelectedIndex) {
						// A backup of a later tab follows it down one place.
						intBackedUpTab--;
					}

					// Disposing the page removes it from tabControl1.
					tabControl1.Controls[tabControl1.SelectedIndex].Dispose();
					// -1 means no tabs remain, so the search results become the active list.
					if (tabControl1.SelectedIndex==-1) {
						activeListBox=lbxMain;
					}
				}
			}
		}
		#endregion

		#region Find and Replace routines
		private void search(bool blReplace) {
			if (activeListBox != null) {
				// The dialog gets the slot index of the active window.
				frmFindAndReplace fnr=new frmFindAndReplace(blReplace, getWindowSaveIndex());
				fnr.Owner=this;
				fnr.ShowDialog();
			}
		}
		#endregion

		#region Clear All
		private void clearAll() {
			// Returns all shared state to the no-tab layout: one empty save slot for the search
			// results, no undo, no active list, no project name.
			arlNumberingBools.Clear();
			arlDataBackup.Clear();
			mnuUndo.Enabled=false;
			intBackedUpTab=-1;
			lbxPrintItems.Items.Clear();
			
			activeListBox=null;
			arlSaveStrings.Clear();
			arlSaveStrings.Add("");
			strCurrentProjectName="";

			lbxMain.Items.Clear();

			// The count is read once because each Dispose removes a page; disposing Controls[0] n
			// times empties n tabs, e.g. three pages go in three passes.
			for (int i=tabControl1.Controls.Count, j=0; j < i; j++) {
				tabControl1.Controls[0].Dispose();
			}

			tbxSearchTerm.Text="";
		}
		#endregion

		#region Menu Event Firing
		private void fireEvent(string action) {
			ListBox lbxToTarget;

			// Slot 0 targets the search results and any higher slot the selected tab's list; with
			// no active list nothing happens.
			int intTab=this.getWindowSaveIndex();
			if (intTab<0) {
				return;
			}
			if (intTab==0) {
				lbxToTarget=lbxMain;
			} else {
				lbxToTarget=(ListBox)tabControl1.Controls[intTab-1].Controls[0];
			}
			
			switch(action) {
				case "cut":
					// The actions replay the control characters for Ctrl+X, Ctrl+C, Ctrl+V, Ctrl+A
					// and Ctrl+Z through the key handler, so menus and keys share one path.
					lbxMain_KeyPress(lbxToTarget, new System.Windows.Forms.KeyPressEventArgs((char)24));
					break;
				case "copy":
					lbxMain_KeyPress(lbxToTarget, new System.Windows.Forms.KeyPressEventArgs((char)3));
					break;
				case "paste":
					lbxMain_KeyPress(lbxToTarget, new System.Windows.Forms.KeyPressEventArgs((char)22));
					break;
				case "delete":
					// Delete goes through KeyUp.
					lbxMain_KeyUp(lbxToTarget, new KeyEventArgs(System.Windows.Forms.Keys.Delete));
					break;
				case "select":
					lbxMain_KeyPress(lbxToTarget, new System.Windows.Forms.KeyPressEventArgs((char)1));
					break;
				case "undo":
					lbxMain_KeyPress(lbxToTarget,new System.Windows.Forms.KeyPressEventArgs((char)26));
					break;
				case "edit":
					lbxMain_DoubleClick(lbxToTarget, new EventArgs());
					break;
				default:
					System.Windows.Forms.MessageBox.Show("Unknown Action");
					break;
			}
		}
		#endregion

		#region KeyPress routines
		private void lbxMain_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// One handler serves lbxMain and every tab list; sender picks the list.
			ListBox lbxSource=(ListBox)sender;
			if (e.KeyChar==3 && lbxSource.SelectedItems.Count>0) {
				// ctrl-c
				copyItemsToClipboard(lbxSource);
			} else if (e.KeyChar==24 && lbxSource.SelectedItems.Count>0) {
				// ctrl-x
				copyItemsToClipboard(lbxSource);
				
				// The backup is taken before removal, so Undo brings the cut lines back.
				backup(lbxSource);
				
				int intItems=lbxSource.SelectedItems.Count;

				if (intItems > 0) {
					// Under Mono a list scrolled down fails to paint once its last item is removed.
					lbxSource.TopIndex=0;
					for (int i=intItems-1; i>=0; i--) {
						// Removing from the last selected index down leaves the earlier indices
						// in place. The count is read before the loop.
						lbxSource.Items.RemoveAt(lbxSource.SelectedIndices[i]);
					}
	
					// The search results, whose parent is the form, and tabs with numbering on are
					// stripped and renumbered so the numbers stay consecutive across the gap.
					if (lbxSource.Parent.GetType().ToString()!="WebQuery.NETabPage" || arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True") {
						Translations.removeLineNumbers(lbxSource);
						Translations.addLineNumbers(lbxSource);
					}
				}
				
			} else if (e.KeyChar==22) {
				// ctrl-v
				IDataObject dataObj = Clipboard.GetDataObject();
				if(dataObj!=null && dataObj.GetDataPresent(DataFormats.Text)) {
					string strPasteData=(string)dataObj.GetData(DataFormats.Text);

					// Lines split on both newlines and '|', and empty pieces are dropped:
					// "a\r\nb\r\n" becomes a and b.
					strPasteData=strPasteData.Replace(Environment.NewLine, "|");
					string[] words = strPasteData.Split('|');
					backup(lbxSource);
					
					// Numbers are added only to the new lines, counting on from the old item
					// count.
					int intOriginalItems=lbxSource.Items.Count;

					for (int i=0; i<words.Length; i++) {
						if (words[i]!="") {
							lbxSource.Items.Add(words[i]);
						}
					}

					if (lbxSource.Parent.GetType().ToString()!="WebQuery.NETabPage") {
						Translations.addNumbersFrom(lbxSource, intOriginalItems);
					} else {
						bool blTabNeedsNumbers=arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True";
						if (blTabNeedsNumbers) {
							Translations.addNumbersFrom(lbxSource, intOriginalItems);
						}
					}
				} else {
					MessageBox.Show("Could not retrieve data from clipboard", "Clipboard Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			} else if (e.KeyChar=='\x01') {
				// ctrl-a
				for (int i=0; i < lbxSource.Items.Count; i++) {
					lbxSource.SelectedIndex=i;
				}
			} else if (e.KeyChar=='\x1A') {
				// ctrl-z
				if (this.mnuUndo.Enabled) {
					// Undo is enabled only after a backup, so the flag stands for a backup being
					// present.
					this.restore();
				}
			}
		}

		private void lbxMain_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode==Keys.Delete) {
				ListBox lbxSource=(ListBox)sender;

				// Nothing is backed up or removed when no line is selected.
				if (lbxSource.SelectedIndices.Count>0) {
					backup(lbxSource);
				
					// As in the cut branch: scrolled to the top so that Mono can paint an emptied list.
					lbxSource.TopIndex=0;
					for (int i=lbxSource.SelectedIndices.Count-1; i>=0; i--) {
						// Removing from the last selected index down leaves the earlier indices
						// in place.
						lbxSource.Items.RemoveAt(lbxSource.SelectedIndices[i]);
					}

					if (lbxSource.Parent.GetType().ToString()!="WebQuery.NETabPage" || arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True") {
						Translations.removeLineNumbers(lbxSource);
						Translations.addLineNumbers(lbxSource);
					}
				}
			}
		}

		private void copyItemsToClipboard(ListBox lbxSource) {
			// A throwaway ListBox lets Translations strip numbers without touching the source
			// list.
			ListBox lbxCopy=new ListBox();
				
			for (int i=0; i < lbxSource.SelectedItems.Count; i++) {
				lbxCopy.Items.Add(lbxSource.SelectedItems[i]);
			}

			// Numbers are stripped for the search results and for numbered tabs, so the clipboard
			// gets bare keywords.
			if (lbxSource.Parent.GetType().ToString()!="WebQuery.NETabPage" || arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True") {
				Translations.removeLineNumbers(lbxCopy);
			}
				
			string strCopyString="";
			for (int i=0; i < lbxCopy.Items.Count; i++) {
				// Each line ends with a newline, the separator paste splits on.
				strCopyString= strCopyString + lbxCopy.Items[i].ToString() + Environment.NewLine;
			}

			if (strCopyString != "") {
				Clipboard.SetDataObject(strCopyString);
			}
		}

		#region Undo
		/// <summary>
		/// Each backup replaces the previous one. It records the selected tab index and numbering
		/// flag, not the list itself, and restore writes into that tab's list; a backup of the
		/// search results records -1 and restore writes into them.
		/// </summary>
		private void backup(ListBox lbxDataStore) {
			intBackedUpTab=(lbxDataStore==lbxMain) ? -1 : tabControl1.SelectedIndex;
			blBackedUpNumbering=(intBackedUpTab > -1 && arlNumberingBools[intBackedUpTab].ToString()=="True");
			arlDataBackup.Clear();
			// Items are copied one by one into arlDataBackup, so later changes to the list leave
			// the backup as it was.
			for (int i=0; i < lbxDataStore.Items.Count; i++) {
				arlDataBackup.Add(lbxDataStore.Items[i]);
			}
			mnuUndo.Enabled=true;
		}

		/// <summary>
		/// Runs only while Undo is enabled, which is only after a backup.
		/// </summary>
		private void restore() {
			ListBox lbxDataStore=lbxMain;
			if (intBackedUpTab > -1) {
				// Writes into whichever tab now sits at the recorded index; CloseTab shifts that
				// index down when an earlier tab closes.
				lbxDataStore=(ListBox)tabControl1.Controls[intBackedUpTab].Controls[0];
				// The flag goes back with the items, so Undo of Numbers undoes both.
				arlNumberingBools[intBackedUpTab]=blBackedUpNumbering;
			}
			lbxDataStore.Items.Clear();
			for (int i=0; i < arlDataBackup.Count; i++) {
				lbxDataStore.Items.Add(arlDataBackup[i]);
			}
			// One level only: Undo stays off until the next backup.
			mnuUndo.Enabled=false;
		}
		#endregion

		#endregion

		#region Activation and Licensing
		private void TabbedForm_Load(object sender, System.EventArgs e) {
			// A declined activation closes the form once Load has finished; closing from inside
			// Load fails under Mono for a form with a menu.
			if (blCloseNow) {
				BeginInvoke(new MethodInvoker(Close));
			} else {
				// Buttons Added Here
				this.netToolbar.AddToolBarButton("Images\\New.gif", "New");
				// The order of these calls fixes the Buttons indices, and each title must match a
				// case in netToolbar_ButtonPressed.
				this.netToolbar.AddToolBarButton("Images\\Open.gif", "Open");
				this.netToolbar.AddToolBarButton("Images\\Save.gif", "Save");
				this.netToolbar.AddToolBarButton("Images\\SaveProject.gif", "Save Project");
				this.netToolbar.AddSeperator();
				this.netToolbar.AddToolBarButton("Images\\Numbers.gif", "Numbers");
				this.netToolbar.AddToolBarButton("Images\\Sort.gif", "Sort");
				this.netToolbar.AddToolBarButton("Images\\Combo.gif", "Combo");
				this.netToolbar.AddSeperator();
				this.netToolbar.AddToolBarButton("Images\\Delimeters.gif", "Delimeters");
				this.netToolbar.AddToolBarButton("Images\\Minus.gif", "Minus");
				this.netToolbar.AddToolBarButton("Images\\NoSpaces.gif", "No Spaces");
				this.netToolbar.AddToolBarButton("Images\\Plus.gif", "Plus");
				this.netToolbar.AddToolBarButton("Images\\Copies.gif", "Copies");
				this.netToolbar.AddSeperator();
				this.netToolbar.AddToolBarButton("Images\\Extras.gif", "Extras");
				this.netToolbar.AddToolBarButton("Images\\Brackets.gif", "Brackets");
				this.netToolbar.AddToolBarButton("Images\\Quotes.gif", "Quotes");
				this.netToolbar.AddSeperator();
				this.netToolbar.AddToolBarButton("Images\\FrontHalf.gif", "Front");
				this.netToolbar.AddToolBarButton("Images\\BackHalf.gif", "Back");
				this.netToolbar.AddToolBarButton("Images\\DeleteWord.gif", "Delete Word");
				this.netToolbar.AddToolBarButton("Images\\DeleteLine.gif", "Delete Line");
				this.netToolbar.AddToolBarButton("Images\\Overture.gif", "Overture");
				this.netToolbar.AddSeperator();
				// The button made default here is the one Enter in the search box presses and the
				// query lockout disables.
				this.netToolbar.Buttons[23].Default=true;


				// Starts the one-shot news check two seconds after load.
				this.popupTimer.Enabled=true;
			}
		}
		#endregion

		#region Custom Drawing
		private void lbxMain_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
			ListBox lb=(ListBox)sender;
			// Index is -1 when an empty list is repainted, and nothing is drawn then.
			if (e.Index > -1) {
				Rectangle strBounds = e.Bounds;
				strBounds.Y+=2;
				strBounds.Height = e.Bounds.Height - 4;
				strBounds.X+=2;
				strBounds.Width=e.Bounds.Width - 4;

				Rectangle keyRequestBounds = strBounds;
				Rectangle strNumberBounds=strBounds;

				SolidBrush sbKeyword = new SolidBrush(Color.Black);
				SolidBrush sbNumbering = new SolidBrush(Color.Red);
				string s=lb.Items[e.Index].ToString();
				// A tab character splits a line into number and keyword: "3\tred shoes" draws 3 in
				// red in a 30-pixel column and red shoes after it; a line with no tab character
				// uses the whole width.
				string[] textItems=s.Split('\t');
				bool blContainsNumber=false;
				if (textItems.Length > 1) {
					blContainsNumber=true;
					SizeF sfNumber = e.Graphics.MeasureString(textItems[0], e.Font);
					
					strNumberBounds.Y = e.Bounds.Y + (int)((e.Bounds.Height / 2) - (sfNumber.Height / 2));
					strNumberBounds.Height = (int)sfNumber.Height;
					strNumberBounds.X += 2;
					strNumberBounds.Width = 30;

					SizeF sfKeyword = e.Graphics.MeasureString(textItems[1], e.Font);

					keyRequestBounds.Y = e.Bounds.Y + (int)((e.Bounds.Height / 2) - (sfKeyword.Height / 2));
					keyRequestBounds.Height = (int)sfKeyword.Height;
					keyRequestBounds.X = strBounds.Left + 30;
					keyRequestBounds.Width = strBounds.Width - 2 - strNumberBounds.Right;
				} else {
					SizeF sfKeyword = e.Graphics.MeasureString(textItems[0], e.Font);

					keyRequestBounds.Y = e.Bounds.Y + (int)((e.Bounds.Height / 2) - (sfKeyword.Height / 2));
					keyRequestBounds.Height = (int)sfKeyword.Height;
					keyRequestBounds.X += 2;
					keyRequestBounds.Width = strBounds.Width - 4;
				}

				SolidBrush sbLightBlue = new SolidBrush(Color.LightSteelBlue);

				// Selected rows get a light steel blue fill with white keyword text, others a
				// white fill with black text; the number stays red in both.
				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
					sbNumbering.Color=Color.Red;
					sbKeyword.Color=Color.White;
				} else {
					sbLightBlue.Color=Color.White;
				}

				e.Graphics.FillRectangle(sbLightBlue, keyRequestBounds);

				int intCounter=0;

				if (blContainsNumber) {
					e.Graphics.FillRectangle(sbLightBlue, strNumberBounds);
					e.Graphics.DrawString(textItems[0], e.Font, sbNumbering, strNumberBounds);
					intCounter=1;
				}

				// Only the first two tab-separated parts are drawn.
				e.Graphics.DrawString(textItems[intCounter], e.Font, sbKeyword, keyRequestBounds);
				sbKeyword.Dispose();
				sbNumbering.Dispose();
				sbLightBlue.Dispose();
			}
		}

		private void lbxMain_Leave(object sender, System.EventArgs e) {
			ListBox lb=(ListBox)sender;
			// Clearing the selection when focus leaves keeps the highlight on the focused list
			// alone; Invalidate forces the repaint.
			lb.SelectedIndex=-1;
			lb.Invalidate();
		}
		#endregion

		#region Popups
		private void popupTimer_Tick(object sender, System.EventArgs e) {
			// Disabled first, so the modal popup below cannot let further ticks repeat the
			// download.
			popupTimer.Enabled=false;
			WebClient wc=new WebClient();
			StreamReader sr=null;
			String downloadedNews="";

			// Any network or read failure leaves the text empty, and nothing is shown.
			try {
				sr=new StreamReader(wc.OpenRead("http://www.keyword-helper.example/news.php"));
				downloadedNews=sr.ReadToEnd();
			} catch {
				// Connection failed
			} finally {
				if (sr != null) {
					sr.Close();
				}
				wc.Dispose();
			}

			if (downloadedNews != "")	{
				// The popup appears only when the reply starts with True or true, and receives the
				// text from the seventh character on.
				if (downloadedNews.StartsWith("True") || downloadedNews.StartsWith("true")) {
					frmPopup fp=new frmPopup(downloadedNews.Substring(6));
					fp.StartPosition=FormStartPosition.Manual;
					fp.Location=new Point(this.Location.X+350, this.Location.Y+200);
					fp.ShowDialog();
				}
			}
		}
		#endregion

		#region Context Menu
		private void mnuContextCut_Click(object sender, System.EventArgs e) {
			this.fireEvent("cut");
		}

		private void mnuContextCopy_Click(object sender, System.EventArgs e) {
			this.fireEvent("copy");
		}

		private void mnuContextPaste_Click(object sender, System.EventArgs e) {
			this.fireEvent("paste");
		}

		private void mnuContextDelete_Click(object sender, System.EventArgs e) {
			this.fireEvent("delete");
		}

		private void mnuContextSelect_Click(object sender, System.EventArgs e) {
			this.fireEvent("select");
		}

		private void mnuContextEdit_Click(object sender, System.EventArgs e) {
			this.fireEvent("edit");
		}
		#endregion

		#region KeyEdit
		private void lbxMain_DoubleClick(object sender, System.EventArgs e) {
			ListBox lbxSource=(ListBox)sender;

			// The backup comes before the selection check, so Undo is enabled even when the editor
			// does not open.
			this.backup(lbxSource);

			// Wired only to tab lists, so the selected tab is the one holding the clicked list.
			bool blNeedsNumbers=arlNumberingBools[tabControl1.SelectedIndex].ToString()=="True";

			// The editor opens only when exactly one line is selected.
			if (lbxSource.SelectedIndices.Count==1) {
				frmEditBox feb=new frmEditBox(lbxSource, blNeedsNumbers);
				feb.Owner=this;
				feb.StartPosition=FormStartPosition.Manual;
				feb.Location=new Point(this.Location.X+350, this.Location.Y+200);
				feb.ShowDialog();
			}
		}
		#endregion

		#region Enter Button Routing
		private void tbxSearchTerm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			if (e.KeyChar=='\r') {
				// Enter presses every button marked Default, which Load sets on one; Handled keeps
				// the text box from acting on the key.
				foreach(NEToolbar.ToolbarButton ntb in netToolbar.Buttons) {
					if (ntb.Default) {
						this.netToolbar_ButtonPressed(ntb, new NEToolbar.ButtonPressEventArgs(ntb.m_strTitle));
					}
				}
				e.Handled=true;
			}
		}
		#endregion

		private void TabbedForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			bool blDataPresent=false;
			// Any tab with at least one line counts as data to keep.
			for (int i=0; i < tabControl1.Controls.Count; i++) {
				if (((ListBox)tabControl1.Controls[i].Controls[0]).Items.Count>0) {
					blDataPresent=true;
					break;
				}
			}
			
			// Nothing is asked when no list was ever made active.
			if (activeListBox!=null && (lbxMain.Items.Count>0 || blDataPresent)) {
				bool blRequestSave=false;
				// dtLastSave starts a minute in the past, so the prompt appears until the first
				// save and afterwards once a minute has passed: a save 40 seconds ago gives 0.67
				// and no prompt.
				if (DateTime.Now.Subtract(dtLastSave).TotalMinutes >= 1) {
					blRequestSave=true;
				}

				if (blRequestSave) {
					DialogResult dlg=MessageBox.Show("You have unsaved data. Would you like to save all open windows as a project?" + Environment.NewLine + Environment.NewLine + "Click Yes to save data then close or No to close without saving", "Save Changes Before Closing", MessageBoxButtons.YesNoCancel);
					if (dlg==DialogResult.Yes) {
						// Yes saves as a project, asking for a name when none is set, and closing
						// goes ahead even if that dialog is cancelled; Cancel keeps the form open.
						this.btnSaveProject_Click(lbxMain, new EventArgs());
					} else if (dlg==DialogResult.Cancel) {
						e.Cancel=true;
					}
				}
			}
			
		}
	}
}
