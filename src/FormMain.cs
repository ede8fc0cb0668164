/*
 * Runs the main window of an EXIF date editor. It loads a set of JPEG files as ThumbNail controls
 * on a worker thread, then shows the EXIF properties and file times of the picture whose path
 * arrives by WM_COPYDATA, and rewrites dates in that file from one of four date sources. Opening
 * files or a folder refills m_arFiles, empties the thumbnail panel and starts LoadThumbnails,
 * which hands each ThumbNail to the form's thread through Invoke. WndProc stores the chosen path
 * in m_strFilePath, and each edit command finds the thumbnail with that path, calls its update,
 * insert or delete method and redisplays the properties. Window placement, language and option
 * flags persist under HKCU\Software\ExifChanger, and most text shown to the user has an English
 * and a Russian form chosen by m_nLanguage.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Reflection;

namespace ExifDataChanger
{
	/// <summary>
	/// Signature of AddThumbNail, so the loading thread can pass a finished ThumbNail to Invoke and
	/// have it added to the panel on the form's thread.
	/// </summary>
	public delegate void DelegateAddThumbNail(ThumbNail thumbnail);

	/// <summary>
	/// EXIF Date Changer main window.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Pixel gap used by the thumbnail grid: the column count reserves 2*m_nMargin per
        /// thumbnail, while each position steps by the thumbnail size plus one margin.
        /// </summary>
        private int           m_nMargin = 5;
        /// <summary>
        /// Path of the picture last received by WndProc. It is empty until the first non-empty
        /// WM_COPYDATA arrives, and while it is empty the edit commands show a warning instead of
        /// acting.
        /// </summary>
        private string        m_strFilePath = "";
        /// <summary>
        /// Paths for LoadThumbnails to load. The Open handlers clear and refill it only after any
        /// running load has ended, because the worker enumerates this list.
        /// </summary>
        private ArrayList     m_arFiles= new ArrayList();

        /// <summary>
        /// Option flags read from the registry. The first three choose which EXIF date tags
        /// UpdateDate rewrites, the fourth whether the file's own date is also set, the fifth
        /// whether backups are made. Each starts true.
        /// </summary>
        private bool          m_bUseDateTimeCreated = true;
        private bool          m_bUseDateTimeOriginal = true;
        private bool          m_bUseDateTimeDigitized = true;
        private bool          m_bUpdateFileDate = true; 
        private bool          m_bCreateBackups = true;        
        private System.Windows.Forms.Panel panelPhotoThumbs;
        private System.Windows.Forms.MenuItem menuFile;
        private System.Windows.Forms.MenuItem menuFileOpen;
        private System.Windows.Forms.MenuItem menuFileOpenFolder;
        private System.Windows.Forms.MenuItem menuHelpAbout;
        private System.Windows.Forms.MainMenu menuMain;
        private System.Windows.Forms.ColumnHeader columnHeaderTag;
        private System.Windows.Forms.RadioButton radioCreation;
        private Flobbster.Windows.Forms.ButtonXP buttonChange;
        private System.Windows.Forms.Label labelPictureCaption;
        /// <summary>
        /// Window state restored in OnLoad and saved in OnClosing, where Minimized is stored as
        /// Normal.
        /// </summary>
        private System.Windows.Forms.FormWindowState m_windowState;
        private System.Windows.Forms.RadioButton radioLastAccess;
        private System.Windows.Forms.RadioButton radioCustomDate;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;

		/// <summary>
		/// Bounds of the window in its Normal state. OnMove and OnResize update them only while
		/// WindowState is Normal, so a maximized window still saves the size and place to restore
		/// to.
		/// </summary>
		private int       m_normalLeft;
        private int       m_normalTop;
        private int       m_normalWidth;
        private int       m_normalHeight;
        /// <summary>
        /// 0 selects English text; the Russian menu handler sets 1. It is loaded in OnLoad, changed
        /// by the language menu and saved in OnClosing.
        /// </summary>
        private int       m_nLanguage;
        /// <summary>
        /// This is non-null only while thumbnails are loading. LoadThumbnails clears it when it
        /// finishes, and stops at its next file once a new Open has cleared it.
        /// </summary>
        private Thread    m_pConvertThread;
        /// <summary>
        /// Created once in the constructor and reused for every thumbnail that LoadThumbnails
        /// passes to Invoke.
        /// </summary>
        public  DelegateAddThumbNail m_DelegateAddThumbNail; //!< Delegate function.
        private System.Windows.Forms.MenuItem menuHelp;
        private Flobbster.Windows.Forms.FlatTextBox textCreation;
        private Flobbster.Windows.Forms.FlatTextBox textLastAccess;
        private Flobbster.Windows.Forms.FlatTextBox textLastWrite;
        private FlatDateTimePicker dateCustomTimePicker;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ListView listView;
        /// <summary>
        /// Comparer installed as the list's item sorter; OnColumnClick changes its column and order
        /// and then calls Sort.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;
        private System.Windows.Forms.RadioButton radioLastWrite;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.MenuItem menuSeparator1;
        private System.Windows.Forms.ImageList menuIcons;
        private MenuImage menuImages;
        private System.ComponentModel.IContainer components;
        private StatusBarProgressPanel statusBarProgressPane;
        private StatusBarInfoPanel statusBarInfoPane;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Timer timerTips;
        private System.Windows.Forms.MenuItem menuFileUpdate;
        private System.Windows.Forms.MenuItem menuInsertDTCreated;
        private System.Windows.Forms.MenuItem menuInsertDTOriginal;
        private System.Windows.Forms.MenuItem menuInsertDTDigitized;
        private System.Windows.Forms.MenuItem menuDeleteDTCreated;
        private System.Windows.Forms.MenuItem menuDeleteDTOriginal;
        private System.Windows.Forms.MenuItem menuDeleteDTDigitized;
        private System.Windows.Forms.MenuItem menuSeparator3;
        private System.Windows.Forms.MenuItem menuFileInsert;
        private System.Windows.Forms.MenuItem menuFileDelete;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuSettings;
        private System.Windows.Forms.MenuItem menuOptions;
        private System.Windows.Forms.MenuItem menuLanguage;
        private System.Windows.Forms.MenuItem menuLanguageEnglish;
        private System.Windows.Forms.MenuItem menuLanguageRussian;
        private System.Windows.Forms.MenuItem menuHelpManual;
        private System.Windows.Forms.MenuItem menuSeparator2;
        private System.Windows.Forms.MenuItem menuSeparator4;
        private System.Windows.Forms.MenuItem menuFileExit;

        /// <summary>
        /// Read-only view of m_nLanguage for code outside the form.
        /// </summary>
        public int Language
        {
            get { return m_nLanguage; }
        }

		/// <summary>
		/// Builds the designer controls first, because every later statement works on them. It then
		/// sets the file filter, hooks owner drawing for both status bar panels, sets the progress
		/// range, prepares the tip timer and creates the thumbnail delegate.
		/// </summary>
		public FormMain()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Additional constructor code
            //
            openFileDialog.Filter     = "JPEG files (*.jpg,*jpeg,*.jpe,*.jfif)|*.jpg;*.jpeg;*.jpe;*.jfif|All Image Files|*.*";
            // Makes the dialog append a default extension to a typed name that has none.
            openFileDialog.AddExtension = true;

            // Set the ListView column sorter
            lvwColumnSorter = new ListViewColumnSorter();
            // The sorter has to be in place before any Sort call; OnColumnClick only changes its
            // settings.
            listView.ListViewItemSorter = lvwColumnSorter;

            // Add the OwnerDraw event handler.
            statusBar.DrawItem += new StatusBarDrawItemEventHandler(statusBarProgressPane.ParentDrawItemHandler);
            // Both status panels are owner-drawn, so each panel's handler is subscribed to the
            // bar's DrawItem event to paint its content.
            statusBar.DrawItem += new StatusBarDrawItemEventHandler(statusBarInfoPane.ParentDrawItemHandler);

            // Initialize the progress bar
            statusBarProgressPane.ProgressBar.Minimum = 0;
            // Progress runs from 0 to 100. LoadThumbnails sets the step size from the file count
            // and resets Value to 0 when a load ends.
            statusBarProgressPane.ProgressBar.Maximum = 100;
            statusBarProgressPane.ProgressBar.Value   = 0;

            // 3000 ms is how long a menu hint stays in the info panel before OnTimerTips puts the
            // ready text back.
            timerTips.Interval = 3000;
            // The timer stays stopped until an OnSelect handler starts it.
            timerTips.Stop();

            // Bound to this form's AddThumbNail, so Invoke runs the add on the thread that owns
            // the panel.
            m_DelegateAddThumbNail = new DelegateAddThumbNail( this.AddThumbNail );
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // The timer and the menu images go with the components. Thumbnail controls are
                // released together with the panel by the base Dispose.
                m_arFiles.Clear();
                if( components != null )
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
            this.panelPhotoThumbs = new System.Windows.Forms.Panel();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuFileOpen = new System.Windows.Forms.MenuItem();
            this.menuFileOpenFolder = new System.Windows.Forms.MenuItem();
            this.menuSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuFileInsert = new System.Windows.Forms.MenuItem();
            this.menuInsertDTCreated = new System.Windows.Forms.MenuItem();
            this.menuInsertDTOriginal = new System.Windows.Forms.MenuItem();
            this.menuInsertDTDigitized = new System.Windows.Forms.MenuItem();
            this.menuFileDelete = new System.Windows.Forms.MenuItem();
            this.menuDeleteDTCreated = new System.Windows.Forms.MenuItem();
            this.menuDeleteDTOriginal = new System.Windows.Forms.MenuItem();
            this.menuDeleteDTDigitized = new System.Windows.Forms.MenuItem();
            this.menuFileUpdate = new System.Windows.Forms.MenuItem();
            this.menuSeparator3 = new System.Windows.Forms.MenuItem();
            this.menuFileExit = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuHelpManual = new System.Windows.Forms.MenuItem();
            this.menuSeparator4 = new System.Windows.Forms.MenuItem();
            this.menuHelpAbout = new System.Windows.Forms.MenuItem();
            this.menuMain = new System.Windows.Forms.MainMenu();
            this.menuSettings = new System.Windows.Forms.MenuItem();
            this.menuOptions = new System.Windows.Forms.MenuItem();
            this.menuSeparator2 = new System.Windows.Forms.MenuItem();
            this.menuLanguage = new System.Windows.Forms.MenuItem();
            this.menuLanguageEnglish = new System.Windows.Forms.MenuItem();
            this.menuLanguageRussian = new System.Windows.Forms.MenuItem();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderTag = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.radioCreation = new System.Windows.Forms.RadioButton();
            this.radioLastWrite = new System.Windows.Forms.RadioButton();
            this.radioLastAccess = new System.Windows.Forms.RadioButton();
            this.radioCustomDate = new System.Windows.Forms.RadioButton();
            this.textCreation = new Flobbster.Windows.Forms.FlatTextBox();
            this.textLastWrite = new Flobbster.Windows.Forms.FlatTextBox();
            this.textLastAccess = new Flobbster.Windows.Forms.FlatTextBox();
            this.buttonChange = new Flobbster.Windows.Forms.ButtonXP();
            this.dateCustomTimePicker = new FlatDateTimePicker();
            this.labelPictureCaption = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.menuIcons = new System.Windows.Forms.ImageList(this.components);
            this.menuImages = new MenuImage(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarInfoPane = new ExifDataChanger.StatusBarInfoPanel();
            this.statusBarProgressPane = new ExifDataChanger.StatusBarProgressPanel();
            this.timerTips = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarInfoPane)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarProgressPane)).BeginInit();
            this.SuspendLayout();
            // 
            // panelPhotoThumbs
            // 
            this.panelPhotoThumbs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
            this.panelPhotoThumbs.AutoScroll = true;
            this.panelPhotoThumbs.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelPhotoThumbs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPhotoThumbs.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelPhotoThumbs.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.panelPhotoThumbs.Location = new System.Drawing.Point(0, 1);
            this.panelPhotoThumbs.Name = "panelPhotoThumbs";
            this.panelPhotoThumbs.Size = new System.Drawing.Size(338, 432);
            this.panelPhotoThumbs.TabIndex = 0;
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFileOpen,
																					  this.menuFileOpenFolder,
																					  this.menuSeparator1,
																					  this.menuFileInsert,
																					  this.menuFileDelete,
																					  this.menuFileUpdate,
																					  this.menuSeparator3,
																					  this.menuFileExit});
            this.menuFile.Text = "&File";
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Index = 0;
            this.menuImages.SetMenuImage(this.menuFileOpen, "0");
            this.menuFileOpen.OwnerDraw = true;
            this.menuFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.menuFileOpen.Text = "Open File";
            this.menuFileOpen.Click += new System.EventHandler(this.OnFileOpen);
            this.menuFileOpen.Select += new System.EventHandler(this.OnSelectFileOpen);
            // 
            // menuFileOpenFolder
            // 
            this.menuFileOpenFolder.Index = 1;
            this.menuImages.SetMenuImage(this.menuFileOpenFolder, "1");
            this.menuFileOpenFolder.OwnerDraw = true;
            this.menuFileOpenFolder.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftO;
            this.menuFileOpenFolder.Text = "Open Folder";
            this.menuFileOpenFolder.Click += new System.EventHandler(this.OnFolderOpen);
            this.menuFileOpenFolder.Select += new System.EventHandler(this.OnSelectFolderOpen);
            // 
            // menuSeparator1
            // 
            this.menuSeparator1.Index = 2;
            this.menuImages.SetMenuImage(this.menuSeparator1, null);
            this.menuSeparator1.OwnerDraw = true;
            this.menuSeparator1.Text = "-";
            // 
            // menuFileInsert
            // 
            this.menuFileInsert.Enabled = false;
            this.menuFileInsert.Index = 3;
            this.menuImages.SetMenuImage(this.menuFileInsert, "5");
            this.menuFileInsert.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuInsertDTCreated,
																							this.menuInsertDTOriginal,
																							this.menuInsertDTDigitized});
            this.menuFileInsert.OwnerDraw = true;
            this.menuFileInsert.Text = "Insert Tag";
            // 
            // menuInsertDTCreated
            // 
            this.menuInsertDTCreated.Index = 0;
            this.menuImages.SetMenuImage(this.menuInsertDTCreated, null);
            this.menuInsertDTCreated.OwnerDraw = true;
            this.menuInsertDTCreated.Text = "DateTime Created";
            this.menuInsertDTCreated.Click += new System.EventHandler(this.OnInsertDTCreated);
            this.menuInsertDTCreated.Select += new System.EventHandler(this.OnSelectInsertDTCreated);
            // 
            // menuInsertDTOriginal
            // 
            this.menuInsertDTOriginal.Index = 1;
            this.menuImages.SetMenuImage(this.menuInsertDTOriginal, null);
            this.menuInsertDTOriginal.OwnerDraw = true;
            this.menuInsertDTOriginal.Text = "DateTime Original";
            this.menuInsertDTOriginal.Click += new System.EventHandler(this.OnInsertDTOriginal);
            this.menuInsertDTOriginal.Select += new System.EventHandler(this.OnSelectInsertDTOriginal);
            // 
            // menuInsertDTDigitized
            // 
            this.menuInsertDTDigitized.Index = 2;
            this.menuImages.SetMenuImage(this.menuInsertDTDigitized, null);
            this.menuInsertDTDigitized.OwnerDraw = true;
            this.menuInsertDTDigitized.Text = "DateTime Digitized";
            this.menuInsertDTDigitized.Click += new System.EventHandler(this.OnInsertDTDigitized);
            this.menuInsertDTDigitized.Select += new System.EventHandler(this.OnSelectInsertDTDigitized);
            // 
            // menuFileDelete
            // 
            this.menuFileDelete.Enabled = false;
            this.menuFileDelete.Index = 4;
            this.menuImages.SetMenuImage(this.menuFileDelete, "6");
            this.menuFileDelete.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuDeleteDTCreated,
																							this.menuDeleteDTOriginal,
																							this.menuDeleteDTDigitized});
            this.menuFileDelete.OwnerDraw = true;
            this.menuFileDelete.Text = "Delete Tag";
            // 
            // menuDeleteDTCreated
            // 
            this.menuDeleteDTCreated.Index = 0;
            this.menuImages.SetMenuImage(this.menuDeleteDTCreated, null);
            this.menuDeleteDTCreated.OwnerDraw = true;
            this.menuDeleteDTCreated.Text = "DateTime Created";
            this.menuDeleteDTCreated.Click += new System.EventHandler(this.OnDeleteDTCreated);
            this.menuDeleteDTCreated.Select += new System.EventHandler(this.OnSelectDeleteDTCreated);
            // 
            // menuDeleteDTOriginal
            // 
            this.menuDeleteDTOriginal.Index = 1;
            this.menuImages.SetMenuImage(this.menuDeleteDTOriginal, null);
            this.menuDeleteDTOriginal.OwnerDraw = true;
            this.menuDeleteDTOriginal.Text = "DateTime Original";
            this.menuDeleteDTOriginal.Click += new System.EventHandler(this.OnDeleteDTOriginal);
            this.menuDeleteDTOriginal.Select += new System.EventHandler(this.OnSelectDeleteDTOriginal);
            // 
            // menuDeleteDTDigitized
            // 
            this.menuDeleteDTDigitized.Index = 2;
            this.menuImages.SetMenuImage(this.menuDeleteDTDigitized, null);
            this.menuDeleteDTDigitized.OwnerDraw = true;
            this.menuDeleteDTDigitized.Text = "DateTime Digitized";
            this.menuDeleteDTDigitized.Click += new System.EventHandler(this.OnDeleteDTDigitized);
            this.menuDeleteDTDigitized.Select += new System.EventHandler(this.OnSelectDeleteDTDigitized);
            // 
            // menuFileUpdate
            // 
            this.menuFileUpdate.Enabled = false;
            this.menuFileUpdate.Index = 5;
            this.menuImages.SetMenuImage(this.menuFileUpdate, "3");
            this.menuFileUpdate.OwnerDraw = true;
            this.menuFileUpdate.Text = "Update File Date";
            this.menuFileUpdate.Click += new System.EventHandler(this.OnFileUpdate);
            this.menuFileUpdate.Select += new System.EventHandler(this.OnSelectFileUpdate);
            // 
            // menuSeparator3
            // 
            this.menuSeparator3.Index = 6;
            this.menuImages.SetMenuImage(this.menuSeparator3, null);
            this.menuSeparator3.OwnerDraw = true;
            this.menuSeparator3.Text = "-";
            // 
            // menuFileExit
            // 
            this.menuFileExit.Index = 7;
            this.menuImages.SetMenuImage(this.menuFileExit, "4");
            this.menuFileExit.OwnerDraw = true;
            this.menuFileExit.Shortcut = System.Windows.Forms.Shortcut.CtrlQ;
            this.menuFileExit.Text = "Exit";
            this.menuFileExit.Click += new System.EventHandler(this.OnFileExit);
            this.menuFileExit.Select += new System.EventHandler(this.OnSelectExit);
            // 
            // menuHelp
            // 
            this.menuHelp.Index = 2;
            this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuHelpManual,
																					  this.menuSeparator4,
																					  this.menuHelpAbout});
            this.menuHelp.Text = "&Help";

            // 
            // menuHelpManual
            // 
            this.menuHelpManual.Index = 0;
            this.menuImages.SetMenuImage(this.menuHelpManual, "9");
            this.menuHelpManual.OwnerDraw = true;
            this.menuHelpManual.Text = "Manual";
            this.menuHelpManual.Click += new EventHandler(OnHelp);
            this.menuHelpManual.Select += new System.EventHandler(this.OnSelectManual);
            // 
            // menuSeparator4
            // 
            this.menuSeparator4.Index = 1;
            this.menuImages.SetMenuImage(this.menuSeparator4, null);
            this.menuSeparator4.OwnerDraw = true;
            this.menuSeparator4.Text = "-";
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Index = 2;
            this.menuImages.SetMenuImage(this.menuHelpAbout, "7");
            this.menuHelpAbout.OwnerDraw = true;
            this.menuHelpAbout.Text = "About program";
            this.menuHelpAbout.Click += new System.EventHandler(this.OnHelpAbout);
            this.menuHelpAbout.Select += new System.EventHandler(this.OnSelectAbout);
            // 
            // menuMain
            // 
            this.menuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFile,
																					  this.menuSettings,
																					  this.menuHelp});
            // 
            // menuSettings
            // 
            this.menuSettings.Index = 1;
            this.menuSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuOptions,
																						  this.menuSeparator2,
																						  this.menuLanguage});
            this.menuSettings.Text = "&Settings";
            // 
            // menuOptions
            // 
            this.menuOptions.Index = 0;
            this.menuImages.SetMenuImage(this.menuOptions, "2");
            this.menuOptions.OwnerDraw = true;
            this.menuOptions.Text = "Options";
            this.menuOptions.Click += new System.EventHandler(this.OnOptions);
            this.menuOptions.Select += new System.EventHandler(this.OnSelectOptions);
            // 
            // menuSeparator2
            // 
            this.menuSeparator2.Index = 1;
            this.menuImages.SetMenuImage(this.menuSeparator2, null);
            this.menuSeparator2.OwnerDraw = true;
            this.menuSeparator2.Text = "-";
            // 
            // menuLanguage
            // 
            this.menuLanguage.Index = 2;
            this.menuImages.SetMenuImage(this.menuLanguage, "8");
            this.menuLanguage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuLanguageEnglish,
																						  this.menuLanguageRussian});
            this.menuLanguage.OwnerDraw = true;
            this.menuLanguage.Text = "Language";
            this.menuLanguage.Select += new System.EventHandler(this.OnSelectLanguage);
            // 
            // menuLanguageEnglish
            // 
            this.menuLanguageEnglish.Checked = true;
            this.menuLanguageEnglish.Index = 0;
            this.menuImages.SetMenuImage(this.menuLanguageEnglish, null);
            this.menuLanguageEnglish.OwnerDraw = true;
            this.menuLanguageEnglish.Text = "English";
            this.menuLanguageEnglish.Click += new System.EventHandler(this.OnLanguageEnglish);
            // 
            // menuLanguageRussian
            // 
            this.menuLanguageRussian.Index = 1;
            this.menuImages.SetMenuImage(this.menuLanguageRussian, null);
            this.menuLanguageRussian.OwnerDraw = true;
            this.menuLanguageRussian.Text = "Russian";
            this.menuLanguageRussian.Click += new System.EventHandler(this.OnLanguageRussian);
            // 
            // listView
            // 
            this.listView.AllowColumnReorder = true;
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Right)));
            this.listView.BackColor = System.Drawing.Color.Cornsilk;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						columnHeaderTag,
																						columnHeaderValue});
            this.listView.ForeColor = System.Drawing.Color.Navy;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.Location = new System.Drawing.Point(341, 1);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(291, 249);
            this.listView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView.TabIndex = 6;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Click += new System.EventHandler(this.OnRowClick);
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            // 
            // columnHeaderTag
            // 
            this.columnHeaderTag.Text = "  Property";
            this.columnHeaderTag.Width = 100;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "  Value";
            this.columnHeaderValue.Width = 187;
            // 
            // radioCreation
            // 
            this.radioCreation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radioCreation.Location = new System.Drawing.Point(354, 289);
            this.radioCreation.Name = "radioCreation";
            this.radioCreation.Size = new System.Drawing.Size(118, 17);
            this.radioCreation.TabIndex = 7;
            this.radioCreation.Text = "Creation Date";
            // 
            // radioLastWrite
            // 
            this.radioLastWrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radioLastWrite.Location = new System.Drawing.Point(354, 314);
            this.radioLastWrite.Name = "radioLastWrite";
            this.radioLastWrite.Size = new System.Drawing.Size(118, 17);
            this.radioLastWrite.TabIndex = 8;
            this.radioLastWrite.Text = "Last Write Date";
            // 
            // radioLastAccess
            // 
            this.radioLastAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radioLastAccess.Location = new System.Drawing.Point(354, 339);
            this.radioLastAccess.Name = "radioLastAccess";
            this.radioLastAccess.Size = new System.Drawing.Size(118, 17);
            this.radioLastAccess.TabIndex = 9;
            this.radioLastAccess.Text = "Last Access Date";
            // 
            // radioCustomDate
            // 
            this.radioCustomDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radioCustomDate.Location = new System.Drawing.Point(354, 364);
            this.radioCustomDate.Name = "radioCustomDate";
            this.radioCustomDate.Size = new System.Drawing.Size(118, 17);
            this.radioCustomDate.TabIndex = 10;
            this.radioCustomDate.Text = "Custom Date";
            // 
            // textCreation
            // 
            this.textCreation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textCreation.BackColor = System.Drawing.SystemColors.Window;
            this.textCreation.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textCreation.Location = new System.Drawing.Point(482, 286);
            this.textCreation.Name = "textCreation";
            this.textCreation.ReadOnly = true;
            this.textCreation.Size = new System.Drawing.Size(137, 20);
            this.textCreation.TabIndex = 12;
            this.textCreation.TabStop = false;
            this.textCreation.Text = "";
            this.textCreation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textLastWrite
            // 
            this.textLastWrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textLastWrite.BackColor = System.Drawing.SystemColors.Window;
            this.textLastWrite.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textLastWrite.Location = new System.Drawing.Point(482, 312);
            this.textLastWrite.Name = "textLastWrite";
            this.textLastWrite.ReadOnly = true;
            this.textLastWrite.Size = new System.Drawing.Size(137, 20);
            this.textLastWrite.TabIndex = 13;
            this.textLastWrite.TabStop = false;
            this.textLastWrite.Text = "";
            this.textLastWrite.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textLastAccess
            // 
            this.textLastAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textLastAccess.BackColor = System.Drawing.SystemColors.Window;
            this.textLastAccess.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textLastAccess.Location = new System.Drawing.Point(482, 338);
            this.textLastAccess.Name = "textLastAccess";
            this.textLastAccess.ReadOnly = true;
            this.textLastAccess.Size = new System.Drawing.Size(137, 20);
            this.textLastAccess.TabIndex = 14;
            this.textLastAccess.TabStop = false;
            this.textLastAccess.Text = "";
            this.textLastAccess.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonChange
            // 
            this.buttonChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChange.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(236)), ((System.Byte)(233)), ((System.Byte)(216)));
            this.buttonChange.DefaultScheme = true;
            this.buttonChange.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonChange.Hint = "";
            this.buttonChange.Location = new System.Drawing.Point(429, 395);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Scheme = Flobbster.Windows.Forms.ButtonXP.Schemes.Blue;
            this.buttonChange.Size = new System.Drawing.Size(109, 27);
            this.buttonChange.TabIndex = 11;
            this.buttonChange.Text = "Change";
            this.buttonChange.Click += new System.EventHandler(this.OnButtonChange);
            // 
            // dateCustomTimePicker
            // 
            this.dateCustomTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.dateCustomTimePicker.CustomFormat = "yyyy:MM:dd HH:mm:ss";
            this.dateCustomTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateCustomTimePicker.Location = new System.Drawing.Point(481, 364);
            this.dateCustomTimePicker.Name = "dateCustomTimePicker";
            this.dateCustomTimePicker.Size = new System.Drawing.Size(139, 20);
            this.dateCustomTimePicker.TabIndex = 15;
            this.dateCustomTimePicker.Value = new System.DateTime(2005, 1, 1, 0, 0, 0, 0);
            // 
            // labelPictureCaption
            // 
            this.labelPictureCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPictureCaption.Font = new System.Drawing.Font("Verdana", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.labelPictureCaption.Location = new System.Drawing.Point(341, 259);
            this.labelPictureCaption.Name = "labelPictureCaption";
            this.labelPictureCaption.Size = new System.Drawing.Size(291, 17);
            this.labelPictureCaption.TabIndex = 16;
            this.labelPictureCaption.Text = "Picture";
            this.labelPictureCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FilterIndex = 7;
            this.openFileDialog.Multiselect = true;
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "Select Picture files with EXIF data";
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // menuIcons
            // 
            this.menuIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.menuIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.menuIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("menuIcons.ImageStream")));
            this.menuIcons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // menuImages
            // 
            this.menuImages.ImageList = this.menuIcons;
            // 
            // menuItem1
            // 
            this.menuItem1.Index = -1;
            this.menuImages.SetMenuImage(this.menuItem1, null);
            this.menuItem1.OwnerDraw = true;
            this.menuItem1.Text = "";
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 431);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarInfoPane,
																						  this.statusBarProgressPane});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(632, 22);
            this.statusBar.TabIndex = 17;
            // 
            // statusBarInfoPane
            // 
            this.statusBarInfoPane.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarInfoPane.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarInfoPane.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.statusBarInfoPane.Text = "Ready";
            this.statusBarInfoPane.Width = 466;
            // 
            // statusBarProgressPane
            // 
            this.statusBarProgressPane.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.statusBarProgressPane.Text = "Ready";
            this.statusBarProgressPane.Width = 150;
            // 
            // timerTips
            // 
            this.timerTips.Tick += new System.EventHandler(this.OnTimerTips);
            // 
            // FormMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(632, 453);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.labelPictureCaption);
            this.Controls.Add(this.dateCustomTimePicker);
            this.Controls.Add(this.textLastAccess);
            this.Controls.Add(this.textLastWrite);
            this.Controls.Add(this.textCreation);
            this.Controls.Add(this.buttonChange);
            this.Controls.Add(this.radioCustomDate);
            this.Controls.Add(this.radioLastAccess);
            this.Controls.Add(this.radioLastWrite);
            this.Controls.Add(this.radioCreation);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.panelPhotoThumbs);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.menuMain;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "EXIF Date Changer";
            this.Resize += new System.EventHandler(this.OnResize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Move += new System.EventHandler(this.OnMove);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarInfoPane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarProgressPane)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            // Runs the message loop on this STA thread until FormMain closes.
            Application.Run(new FormMain());
        }

        /// <summary>
        /// Computes centred default bounds, overrides them and the options from the registry when
        /// the key exists, applies the bounds and state, sizes the list columns, sets the custom
        /// date picker to the current time and applies the stored language.
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
		{
            // Center the window
            Rectangle workingRectangle = SystemInformation.WorkingArea ;

            // The default 640x480 window is centred in the working area: a 1280x1024 area gives
            // Left (1280-640)/2 = 320 and Top (1024-480)/2 = 272.
            m_normalLeft   = (workingRectangle.Width  - 640) / 2 ;    // 640 is the width of local window
            m_normalTop    = (workingRectangle.Height - 480) / 2 ;    // 480 is the height of local window
            m_normalWidth  = 640;
            m_normalHeight = 480;
            m_windowState  = FormWindowState.Normal;
								
            // Open registry
            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( @"Software\ExifChanger" );
            // OpenSubKey returns null when the key does not exist yet, as on a first run, and then
            // the centred defaults and the true option flags stand.
            if( regKey != null )
            {
                // For values that are missing, the current form bounds and state are the defaults.
                // The int casts match the DWORD values that OnClosing writes with SetValue.
                m_nLanguage = (int)regKey.GetValue( "Language", 0 );
                m_normalLeft   = (int)regKey.GetValue( "Left",  this.Left );
                m_normalTop    = (int)regKey.GetValue( "Top", this.Top );
                m_normalWidth  = (int)regKey.GetValue( "Width", this.Width );
                m_normalHeight = (int)regKey.GetValue( "Height", this.Height );
                m_windowState  = (FormWindowState)regKey.GetValue( "WindowState", (int)WindowState);

                // Each option is read as a number, and only a value below 1 clears its flag. A
                // missing value reads as 1, so the field keeps its initial true.
                int nValue = 0;
                nValue = (int)regKey.GetValue( "DTCreated", 1);
                if( nValue < 1)
                {
                    m_bUseDateTimeCreated = false;
                }

                nValue = (int)regKey.GetValue( "DTDigitized", 1);
                if( nValue < 1)
                {
                    m_bUseDateTimeDigitized = false;
                }

                nValue = (int)regKey.GetValue( "DTOriginal", 1);
                if( nValue < 1)
                {
                    m_bUseDateTimeOriginal = false;
                }

                nValue = (int)regKey.GetValue( "FileDate", 1);
                if( nValue < 1)
                {
                    m_bUpdateFileDate = false;
                }

                nValue = (int)regKey.GetValue( "Backups", 1);
                if( nValue < 1)
                {
                    m_bCreateBackups = false;
                }

                regKey.Close( );
            }

            // Setting location to uptated values
            Location    = new Point(m_normalLeft, m_normalTop);
            Size        = new Size( m_normalWidth, m_normalHeight );
            WindowState = m_windowState;
			
            // The Tag column takes a third of the list width and the Value column the rest, less
            // two 3D borders. For example, a 291-pixel list with 2-pixel borders gives 97 and
            // 291-97-4 = 190.
            columnHeaderTag.Width   = listView.Width/3;
            columnHeaderValue.Width = listView.Width - columnHeaderTag.Width - 2*SystemInformation.Border3DSize.Width;
            
            // The custom date starts at the current time rather than the designer value.
            dateCustomTimePicker.Value = DateTime.Now;

            // Language
            if( m_nLanguage > 0 )
            {
                menuLanguageEnglish.Checked = false;
                menuLanguageRussian.Checked = true;
            }
            else
            {
                menuLanguageEnglish.Checked = true;
                menuLanguageRussian.Checked = false;
            }

            // Runs after m_nLanguage is loaded, so the controls show the stored language from the
            // start.
            SwitchLanguage();
        }

		/// <summary>
		/// Re-lays the thumbnails in a grid after a resize and records the normal size. It returns
		/// early while a load is running, because the loader places each thumbnail itself and is
		/// still adding them.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
            if( m_pConvertThread != null && m_pConvertThread.IsAlive )
                return;

            if(WindowState == FormWindowState.Normal)
            {
                m_normalWidth  = Width ;
                m_normalHeight = Height ;
            }

            // -1 means the column count is not computed yet. It is taken once, from the first
            // control's width, and then used for every control. For example, a 338-pixel panel
            // with 100-pixel thumbnails and margin 5 gives 338/110 = 3 columns.
            int nNumColumns = -1;
            int nNumControls = panelPhotoThumbs.Controls.Count;
            if( nNumControls > 0 )
            {
                for( int i=0; i<nNumControls; i++ )
                {
                    ThumbNail pThumb;
                    pThumb = panelPhotoThumbs.Controls[i] as ThumbNail;
                    if( nNumColumns < 0 )
                    {
                        nNumColumns = panelPhotoThumbs.Width / (pThumb.Width + 2*m_nMargin);
                    }

                    if (pThumb != null) 
                    {
                        // Control i goes to column i % n and row i / n. With 3 columns, the fifth
                        // thumbnail (i = 4) sits in column 1, row 1; at 100 pixels wide its Left
                        // is 5 + 105*1 = 110.
                        pThumb.Left = m_nMargin + ((pThumb.Width + m_nMargin) * ( i % nNumColumns ));
                        pThumb.Top  = m_nMargin + ((pThumb.Height + m_nMargin) * ( i / nNumColumns ));
                        // Repaints the panel so moved thumbnails leave no stale image behind.
                        panelPhotoThumbs.Invalidate();
                    }
                }
            }


		}
		
		/// <summary>
		/// Records the position only in the Normal state, so a maximized or minimized window does
		/// not overwrite the place to restore to.
		/// </summary>
		private void OnMove(object sender, System.EventArgs e)
		{
            if(WindowState == FormWindowState.Normal)
            {
                m_normalLeft = Left ;
                m_normalTop  = Top ;
            }
		}

		/// <summary>
		/// Stops a load that is still running, then saves the language and the window placement.
		/// The option flags are not written here.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if (m_pConvertThread != null && m_pConvertThread.IsAlive)
            {
                // Abort ends the worker so the form can close while thumbnails are still loading.
                m_pConvertThread.Abort();
            }

            // Save the window position
            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( @"Software\ExifChanger");
            if( regKey != null )
            {
                regKey.SetValue( "Language", m_nLanguage);
                regKey.SetValue( "Left",     m_normalLeft);
                regKey.SetValue( "Top",      m_normalTop);
                regKey.SetValue( "Width",    m_normalWidth);
                regKey.SetValue( "Height",   m_normalHeight);

                // A minimized window is saved as Normal, so the next start does not open
                // minimized.
                m_windowState = WindowState;
                if(m_windowState == FormWindowState.Minimized)
                    m_windowState = FormWindowState.Normal;

                regKey.SetValue( "WindowState", (int)m_windowState);

                regKey.Close( );
            }
		}

		/// <summary>
		/// Replaces the current set with the files chosen in the dialog, which allows several, and
		/// starts a fresh load.
		/// </summary>
		private void OnFileOpen(object sender, System.EventArgs e)
		{
			if( openFileDialog.ShowDialog().Equals(DialogResult.OK) ) 
            {
                // A load still running stops at its next file. Its Invoke calls need this thread,
                // so messages are handled while it is waited for.
                Thread pThread = m_pConvertThread;
                // Clearing the field before the wait makes the loader's identity check fail, so
                // the old loop stops at its next file.
                m_pConvertThread = null;
                while( pThread != null && !pThread.Join(50) )
                    Application.DoEvents( );

                // Refilled only after the old loader has ended, because that loader enumerates
                // this list.
                m_arFiles.Clear();

                foreach( string strFile in openFileDialog.FileNames)
                    m_arFiles.Add(strFile);

                // Disposes and removes each existing thumbnail. Index 0 is taken every time
                // because each removal shifts the rest down.
                while(panelPhotoThumbs.Controls.Count > 0)
                {
                    ThumbNail pThumb;
                    pThumb = panelPhotoThumbs.Controls[0] as ThumbNail;
                    pThumb.Dispose();
                    panelPhotoThumbs.Controls.Remove(pThumb);
                }

                // Each load gets a new thread, and LoadThumbnails clears m_pConvertThread when it
                // finishes.
                m_pConvertThread = new Thread( new ThreadStart(LoadThumbnails) );
                m_pConvertThread.Start();
            }
		}

        /// <summary>
        /// Follows the same steps as OnFileOpen, but the list is built from the files directly in
        /// the chosen folder; GetFiles without arguments does not look into subfolders.
        /// </summary>
        private void OnFolderOpen(object sender, System.EventArgs e)
        {
            if( folderBrowserDialog.ShowDialog().Equals(DialogResult.OK) ) 
            {
                string strPath = folderBrowserDialog.SelectedPath;
                string strType = "*.jpg;*.jpeg;*.jpe;*.jfif";
                DirectoryInfo di = new DirectoryInfo(strPath);
                // The folder is listed before waiting on a running load; only the list of paths is
                // rebuilt after the wait.
                FileInfo[] fi = di.GetFiles();

                Thread pThread = m_pConvertThread;
                m_pConvertThread = null;
                while( pThread != null && !pThread.Join(50) )
                    Application.DoEvents( );

                m_arFiles.Clear();

                foreach( FileInfo file in fi)
                {
                    strType = file.Extension;
                    strType = strType.ToLower( );
                    // The extension is compared in lower case, so "PHOTO.JPG" is kept, while a
                    // file with any other extension, or none, is skipped.
                    if( strType == ".jpg" || strType == ".jpeg" || strType == ".jpe" || strType == ".jfif" ) // Work only with jpeg files
                        m_arFiles.Add(file.FullName);
                }

                while(panelPhotoThumbs.Controls.Count > 0)
                {
                    ThumbNail pThumb;
                    pThumb = panelPhotoThumbs.Controls[0] as ThumbNail;
                    pThumb.Dispose();
                    panelPhotoThumbs.Controls.Remove(pThumb);
                }

                m_pConvertThread = new Thread( new ThreadStart(LoadThumbnails) );
                m_pConvertThread.Start();
            }
        }

		/// <summary>
		/// Clicking the column that is already sorted flips its order. Clicking another column
		/// sorts by that column in ascending order.
		/// </summary>
		private void OnColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Determine if clicked column is already the column that is being sorted.
			if ( e.Column == lvwColumnSorter.SortColumn )
			{
				// Reverse the current sort direction for this column.
				if (lvwColumnSorter.Order == SortOrder.Ascending)
				{
					lvwColumnSorter.Order = SortOrder.Descending;
				}
				else
				{
					lvwColumnSorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				lvwColumnSorter.SortColumn = e.Column;
				lvwColumnSorter.Order = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			listView.Sort();
		}

        /// <summary>
        /// Shows a PhotoTips window with the description that PhotoHelper returns for the property
        /// name of the selected row. The list allows only one selection, so the first selected item
        /// is the clicked row.
        /// </summary>
        private void OnRowClick(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = listView.SelectedItems;
            if( items.Count > 0 )
            {
                // The row's text is the property name used to look up its description.
                string strMessage = items[0].Text;
                // Surrounding spaces are trimmed so that only the bare name goes to the lookup.
                strMessage = strMessage.Trim( );
                strMessage = PhotoHelper.GetPropertyDescriptionFromName( strMessage );

                // A new tips window is created and shown for each click.
                PhotoTips tips = new PhotoTips();
                tips.SetTipText( strMessage );
                tips.Show();
            }
        }

		/// <summary>
		/// Body of the worker thread. For each path it builds a ThumbNail, places it in the grid
		/// and has the form's thread add it and advance the progress bar. After a short pause it
		/// resets the status bar and clears m_pConvertThread.
		/// </summary>
		private void LoadThumbnails()
		{
            // The panel and the status bar belong to the form's thread, so this worker changes
            // them through Invoke.
            Invoke( (MethodInvoker)delegate
            {
                // Panel layout stays suspended for the whole load and resumes in the final Invoke.
                panelPhotoThumbs.SuspendLayout( );
                if( 0 == m_nLanguage )
                {
                    statusBarInfoPane.Text = "Loading pictures ...";
                }
                else
                {
                    statusBarInfoPane.Text = "Загрузка изображений ...";
                }

                // Step is 100 divided by the file count in integer arithmetic: 3 files step by 33
                // and end at 99, more than 100 files step by 0, and an empty list also gets 0
                // instead of a division by zero.
                statusBarProgressPane.ProgressBar.Step = m_arFiles.Count > 0 ? 100 / m_arFiles.Count : 0;
            } );

            // -1 means the column count is not known yet; it is computed from the first thumbnail
            // that loads and kept for the rest of the run.
            int nNumColumns = -1;

            // The identity check runs before each file, so a thumbnail already being built is
            // finished before the loop stops.
            foreach( string strFile in m_arFiles)
            {
                // A new Open has cleared the field, and it waits for this load to end.
                if( m_pConvertThread != Thread.CurrentThread )
                    break;

                // A file whose ThumbNail constructor throws OutOfMemoryException is skipped and
                // gets no place in the grid; no other exception is caught here.
                ThumbNail thumbnail = null;
                try
                {
                    thumbnail = new ThumbNail(strFile);
                }
                catch( OutOfMemoryException )
                {
                    thumbnail = null;
                    continue;
                }

                if( nNumColumns < 0 )
                {
                    // Example: a 338-pixel panel and a 100-pixel thumbnail with margin 5 give
                    // 338/110 = 3 columns.
                    nNumColumns = panelPhotoThumbs.Width / (thumbnail.Width + 2*m_nMargin);
                }

                // The panel's control count serves as the index, and it grows only after the
                // Invoke below has added the previous thumbnail. The fourth file in a 3-column
                // grid (count 3) goes to column 0, row 1.
                thumbnail.Left = m_nMargin + ((thumbnail.Width + m_nMargin) * ( panelPhotoThumbs.Controls.Count % nNumColumns ));
                thumbnail.Top  = m_nMargin + ((thumbnail.Height + m_nMargin) * ( panelPhotoThumbs.Controls.Count / nNumColumns ));
                // Invoke waits until AddThumbNail has run on the form's thread, so the control
                // count that places the next file is already up to date.
                Invoke(m_DelegateAddThumbNail, new object[] {thumbnail});
                // PerformStep adds Step to Value, capped at Maximum, on the form's thread.
                Invoke( new MethodInvoker( statusBarProgressPane.ProgressBar.PerformStep ) );
            }

            // The half-second pause leaves the progress bar visible before it is reset.
            Thread.Sleep(500);
            Invoke( (MethodInvoker)delegate
            {
                if( 0 == m_nLanguage )
                {
                    statusBarInfoPane.Text = "Ready";
                }
                else
                {
                    statusBarInfoPane.Text = "Готов";
                }
                // Value goes back to 0 so the bar is empty between loads.
                statusBarProgressPane.ProgressBar.Value   = 0;

                panelPhotoThumbs.ResumeLayout( );
            } );

            // Clearing the field marks the load as finished for OnResize, OnClosing and the Open
            // handlers.
            m_pConvertThread = null;
		}




        /// <summary>
        /// Runs on the form's thread through m_DelegateAddThumbNail. Adding the control makes it
        /// visible and counted in panelPhotoThumbs.Controls, which the loader uses for placement.
        /// </summary>
        public void AddThumbNail(ThumbNail thumbnail) 
        {
            panelPhotoThumbs.Controls.Add(thumbnail);
        }
		
        /// <summary>
        /// Finds the thumbnail whose FilePath equals strPath and fills the list with one row per
        /// EXIF property that has a known name. It colours the caption by DateTimeDigitized, fits
        /// the columns to the row count and shows the file's three timestamps. If no thumbnail
        /// matches, nothing changes.
        /// </summary>
        private void DisplayImageProperties(string strPath)
        {
            int nNumThumbs = panelPhotoThumbs.Controls.Count;
            if( nNumThumbs > 0 )
            {
                for( int i=0; i<nNumThumbs; i++ )
                {
                    ThumbNail pThumb;
                    pThumb = panelPhotoThumbs.Controls[ i ] as ThumbNail;
                    if( pThumb.FilePath.Equals(strPath) )
                    {
                        // The ids of all properties the loaded image carries, in the order the
                        // image reports them.
                        int[]  PropertyIdList = pThumb.Image.PropertyIdList;
                        String strName = "";
                        String strValue = "";

                        // Old rows are cleared only once a matching thumbnail is found.
                        listView.Items.Clear( );
                        int    nWidth = listView.Width;

                        // Provisional widths; they are recalculated below once the number of rows
                        // is known.
                        columnHeaderTag.Width   = nWidth/3;
                        columnHeaderValue.Width = nWidth - columnHeaderTag.Width;

                        // The caption shows only the file name. SwitchLanguage leaves a caption
                        // alone once it is no longer the placeholder word.
                        labelPictureCaption.Text = Path.GetFileName( strPath );

                        for( int j=0; j<PropertyIdList.Length; j++)
                        {
                            // An exception while handling one property ends only that property:
                            // any row already added stays, and the loop moves on to the next id.
                            try
                            {
                                // An id with no known name gives an empty string, and no row is
                                // added for it.
                                strName = PhotoHelper.GetPropertyNameFromId( PropertyIdList[j] );

                                if( !strName.Equals("") )
                                {
                                    // Add row
                                    ListViewItem listViewItem = listView.Items.Add( strName );

                                    // Add subitem
                                    strValue = PhotoHelper.GetPropertyValue( pThumb.Image.GetPropertyItem(PropertyIdList[j]) );
                                    listViewItem.SubItems.Add( strValue );
                                    // DateTimeDigitized colours the caption red when its value's
                                    // first four characters, the year, are "0000", and green for
                                    // any other year.
                                    if( strName.Equals("DateTimeDigitized") )
                                    { 
                                        if( (strValue.Substring(0, 4)).Equals("0000") )
                                        {
                                            labelPictureCaption.ForeColor = Color.FromArgb(200, 0, 0);
                                        }
                                        else
                                        {
                                            labelPictureCaption.ForeColor = Color.FromArgb(0, 200, 0);
                                        }
                                    }
                                }
                            }
                            catch(System.Exception)
                            {
                            }

                        }

                        // The number of rows decides below whether a vertical scroll bar will take
                        // width from the Value column.
                        int nNumItems = listView.Items.Count;

                        if( nNumItems > 0 ) 
                        {
                            // Row height comes from the first row, and the rows overflow when
                            // count*(height+1) exceeds the client height. For example, 12 rows of
                            // 16 pixels need 204 pixels, more than a 200-pixel list, so the Value
                            // column also gives up the scroll bar width.
                            Rectangle rcItem = listView.GetItemRect(0);
                            int       nItemHeight = rcItem.Height;
                            Size      size = listView.ClientSize;
                            int       nListHeight = size.Height;

                            // Все элементы не умещаются в лист панели
                            if( nListHeight < (nItemHeight + 1) * nNumItems )
                            {
                                columnHeaderTag.Width   = nWidth/3;
                                columnHeaderValue.Width = nWidth - columnHeaderTag.Width - SystemInformation.VerticalScrollBarWidth - 2*SystemInformation.Border3DSize.Width;
                            }
                            else
                            {
                                columnHeaderTag.Width   = nWidth/3;
                                columnHeaderValue.Width = nWidth - columnHeaderTag.Width - 2*SystemInformation.Border3DSize.Width;
                            }
                        }
                        else
                        {
                            // With no rows, the columns are sized as for a list without a scroll
                            // bar.
                            columnHeaderTag.Width   = nWidth/3;
                            columnHeaderValue.Width = nWidth - columnHeaderTag.Width - 2*SystemInformation.Border3DSize.Width;
                        }

                        // These times come from the file system, not from EXIF. They are formatted
                        // as yyyy:MM:dd HH:mm:ss, the same shape as the picker's custom format,
                        // because the change commands take them as date text.
                        FileInfo file = new FileInfo(strPath);
                        DateTime dtCreationTime    = file.CreationTime;
                        DateTime dtLastAccessTime  = file.LastAccessTime;
                        DateTime dtLastWriteTime   = file.LastWriteTime;
                    
                        textCreation.Text    = String.Format("{0:yyyy}:{0:MM}:{0:dd} {0:HH}:{0:mm}:{0:ss}", dtCreationTime);
                        textLastWrite.Text   = String.Format("{0:yyyy}:{0:MM}:{0:dd} {0:HH}:{0:mm}:{0:ss}", dtLastWriteTime);
                        textLastAccess.Text  = String.Format("{0:yyyy}:{0:MM}:{0:dd} {0:HH}:{0:mm}:{0:ss}", dtLastAccessTime);

                        // Only the first thumbnail with a matching path is shown.
                        return;
                    }
                }
            }

        }

		/// <summary>
		/// Handles WM_COPYDATA, whose lParam points to a COPYDATASTRUCT. Its lpData is taken as the
		/// selected file's path, that picture is shown, and the insert, delete and update menus are
		/// enabled. Every message, this one included, then goes on to the base WndProc.
		/// </summary>
		[System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
		protected override void WndProc(ref Message m)
		{
            const int WM_COPYDATA = 0x004A;

            switch (m.Msg)
            {
                case WM_COPYDATA:
                    Win32.COPYDATASTRUCT cds =
                        (Win32.COPYDATASTRUCT)m.GetLParam(typeof(Win32.COPYDATASTRUCT));

                    // The path is stored before the empty check, so an empty lpData also sets
                    // m_strFilePath empty and makes the edit commands show their warning.
                    m_strFilePath = cds.lpData;

                    if( !m_strFilePath.Equals("") )
                    {
                        DisplayImageProperties( m_strFilePath );
                        // These three menus start disabled in InitializeComponent and are first
                        // enabled here.
                        menuFileInsert.Enabled = true;
                        menuFileDelete.Enabled = true;
                        menuFileUpdate.Enabled = true;
                    }
                    break;
            }

			base.WndProc (ref m);
		}

        /// <summary>
        /// Rewrites the EXIF dates of the selected picture with the chosen date text. The three tag
        /// flags and the backup flag go to UpdateDate, the file date is set as well when
        /// m_bUpdateFileDate is on, and the properties are then shown again.
        /// </summary>
        private void OnButtonChange(object sender, System.EventArgs e)
        {
            // An empty m_strFilePath means no picture has arrived through WndProc yet, so a
            // warning is shown and nothing is changed.
            if( labelPictureCaption.Equals("Picture") || m_strFilePath.Equals("") )
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please open and select the Picture first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Сначала откройте и выберите изображение", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return ;
            }

            // The date text comes from the checked radio button: one of the three file-time boxes,
            // already in yyyy:MM:dd HH:mm:ss form, or the picker's text in its custom format of
            // the same shape. With no button checked it stays empty, and the template warning
            // below is shown.
            string strDate = "";
            if( radioCreation.Checked )
            {
                strDate = textCreation.Text;
            }
            else if( radioLastWrite.Checked )
            {
                strDate = textLastWrite.Text;
            }
            else if( radioLastAccess.Checked )
            {
                strDate = textLastAccess.Text;
            }
            else if( radioCustomDate.Checked )
            {
                strDate = dateCustomTimePicker.Text;
            }

            if( !strDate.Equals("") )
            {
                int nNumThumbs = panelPhotoThumbs.Controls.Count;
                if( nNumThumbs > 0 )
                {
                    for( int i=0; i<nNumThumbs; i++ )
                    {
                        ThumbNail pThumb;
                        pThumb = panelPhotoThumbs.Controls[ i ] as ThumbNail;
                        if( pThumb.FilePath.Equals(m_strFilePath) )
                        {
                            // The EXIF tags are rewritten first; the file's own date is set
                            // afterwards, when that option is on.
                            pThumb.UpdateDate( strDate, m_bUseDateTimeCreated, m_bUseDateTimeOriginal, m_bUseDateTimeDigitized, m_bCreateBackups);
                            
                            if( m_bUpdateFileDate )
                            {
                                pThumb.UpdateFileDate( strDate );
                            }

                            // Redisplays from the file, so the list and the three time boxes show
                            // the values after the change.
                            DisplayImageProperties( m_strFilePath );
                            return;
                        }
                    }
                }
            }
            else
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please select the Date Template first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Выберите образец даты для замены", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Shows the options dialog and, on OK, rereads the five option values from the registry
        /// key that OnLoad uses. Unlike OnLoad, it sets each flag both ways, so a value of 1 or
        /// more turns an option back on. Cancel leaves the flags as they are.
        /// </summary>
        private void OnOptions(object sender, System.EventArgs e)
        {
            FormOptions pOptions = new FormOptions(m_nLanguage);

            if( pOptions.ShowDialog(this).Equals(DialogResult.OK) )
            {
                // Open registry
                RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( @"Software\ExifChanger" );
                // If the key is missing, the flags keep their current values.
                if( regKey != null )
                {
                    int nValue = 0;

                    nValue = (int)regKey.GetValue( "DTCreated", 1);
                    if( nValue < 1)
                    {
                        m_bUseDateTimeCreated = false;
                    }
                    else
                    {
                        m_bUseDateTimeCreated = true;
                    }

                    nValue = (int)regKey.GetValue( "DTDigitized", 1);
                    if( nValue < 1)
                    {
                        m_bUseDateTimeDigitized = false;
                    }
                    else
                    {
                        m_bUseDateTimeDigitized = true;
                    }

                    nValue = (int)regKey.GetValue( "DTOriginal", 1);
                    if( nValue < 1)
                    {
                        m_bUseDateTimeOriginal = false;
                    }
                    else
                    {
                        m_bUseDateTimeOriginal = true;
                    }

                    nValue = (int)regKey.GetValue( "FileDate", 1);
                    if( nValue < 1)
                    {
                        m_bUpdateFileDate = false;
                    }
                    else
                    {
                        m_bUpdateFileDate = true;
                    }

                    nValue = (int)regKey.GetValue( "Backups", 1);
                    if( nValue < 1)
                    {
                        m_bCreateBackups = false;
                    }
                    else
                    {
                        m_bCreateBackups = true;
                    }

                    regKey.Close( );
                }
            }

        }

        /// <summary>
        /// Sets only the file's own date from the chosen date text, leaving the EXIF tags alone. It
        /// reports success or failure from the bool that UpdateFileDate returns and redisplays the
        /// properties only on success.
        /// </summary>
        private void OnFileUpdate(object sender, System.EventArgs e)
        {
            if( labelPictureCaption.Equals("Picture") || m_strFilePath.Equals("") )
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please open and select the Picture first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Сначала откройте и выберите изображение", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return ;
            }

            string strDate = "";
            if( radioCreation.Checked )
            {
                strDate = textCreation.Text;
            }
            else if( radioLastWrite.Checked )
            {
                strDate = textLastWrite.Text;
            }
            else if( radioLastAccess.Checked )
            {
                strDate = textLastAccess.Text;
            }
            else if( radioCustomDate.Checked )
            {
                strDate = dateCustomTimePicker.Text;
            }

            if( !strDate.Equals("") )
            {
                int nNumThumbs = panelPhotoThumbs.Controls.Count;
                if( nNumThumbs > 0 )
                {
                    for( int i=0; i<nNumThumbs; i++ )
                    {
                        ThumbNail pThumb;
                        pThumb = panelPhotoThumbs.Controls[ i ] as ThumbNail;
                        if( pThumb.FilePath.Equals(m_strFilePath) )
                        {
                            if( pThumb.UpdateFileDate( strDate ) )
                            {
                                if( 0 == m_nLanguage )
                                {
                                    MessageBox.Show("File Date has been updated successfully", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    MessageBox.Show("Дата/время создания файла обновлены успешно", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                DisplayImageProperties( m_strFilePath );
                            }
                            else
                            {
                                if( 0 == m_nLanguage )
                                {
                                    MessageBox.Show("Cannot update File DateTime", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show("Невозможно обновить дата/время создания файла", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            return;
                        }
                    }
                }
            }
            else
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please select the Date Template first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Выберите образец даты для замены", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Shared by the three insert handlers. It takes the date from the checked source and asks
        /// the selected thumbnail to add tag nTagId with it, passing the backup flag and language,
        /// then redisplays. Its callers check for a selected picture before calling it.
        /// </summary>
        private void InsertDate(int nTagId)
        {
            string strDate = "";
            if( radioCreation.Checked )
            {
                strDate = textCreation.Text;
            }
            else if( radioLastWrite.Checked )
            {
                strDate = textLastWrite.Text;
            }
            else if( radioLastAccess.Checked )
            {
                strDate = textLastAccess.Text;
            }
            else if( radioCustomDate.Checked )
            {
                strDate = dateCustomTimePicker.Text;
            }

            if( !strDate.Equals("") )
            {
                int nNumThumbs = panelPhotoThumbs.Controls.Count;
                if( nNumThumbs > 0 )
                {
                    for( int i=0; i<nNumThumbs; i++ )
                    {
                        ThumbNail pThumb;
                        pThumb = panelPhotoThumbs.Controls[ i ] as ThumbNail;
                        if( pThumb.FilePath.Equals(m_strFilePath) )
                        {
                            pThumb.InsertDate( strDate, nTagId, m_bCreateBackups, m_nLanguage );
                            DisplayImageProperties( m_strFilePath );
                            return;
                        }
                    }
                }
            }
            else
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please select the Date Template first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Выберите образец даты для замены", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Asks the selected thumbnail to remove tag nTagId, passing the backup flag and language,
        /// then redisplays. Unlike the other commands, it needs no date source.
        /// </summary>
        private void DeleteDate(int nTagId)
        {
            if( labelPictureCaption.Equals("Picture") || m_strFilePath.Equals("") )
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please open and select the Picture first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Сначала откройте и выберите изображение", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return ;
            }

            int nNumThumbs = panelPhotoThumbs.Controls.Count;
            if( nNumThumbs > 0 )
            {
                for( int i=0; i<nNumThumbs; i++ )
                {
                    ThumbNail pThumb;
                    pThumb = panelPhotoThumbs.Controls[ i ] as ThumbNail;
                    if( pThumb.FilePath.Equals(m_strFilePath) )
                    {
                        pThumb.DeleteDate( nTagId, m_bCreateBackups, m_nLanguage );
                        DisplayImageProperties( m_strFilePath );
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Close raises Closing, so OnClosing stops a running load and saves the settings.
        /// </summary>
        private void OnFileExit(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Asks for confirmation, then inserts tag 0x0132, the EXIF DateTime tag. The two handlers
        /// below do the same for 0x9003 (DateTimeOriginal) and 0x9004 (DateTimeDigitized).
        /// </summary>
        private void OnInsertDTCreated(object sender, System.EventArgs e)
        {
            if( labelPictureCaption.Equals("Picture") || m_strFilePath.Equals("") )
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please open and select the Picture first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Сначала откройте и выберите изображение", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return ;
            }

            DialogResult result = DialogResult.No;
            if( 0 == m_nLanguage )
            {
                result = MessageBox.Show("Do you want to insert new DateTime property?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                result = MessageBox.Show("Вы хотите создать и добавить DateTime свойство?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if( result.Equals(DialogResult.Yes) )
            {
                InsertDate( 0x0132 );
            }
        }

        /// <summary>
        /// Same steps as OnInsertDTCreated, for tag 0x9003.
        /// </summary>
        private void OnInsertDTOriginal(object sender, System.EventArgs e)
        {
            if( labelPictureCaption.Equals("Picture") || m_strFilePath.Equals("") )
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please open and select the Picture first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Сначала откройте и выберите изображение", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return ;
            }

            DialogResult result = DialogResult.No;
            if( 0 == m_nLanguage )
            {
                result = MessageBox.Show("Do you want to insert new DateTimeOriginal property?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                result = MessageBox.Show("Вы хотите создать и добавить DateTimeOriginal свойство?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if( result.Equals(DialogResult.Yes) )
            {
                InsertDate( 0x9003 );
            }
        }

        /// <summary>
        /// Same steps as OnInsertDTCreated, for tag 0x9004.
        /// </summary>
        private void OnInsertDTDigitized(object sender, System.EventArgs e)
        {
            if( labelPictureCaption.Equals("Picture") || m_strFilePath.Equals("") )
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please open and select the Picture first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Сначала откройте и выберите изображение", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return ;
            }

            DialogResult result = DialogResult.No;
            if( 0 == m_nLanguage )
            {
                result = MessageBox.Show("Do you want to insert new DateTimeDigitized property?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                result = MessageBox.Show("Вы хотите создать и добавить DateTimeDigitized свойство?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if( result.Equals(DialogResult.Yes) )
            {
                InsertDate( 0x9004 );
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes tag 0x0132. The two handlers below remove 0x9003 and
        /// 0x9004 in the same way.
        /// </summary>
        private void OnDeleteDTCreated(object sender, System.EventArgs e)
        {
            if( labelPictureCaption.Equals("Picture") || m_strFilePath.Equals("") )
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please open and select the Picture first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Сначала откройте и выберите изображение", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return ;
            }

            DialogResult result = DialogResult.No;
            if( 0 == m_nLanguage )
            {
                result = MessageBox.Show("Do you want to delete DateTime property?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                result = MessageBox.Show("Вы хотите удалить DateTime свойство?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if( result.Equals(DialogResult.Yes) )
            {
                DeleteDate( 0x0132 );
            }
        }

        /// <summary>
        /// Same steps as OnDeleteDTCreated, for tag 0x9003.
        /// </summary>
        private void OnDeleteDTOriginal(object sender, System.EventArgs e)
        {
            if( labelPictureCaption.Equals("Picture") || m_strFilePath.Equals("") )
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please open and select the Picture first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Сначала откройте и выберите изображение", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return ;
            }

            DialogResult result = DialogResult.No;
            if( 0 == m_nLanguage )
            {
                result = MessageBox.Show("Do you want to delete DateTimeOriginal property?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                result = MessageBox.Show("Вы хотите удалить DateTimeOriginal свойство?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if( result.Equals(DialogResult.Yes) )
            {
                DeleteDate( 0x9003 );
            }
        }

        /// <summary>
        /// Same steps as OnDeleteDTCreated, for tag 0x9004.
        /// </summary>
        private void OnDeleteDTDigitized(object sender, System.EventArgs e)
        {
            if( labelPictureCaption.Equals("Picture") || m_strFilePath.Equals("") )
            {
                if( 0 == m_nLanguage )
                {
                    MessageBox.Show("Please open and select the Picture first", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Сначала откройте и выберите изображение", "EXIF Date Changer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return ;
            }

            DialogResult result = DialogResult.No;
            if( 0 == m_nLanguage )
            {
                result = MessageBox.Show("Do you want to delete DateTimeDigitized property?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                result = MessageBox.Show("Вы хотите удалить DateTimeDigitized свойство?", "EXIF Date Changer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if( result.Equals(DialogResult.Yes) )
            {
                DeleteDate( 0x9004 );
            }
        }

        /// <summary>
        /// Sets the language, checks this menu item and unchecks the other, then sets the control
        /// texts. The choice reaches the registry only when the form closes.
        /// </summary>
        private void OnLanguageEnglish(object sender, System.EventArgs e)
        {
            m_nLanguage = 0;
            menuLanguageEnglish.Checked = true;
            menuLanguageRussian.Checked = false;
            SwitchLanguage();
        }

        /// <summary>
        /// Russian counterpart of OnLanguageEnglish; any non-zero m_nLanguage selects the Russian
        /// texts.
        /// </summary>
        private void OnLanguageRussian(object sender, System.EventArgs e)
        {
            m_nLanguage = 1;
            menuLanguageEnglish.Checked = false;
            menuLanguageRussian.Checked = true;
            SwitchLanguage();
        }

        /// <summary>
        /// Shows the about dialog modally, passing the current language.
        /// </summary>
        private void OnHelpAbout(object sender, System.EventArgs e)
        {
            FormAbout pAbout = new FormAbout(m_nLanguage);
            pAbout.ShowDialog(this);
        }

        /// <summary>
        /// Sets the text of the menus, column headers, radio buttons and change button for
        /// m_nLanguage. The picture caption is swapped only while it still shows the placeholder
        /// word, so a file name shown there survives a language change.
        /// </summary>
        private void SwitchLanguage()
        {
            if( 0 == m_nLanguage )
            {
                menuFile.Text               = "File";
                menuFileOpen.Text           = "Open File";
                menuFileOpenFolder.Text     = "Open Folder";
                menuFileInsert.Text         = "Insert Tag";
                menuFileDelete.Text         = "Delete Tag";
                menuFileUpdate.Text         = "Update File Date";
                menuFileExit.Text           = "Exit";
                menuSettings.Text           = "Settings";
                menuOptions.Text            = "Options";
                menuLanguage.Text           = "Language";
                menuLanguageEnglish.Text    = "English";
                menuLanguageRussian.Text    = "Russian";

                menuHelp.Text               = "Help";
                menuHelpAbout.Text          = "About program";
                menuHelpManual.Text         = "Manual";


                columnHeaderTag.Text   = "  Property";
                columnHeaderValue.Text = "  Value";

                if(labelPictureCaption.Text.Equals("Изображение"))
                    labelPictureCaption.Text     = "Picture";

                radioCreation.Text     = "Creation Date";
                radioLastAccess.Text   = "Last Access Date";
                radioLastWrite.Text    = "Last Write Date";
                radioCustomDate.Text   = "Custom Date";

                buttonChange.Text      = "Change";
            }
            else
            {
                menuFile.Text               = "Файл";
                menuFileOpen.Text           = "Открыть файл";
                menuFileOpenFolder.Text     = "Открыть папку";
                menuFileInsert.Text         = "Добавить Тэг";
                menuFileDelete.Text         = "Удалить Тэг";
                menuFileUpdate.Text         = "Обновить Дату Файла";
                menuFileExit.Text           = "Выход";
                menuSettings.Text           = "Настройки";
                menuOptions.Text            = "Опции";
                menuLanguage.Text           = "Язык";
                menuLanguageEnglish.Text    = "Английский";
                menuLanguageRussian.Text    = "Русский";

                menuHelp.Text               = "Помощь";
                menuHelpAbout.Text          = "О программе";
                menuHelpManual.Text         = "Мануал";


                columnHeaderTag.Text   = "  Свойство";
                columnHeaderValue.Text = "  Значение";


                if(labelPictureCaption.Text.Equals("Picture"))
                    labelPictureCaption.Text     = "Изображение";

                radioCreation.Text     = "Дата Создания";
                radioLastAccess.Text   = "Дата Обращения";
                radioLastWrite.Text    = "Дата Записи";
                radioCustomDate.Text   = "Специальная";

                buttonChange.Text      = "Изменить Дату";
            }
        }

        /// <summary>
        /// Each OnSelect handler writes a hint for the highlighted menu item to the info panel and
        /// restarts the tip timer. Stopping first makes Start count the full 3 seconds again, so
        /// moving across items keeps the latest hint up.
        /// </summary>
        private void OnSelectFileOpen(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Opens an existing picture";
            }
            else
            {
                statusBarInfoPane.Text = "Открыть существующий файл";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Hint for Open Folder, with the same timer restart as OnSelectFileOpen.
        /// </summary>
        private void OnSelectFolderOpen(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Opens an existing folder with pictures";
            }
            else
            {
                statusBarInfoPane.Text = "Открыть папку с изображениями";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Hint for Update File Date, using the same timer pattern.
        /// </summary>
        private void OnSelectFileUpdate(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Updates the File DateTime value";
            }
            else
            {
                statusBarInfoPane.Text = "Обновить дату/время создания файла";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Hint for Options, using the same timer pattern.
        /// </summary>
        private void OnSelectOptions(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Selects an options";
            }
            else
            {
                statusBarInfoPane.Text = "Выбор опций";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Hint for Exit, using the same timer pattern.
        /// </summary>
        private void OnSelectExit(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Quits the application";
            }
            else
            {
                statusBarInfoPane.Text = "Выход из программы";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Hint for inserting DateTime; the Original and Digitized hints below follow the same
        /// pattern.
        /// </summary>
        private void OnSelectInsertDTCreated(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Inserts new DateTime image tag";
            }
            else
            {
                statusBarInfoPane.Text = "Создать и вставить новый DateTime тэг";
            }
            timerTips.Start();
        }

        private void OnSelectInsertDTOriginal(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Inserts new DateTimeOriginal image tag";
            }
            else
            {
                statusBarInfoPane.Text = "Создать и вставить новый DateTimeOriginal тэг";
            }
            timerTips.Start();
        }

        private void OnSelectInsertDTDigitized(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Inserts new DateTimeDigitized image tag";
            }
            else
            {
                statusBarInfoPane.Text = "Создать и вставить новый DateTimeDigitized тэг";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Hint for deleting DateTime; the Original and Digitized hints below follow the same
        /// pattern.
        /// </summary>
        private void OnSelectDeleteDTCreated(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Deletes the DateTime image tag";
            }
            else
            {
                statusBarInfoPane.Text = "Удалить DateTime тэг";
            }
            timerTips.Start();
        }

        private void OnSelectDeleteDTOriginal(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Deletes the DateTimeOriginal image tag";
            }
            else
            {
                statusBarInfoPane.Text = "Удалить DateTimeOriginal тэг";
            }
            timerTips.Start();
        }

        private void OnSelectDeleteDTDigitized(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Deletes the DateTimeDigitized image tag";
            }
            else
            {
                statusBarInfoPane.Text = "Удалить DateTimeDigitized тэг";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Hint for the Language submenu; the English and Russian items have no hint handler.
        /// </summary>
        private void OnSelectLanguage(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Selects an interface language";
            }
            else
            {
                statusBarInfoPane.Text = "Изменить язык интерфейса";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Hint for Manual, using the same timer pattern.
        /// </summary>
        private void OnSelectManual(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Opens the program manual";
            }
            else
            {
                statusBarInfoPane.Text = "Открыть интсрукцию пользователя";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Hint for About, using the same timer pattern.
        /// </summary>
        private void OnSelectAbout(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Displays the program information and copyright";
            }
            else
            {
                statusBarInfoPane.Text = "Отобразить информацию о программе";
            }
            timerTips.Start();
        }

        /// <summary>
        /// Fires once per hint: it stops itself and puts back the ready text in the current
        /// language.
        /// </summary>
        private void OnTimerTips(object sender, System.EventArgs e)
        {
            timerTips.Stop();
            if( 0 == m_nLanguage )
            {
                statusBarInfoPane.Text = "Ready";
            }
            else
            {
                statusBarInfoPane.Text = "Готов";
            }
        }

        /// <summary>
        /// Opens edc.chm from the folder of the running assembly's first module through the shell,
        /// which picks the program to open it by file type.
        /// </summary>
        private void OnHelp(object sender, System.EventArgs e)
        {
            try 
            {
                // The first module's FullyQualifiedName is the full path of the assembly file, and
                // the help file is looked for in its folder.
                Module[] aModules = Assembly.GetExecutingAssembly().GetModules();
                string strPath = Path.GetDirectoryName( aModules[0].FullyQualifiedName );

                // A trailing directory separator is added only when one is missing, so that
                // "edc.chm" is appended as a file name.
                if( strPath != "" && strPath[strPath.Length - 1] != Path.DirectorySeparatorChar ) 
                {
                    strPath += Path.DirectorySeparatorChar;
                }

                strPath += "edc.chm";
                Process.Start(strPath);

            } 
            catch(System.ComponentModel.Win32Exception ex )
            {
                // A Win32Exception whose ErrorCode is 0x80004005 has its message shown; other
                // Win32Exception codes give no message.
                if( ex.ErrorCode == unchecked((int)0x80004005) ) 
                {
                    MessageBox.Show(ex.Message);
                }
            } 
            catch(System.Exception ex) 
            {
                // Any other exception from finding or starting the help file has its message
                // shown.
                MessageBox.Show(ex.Message);
            }
        }


    }
}
