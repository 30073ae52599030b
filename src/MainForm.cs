/*
 * Runs the main window of an internet radio player, connecting preset buttons, a gzip-compressed
 * XML preset catalogue, a favorites menu and a record panel to a RadioBass player and a Record
 * object, and redrawing a spectrum image on every updateTimer tick. Loads started from the buttons
 * and menus run on a background thread kept in loadThread. Each of them aborts the previous thread
 * first, then loads or moves in the playlist and calls InitEQ to attach the equalizer to the new
 * stream handle. Favorites and catalogue items carry a two-string Tag of full name and URL, and
 * the context-menu handlers share the last right-clicked item through the static tsmi field.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.IO.Compression;
using System.Reflection;
using System.Xml;
using Webradio2.Fonts;
using Webradio2.Properties;
using Blue.Windows;

#endregion Using Directives


namespace Webradio2
{
	public class MainForm : Form
    {
        #region Declarations
        /// <summary>
        /// Caption used for the window title, the tray tooltip, the balloon title and the message
        /// boxes.
        /// </summary>
        private readonly String appText = Application.ProductName + " v." + Application.ProductVersion;
        private readonly StickyWindow stickyWindow;
        private readonly RadioBass radioBass = new RadioBass();
        private readonly SettingsIO settings = new SettingsIO();
	    private readonly FormEQ frmEQ = new FormEQ();
	    /// <summary>
	    /// Built in the constructor with this form passed in, so it can only be assigned after
	    /// InitializeComponent.
	    /// </summary>
	    private readonly Record record;
	    private readonly Image imgRecOn = Resources.player_record;
        private readonly Image imgRecOff = Resources.player_record_off;
        /// <summary>
        /// One-second timer whose ticks are counted in secondsPassed; it keeps the window on top
        /// for the first two ticks and then turns itself off.
        /// </summary>
        private readonly System.Windows.Forms.Timer hideBassTimer = new System.Windows.Forms.Timer();
		private int secondsPassed = 0;
		/// <summary>
		/// Width 506 shows the record panel and width 340 hides it; the height of 199 is the same
		/// for both.
		/// </summary>
		private readonly Size formMaxSize = new Size(506, 199);
		private readonly Size formMinSize = new Size(340, 199);
		/// <summary>
		/// Station and track text for the tray balloon, refreshed on each updateTimer tick while a
		/// stream exists.
		/// </summary>
		private string notifyText = String.Empty;
		/// <summary>
		/// Thread of the most recent load; every new load from a button or menu aborts it before
		/// replacing it.
		/// </summary>
		private Thread loadThread;
        private readonly ContextMenu preMenu;
        private readonly ContextMenu favMenu;
        /// <summary>
        /// Last item right-clicked in a catalogue or favorites drop-down, read by the add, remove
        /// and edit handlers; locals of the same name in Favorite_MouseEnter, ReadFavorites and
        /// SaveFavorites hide it and never change it.
        /// </summary>
        private static ToolStripMenuItem tsmi;
        /// <summary>
        /// Embedded font loaded in the constructor, used as the starting screen font, the Reset
        /// value and the fallback when ScreenFont is set to null.
        /// </summary>
        private readonly Font defaultFont = null;
		private Font screenFont = null;
        private Color screenFontColor = Color.White;
        private Color screenColor = Color.Black;
        private Color spectrumColor1 = Color.Lime;
        private Color spectrumColor2 = Color.Red;
        /// <summary>
        /// Name of the preset button last pressed with the right mouse button, or empty after any
        /// other press.
        /// </summary>
        private string buttClicked = String.Empty;
		private delegate void EnablePresetsDelegate();
        private static readonly RadioFont radioFont = new RadioFont();
	    #endregion
        
		/// <summary>
		/// Order matters here: context menus first, then the designer controls, then the player,
		/// then saved settings, and the preset catalogue last once a handle exists.
		/// </summary>
		public MainForm()
		{
		    // preMenu is shown on catalogue items and offers only adding to favorites; favMenu is
		    // shown on favorite items and offers removing and editing.
		    System.Windows.Forms.MenuItem[] preMenuItems = new MenuItem[1];

            // Create a ContextMenu object.
            preMenuItems[0] = new MenuItem("Add to favorites", new EventHandler(favoriteItem_Click));
            preMenu = new ContextMenu(preMenuItems);

            // Create a ContextMenu object.
            System.Windows.Forms.MenuItem[] favMenuItems = new MenuItem[2];
            favMenuItems[0] = new MenuItem("Remove", new EventHandler(favoriteDeleteItem_Click));
            favMenuItems[1] = new MenuItem("Edit", new EventHandler(favoriteEditItem_Click));
            favMenu = new ContextMenu(favMenuItems);

			// Every designer control used below is created here, so no control may be touched
			// before this call.
			InitializeComponent();
			// Mono's menu font is 11 pt, in which the menu no longer fits the window; Windows' is 9.
			if (Type.GetType("Mono.Runtime") != null)
				mainMenu.Font = Font;
		    record = new Record(this);
            
            // The ScreenFont setter falls back to defaultFont on null, so defaultFont is filled
            // before settings.ReadSettings runs further down.
            defaultFont = radioFont.GetMemFont(6);
            screenFont = defaultFont;
            
            stickyWindow = new StickyWindow(this) { StickOnMove = true, IsParent = true };
            // Opening a URL stays unavailable until hideBassTimer's third tick enables it.
            mnuOpenURL.Enabled = false;
            hideBassTimer.Interval = 1000;
			hideBassTimer.Tick += new EventHandler(hideBassTimer_Tick);
			TopMost = true;
		    // The player is initialised before its add-ons and before SetVolume, which applies the
		    // slider's level and returns the matching speaker image.
		    radioBass.InitBass();
			hideBassTimer.Enabled = true;
		    radioBass.InitAddons();
			pbVolume.Image = radioBass.SetVolume(tbVolume.Value);
			// The tray menu's mute item always shows the same image as pbVolume.
			toggleMuteToolStripMenuItem.Image = pbVolume.Image;
			updateTimer.Enabled = true;
			settings.ReadSettings(this);
			mnuPreset.Enabled = false;
			// The preset catalogue loads once the message loop runs, and mnuPreset is enabled again
			// through EnablePresets once it is done. It is built on the window's own thread: under
			// Mono a menu belongs to the thread that creates it and shows only from that thread.
			CreateHandle();
			BeginInvoke(new ThreadStart(GetPresets));
			// Favorites are read synchronously, unlike the catalogue.
			ReadFavorites();
		}

		/// <summary>
		/// Sizes are set here rather than in the designer, starting with the record panel closed;
		/// the designer's caption is replaced by appText.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
		    MaximumSize = formMaxSize;
		    MinimumSize = formMinSize;
		    Size = formMinSize;
			Text = appText;
		    notifyIcon1.Text = appText;
		    SetPresetButtons();
		}

		/// <summary>
		/// Runs on its own thread, started from hideBassTimer_Tick, so the request never blocks the
		/// window; the installed framework versions are sent as the fw query value.
		/// </summary>
		private static void CheckVersion()
		{
		    String fw = DotNetVersion.FrameworkVersions();
		    VersionChecker.CheckForNewVersion("http://www.radio-updates.example/version.aspx?fw=" + fw, "tinywebradio");
		}

		/// <summary>
		/// Trace from secondsPassed = 0: ticks one and two keep TopMost set and count to 2; tick
		/// three enables Open URL, drops TopMost, stops the timer and starts the version check, so
		/// this happens about three seconds after start.
		/// </summary>
		private void hideBassTimer_Tick(object sender, EventArgs e)
		{
			if (secondsPassed < 2)
			    TopMost = true;
			else
			{
			    mnuOpenURL.Enabled = true;
				TopMost = false;
				hideBassTimer.Enabled = false;
				Thread thCheckVersion = new Thread(new ThreadStart(MainForm.CheckVersion));
				thCheckVersion.Start();
			}
			secondsPassed++;
		}
		
		/// <summary>
		/// A button's Tag holds the Station that SetPresetButtons gave it; a button with no station
		/// has a null Tag and the click does nothing.
		/// </summary>
		private void buttStation_Click(object sender, EventArgs e)
		{
	        Object tag = ((Button) sender).Tag;
	        if (tag != null)
	        {
	            Station s = (Station) tag;
	            string url = s.Url;
	            if (loadThread != null) loadThread.Abort();
	            loadThread = new Thread(LoadStation);
	            loadThread.Start(url);
	        }
		}
				
		/// <summary>
		/// Redraws the visual on every tick, even with no stream; everything else runs only when
		/// GetStream is not -1.
		/// </summary>
		private void updateTimer_Tick(object sender, EventArgs e)
		{
			pbVis.Image = RadioVisuals.GetVisualImage(radioBass.GetStream, VisualStyle.SpectrumLine, pbVis.Size, radioBass.GetStreamPosition, radioBass.GetStationInfo, screenColor, spectrumColor1, spectrumColor2, screenFont, screenFontColor);
			string fullInfoText;
			if (radioBass.GetStream != -1)
			{
				fullInfoText = radioBass.GetStationInfo.Artist + " - " + radioBass.GetStationInfo.Title;
				lblPlaylistPos.Text = "Playing stream " + radioBass.GetPlaylistPos + " of " + radioBass.GetPlaylistLength;
                // Only a stream with a known length greater than zero can end; when its position
                // reaches that length the player moves to the next playlist entry here on the UI
                // thread, and the equalizer is bound again to the new handle.
                if (radioBass.GetStreamLength > 0)
				    if (radioBass.GetStreamPosition == radioBass.GetStreamLength)
				    {
				        radioBass.GotoNext();
				        InitEQ();
				    }
				notifyText = radioBass.GetStationInfo.Station + Environment.NewLine + fullInfoText;
				// While the menu item is checked, the current track is sent on every tick.
				if (mnuMSN.Checked)
				    MSN.SendMSNMessage(true, MSN.Category.Music, fullInfoText);
				
				if (record.Recording)
				{
					// The split option cannot change while recording; it is enabled again once
					// Recording turns false.
					if (cbSplitRecording.Enabled)
					{
						cbSplitRecording.Enabled = false;
					}
					pbRecord.Image = imgRecOn;
					// Split is called on every tick while splitting is checked, with the decision
					// left to Record.
					if (cbSplitRecording.Checked)
						record.Split(radioBass, cbSplitRecording.Checked);
				}
				else
				{
					// The image reference tells whether this tick is the first one after recording
					// stopped, so the controls are reset only once.
					if (pbRecord.Image == imgRecOn)
					{
						if (!cbSplitRecording.Enabled)
						{
							cbSplitRecording.Enabled = true;
						}
						pbRecord.Image = imgRecOff;
					}
				}
			}
			// Any status other than Playing clears the playlist text set above, and Loading then
			// replaces it with the loading position.
			if (radioBass.GetPlayerStatus != PlayerStatus.Playing)
				lblPlaylistPos.Text = string.Empty;
			if (radioBass.GetPlayerStatus == PlayerStatus.Loading)
			    lblPlaylistPos.Text = "Loading stream " + radioBass.GetPlaylistPos + " of " + radioBass.GetPlaylistLength;
		}

		private void tbVolume_ValueChanged(object sender, EventArgs e)
		{
		    pbVolume.Image = radioBass.SetVolume(tbVolume.Value);
			toggleMuteToolStripMenuItem.Image = pbVolume.Image;
		}

		private void pbVolume_Click(object sender, EventArgs e)
		{
			ToggleMute();
		}

		/// <summary>
		/// While muted the slider is disabled; unmuting reapplies the slider's value, so volume
		/// changes made before muting return.
		/// </summary>
		private void ToggleMute()
		{
		    radioBass.ToggleMute();
			if (radioBass.IsMuted)
			{
				tbVolume.Enabled = false;
				pbVolume.Image = Resources.audio_volume_muted;
				toggleMuteToolStripMenuItem.Image = pbVolume.Image;
			}
			else
			{
				tbVolume.Enabled = true;
				pbVolume.Image = radioBass.SetVolume(tbVolume.Value);
                toggleMuteToolStripMenuItem.Image = pbVolume.Image;
            }
		}

	    /// <summary>
	    /// Matches each stored station to a top-level button whose name starts with buttStation and
	    /// ends with the station's Position, for example Position 3 and buttStation3. Buttons that
	    /// no station matches keep whatever Tag they already had.
	    /// </summary>
	    private void SetPresetButtons()
		{
			Station[] stations = RadioStationsIO.ReadStations();
			for (int i=0; i<stations.Length; i++)
			{
				Button butt = null;
				foreach (Control c in Controls)
				{
					if (c.GetType() == typeof(Button))
					{
						if (c.Name.StartsWith("buttStation") && c.Name.EndsWith(stations[i].Position.ToString()))
							butt = (Button)c;
						
						if (butt != null)
						{
							butt.Tag = stations[i];
							toolTip1.SetToolTip(butt, stations[i].Name);
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the Presets menu from config\presets.xml.gz under the start-up folder, or from
		/// the gzip resource built into the assembly when that file is absent. It is called on the
		/// UI thread, from the constructor's BeginInvoke and again after a new list is created.
		/// Replacing the drop-down discards earlier items, so a reload does not duplicate them.
		/// </summary>
		private void GetPresets()
		{
			string presetFile = Application.StartupPath + @"\config\presets.xml.gz";
			mnuPreset.DropDown = new ToolStripDropDownMenu() { MaximumSize = new Size(300, 400) };
            Stream fileStream;
			if (File.Exists(presetFile))
			    fileStream = new FileStream(presetFile, FileMode.Open);
			else
				fileStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Webradio2.presets.xml.gz");
			// The file is closed also when the gzip or XML is malformed.
			try
			{
				// Decompress file stream
				GZipStream gzcompFileStream = new GZipStream(fileStream, CompressionMode.Decompress, false);
				// Read to XmlDocument
				XmlDocument fXmlDoc = new XmlDocument();
				// No resolver, so the XML loader does not fetch external DTDs or entities.
				fXmlDoc.XmlResolver = null;
				fXmlDoc.Load(gzcompFileStream);
				XmlNodeList genreNodes = fXmlDoc.GetElementsByTagName("genre");
				// A genre or station without a name attribute, or a station without an id, throws
				// here; the file is still closed, but EnablePresets is not reached and the menu
				// stays disabled.
				foreach (XmlNode genre in genreNodes)
				{
					string genreName = genre.Attributes.GetNamedItem("name").Value;
					ToolStripMenuItem genreItem = new ToolStripMenuItem(string.Empty)
					                              	{
					                              		DropDown = {MaximumSize = new Size(300, 400)},
					                              		Text = genreName
					                              	};
	                foreach (XmlNode station in genre)
					{
						ToolStripMenuItem stationItem = new ToolStripMenuItem(string.Empty);
						string stationName = station.Attributes.GetNamedItem("name").Value;
						// Menu text is cut to 50 characters, for example a 64-character name shows
						// its first 50, while Tag[0] keeps the full name for the tooltip and for
						// favorites.
						if (stationName.Length > 50)
						    stationItem.Text = stationName.Substring(0, 50);
						else
						    stationItem.Text = stationName;
					    // Each catalogue station is played through a Shoutcast playlist request
					    // built from its id attribute.
					    string urlString = "http://shoutcast.com/sbin/shoutcast-playlist.pls?rn="+station.Attributes.GetNamedItem("id").Value;
						stationItem.Tag = new[] {stationName, urlString};
						stationItem.MouseDown += new MouseEventHandler(presetItem_MouseDown);
						stationItem.MouseEnter += new EventHandler(Favorite_MouseEnter);
						stationItem.Click += new EventHandler(PresetItem_Click);
	                    if (!stationItem.Text.Equals(String.Empty) && stationItem.Tag != null)
						{
						    genreItem.DropDown.ContextMenu = preMenu;
							genreItem.DropDownItems.Add(stationItem);
						}
					}
					mnuPreset.DropDown.Items.Add(genreItem);
				}
			}
			finally
			{
				fileStream.Close();
			}
			// When this runs on the UI thread, Invoke calls EnablePresets straight away.
			this.Invoke(new EnablePresetsDelegate(EnablePresets));
		}

		private void EnablePresets()
		{
		    mnuPreset.Enabled = true;
		}

		/// <summary>
		/// Shared by catalogue items and favorites; Tag[1] is the URL.
		/// </summary>
		private void PresetItem_Click(object sender, EventArgs e)
		{
			if (loadThread != null)
                loadThread.Abort();
			String urlString = ((String[]) ((ToolStripMenuItem) sender).Tag)[1];
			loadThread = new Thread(LoadStation);
		    loadThread.Start(urlString);
		}

        /// <summary>
        /// Runs on loadThread: stops the current stream, opens the URL and binds the equalizer to
        /// the new handle.
        /// </summary>
        private void LoadStation(object o)
		{
			radioBass.Stop();
			radioBass.LoadStation(o.ToString());
			InitEQ();
		}

		/// <summary>
		/// Runs after every move that opens a new stream handle: LoadStation, Next, Previous and
		/// the automatic move at the end of a stream.
		/// </summary>
		private void InitEQ()
		{
			// frmEQ is bound to each new handle; when the equalizer is off, StopEQ follows at
			// once.
			if (radioBass.GetStream != -1)
			{
			    frmEQ.InitEQ(radioBass.GetStream);
                if (!frmEQ.EQRunning)
			        frmEQ.StopEQ();
			}
		}

		private void mnuPresetButtons_Click(object sender, EventArgs e)
		{
			Stations stationForm = new Stations();
			if (DialogResult.OK == stationForm.ShowDialog())
			{
				SetPresetButtons();
			}
		}

		/// <summary>
		/// Every shutdown step is wrapped so that a failure in any of them still reaches
		/// Environment.Exit, which ends the process and any load thread still running. The tray
		/// icon is hidden and disposed so it does not stay in the tray after exit.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				if (radioBass.GetPlayerStatus == PlayerStatus.Playing)
					radioBass.Stop();
                radioBass.FreeProxyPointer();
                if (notifyIcon1 != null)
                {
                    notifyIcon1.Visible = false;
                    notifyIcon1.Dispose();
                    notifyIcon1 = null;
                }
				settings.SaveSettings(this);
				MSN.SendMSNMessage(false, MSN.Category.Music, "");
			}catch
			{}
            Environment.Exit(0);
		}

		/// <summary>
		/// Both size limits are first widened to the full range so Size can change, then pinned to
		/// the new size so the user cannot resize the window by hand. Example: 340×199 becomes
		/// 506×199 with the panel open, and a second click goes back.
		/// </summary>
		private void buttExtend_Click(object sender, EventArgs e)
		{
		    MaximumSize = formMaxSize;
			MinimumSize = formMinSize;
			if (Size == formMinSize)
			{
				Size = formMaxSize;
				buttExtend.Image = Resources.go_first;
				toolTip1.SetToolTip(buttExtend, "Close record panel");
				
				lblEncoder.Text = string.Format("Encoder: {0}", new FormRecSettings(this).Encoder);
			}
			else
			{
				Size = formMinSize;
				buttExtend.Image = Resources.go_last;
				toolTip1.SetToolTip(buttExtend, "Open record panel");
			}
			MaximumSize = Size;
			MinimumSize = Size;
		}

		private void buttStopPlaying_Click(object sender, EventArgs e)
		{
			radioBass.Stop();
		}

		private void buttStartRecord_Click(object sender, EventArgs e)
		{
			// A handle of 0 or -1 counts as no stream.
			if (!record.Recording)
			{
				if (radioBass.GetStream != 0 && radioBass.GetStream != -1)
					record.Start(radioBass, cbSplitRecording.Checked);
				else
					MessageBox.Show("There is no stream to record.", appText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				MessageBox.Show("You are already recording this stream.", appText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void buttStopRecord_Click(object sender, EventArgs e)
		{
			record.Stop(radioBass.GetStream);
		}

		private void mnuRecording_Click(object sender, EventArgs e)
		{
			new FormRecSettings(this).ShowDialog();
		}

		#region Public interface
        
        /// <summary>
        /// Lets other forms update the encoder label shown in the record panel.
        /// </summary>
        public void SetEncoderLabel(String encoder)
		{
			lblEncoder.Text = string.Format("Encoder: {0}", encoder);
		}

		public bool MSNMenuItem
		{
			get {return mnuMSN.Checked;}
			set {mnuMSN.Checked = value;}
		}

		/// <summary>
		/// The EQ properties pass straight through to frmEQ.
		/// </summary>
		public bool EQOn
		{
			get
			{
				return frmEQ.EQRunning;
			}
			set
			{
                frmEQ.EQRunning = value;
			}
		}

		public float EQGain
		{
			get
			{
				return frmEQ.Gain;
			}
			set
			{
                frmEQ.Gain = value;
			}
		}

		public string EQvalues
		{
			get
			{
				return frmEQ.SettingsEQValues;
			}
			set
			{
                frmEQ.SettingsEQValues = value;
			}
		}

		#endregion Public interface

		/// <summary>
		/// Minimising hides the window and shows the tray icon; restoring goes through the icon's
		/// double-click or the Restore menu item.
		/// </summary>
		private void MainForm_Resize(object sender, EventArgs e)
		{
			// Under Mono, the Show() of a restore from the tray raises Resize while still minimised.
			if (Type.GetType("Mono.Runtime") != null && notifyIcon1.Visible)
				return;
			if (WindowState == FormWindowState.Minimized)
			{
				Hide();
				notifyIcon1.Visible = true;
			}
		}

		private void notifyIcon1_DoubleClick(object sender, EventArgs e)
		{
			// Show comes before the state change, because the window was hidden when it was
			// minimised.
			Show();
			WindowState = FormWindowState.Normal;
			notifyIcon1.Visible = false;
		}

		private void mnuAbout_Click(object sender, EventArgs e)
		{
			AboutBox aboutBox = new AboutBox(appText);
			aboutBox.ShowDialog();
		}

		private void mnuOpenURL_Click(object sender, EventArgs e)
		{
			OpenUrl openUrl = new OpenUrl();
			if (DialogResult.OK == openUrl.ShowDialog())
			{
			    if (loadThread != null)
                    loadThread.Abort();
			    loadThread = new Thread(LoadStation);
				loadThread.Start(openUrl.GetUrl);
			}
		}

		private void mnuEqualizer_Click(object sender, EventArgs e)
		{
		    // The equalizer window is placed directly under the main window each time it is
		    // toggled.
		    frmEQ.Location = new Point(Location.X, Location.Y + this.Height);
			if (!frmEQ.Visible)
				frmEQ.Show();
			else
				frmEQ.Hide();
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Show();
			WindowState = FormWindowState.Normal;
			notifyIcon1.Visible = false;
		}

		private void toggleMuteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToggleMute();
		}

		private void buttPrevious_Click(object sender, EventArgs e)
		{
			if (loadThread != null)
                loadThread.Abort();
			// Moving in the playlist opens a new stream handle, so it runs on loadThread and
			// rebinds the equalizer like LoadStation.
			loadThread = new Thread(delegate() { radioBass.GotoPrevious(); InitEQ(); });
			loadThread.Start();
		}

		private void buttNext_Click(object sender, EventArgs e)
		{
            if (loadThread != null)
                loadThread.Abort();
            loadThread = new Thread(delegate() { radioBass.GotoNext(); InitEQ(); });
            loadThread.Start();
		}
        
        /// <summary>
        /// Wired only to the designer's test1 item, which GetPresets removes when it replaces the
        /// Presets drop-down.
        /// </summary>
        private void presetItem_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                tsmi = (ToolStripMenuItem)sender;
            }
        }

        /// <summary>
        /// Records the item under the right mouse button before its context menu appears, so the
        /// add, remove and edit handlers know their target.
        /// </summary>
        private void presetItem_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                tsmi = (ToolStripMenuItem)sender;
                // Mono's drop-downs drop the ContextMenu given to them and close on a right click,
                // so there the menu of the item's drop-down is shown here.
                if (Type.GetType("Mono.Runtime") != null)
                    (tsmi.Owner == mnuFavorites.DropDown ? favMenu : preMenu).Show(this, PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// Opens the Favorites dialog with the full name and URL from the item's Tag; on OK the
        /// entry is stored and the whole favorites menu is rebuilt.
        /// </summary>
        private void favoriteItem_Click(object sender, EventArgs e)
        {
            if (tsmi != null)
            {
                string[] tag = (string[])(tsmi.Tag);
                string favName = tag[0];
                string urlString = tag[1];
                Favorites fav = new Favorites(favName, urlString);
                if (DialogResult.OK == fav.ShowDialog())
                {
                    FavoriteIO.AddFavorite(new Favorite() { Name = fav.GetName, Url = fav.GetUrl });
                    ReadFavorites();
                }
            }
        }

        /// <summary>
        /// Uses the player's original URL and station name, and works only while a stream is
        /// playing.
        /// </summary>
        private void AddCurrentFavorite_Click(object sender, EventArgs e)
        {
            if (radioBass.GetPlayerStatus == PlayerStatus.Playing)
            {
                string favName = radioBass.GetStationInfo.Station;
                string urlString = radioBass.GetOriginalUrl;
                Favorites fav = new Favorites(favName, urlString);
                if (DialogResult.OK == fav.ShowDialog())
                {
                    FavoriteIO.AddFavorite(new Favorite() { Name = fav.GetName, Url = fav.GetUrl });
                    ReadFavorites();
                }
            }
            else MessageBox.Show("No station is playing", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The menu is the source for saving: the item is removed from it first and then the
        /// remaining items are written.
        /// </summary>
        private void favoriteDeleteItem_Click(object sender, EventArgs e)
        {
            if (tsmi != null) 
            {
                mnuFavorites.DropDownItems.Remove(tsmi);
                SaveFavorites();
            }
        }
        
        /// <summary>
        /// Shows the full, untruncated name from Tag[0] as the tooltip.
        /// </summary>
        private void Favorite_MouseEnter(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem) sender;
            if (tsmi != null)
                tsmi.ToolTipText = ((String[]) tsmi.Tag)[0];
        }

		/// <summary>
		/// Unlike ReadFavorites, the new text is not cut to 50 characters until the menu is next
		/// rebuilt.
		/// </summary>
		private void favoriteEditItem_Click(object sender, EventArgs e)
        {
            if (tsmi != null)
            {
                string[] tag = (string[])(tsmi.Tag);
                string favName = tag[0];
                string urlString = tag[1];
                Favorites fav = new Favorites(favName, urlString);
                if (DialogResult.OK == fav.ShowDialog())
                {
                    tsmi.Text = fav.GetName;
                    tsmi.Tag = new[] { fav.GetName, fav.GetUrl };
                    SaveFavorites();
                }
            }
        }
        
		/// <summary>
		/// Replacing the drop-down drops the old items together with their handlers and attaches
		/// favMenu as its context menu. A favorite with an empty name gets no item, so it is also
		/// left out of the next SaveFavorites.
		/// </summary>
		private void ReadFavorites()
        {
            mnuFavorites.DropDownItems.Clear();
            mnuFavorites.DropDown = new ToolStripDropDownMenu() { MaximumSize = new Size(300, 300) };
            mnuFavorites.DropDown.ContextMenu = favMenu;
            toolTip1.SetToolTip(mnuFavorites.DropDown, "");
            foreach (Favorite f in FavoriteIO.ReadFavorites())
            {
                ToolStripMenuItem tsmi = new ToolStripMenuItem(string.Empty);
                string favName = f.Name;
                if (favName.Length > 50)
                    favName = favName.Substring(0, 50);
                tsmi.Text = favName;
                tsmi.Tag = new[] { f.Name, f.Url };
                tsmi.Click += new EventHandler(PresetItem_Click);
                tsmi.MouseEnter += new EventHandler(Favorite_MouseEnter);
                tsmi.MouseDown += new MouseEventHandler(presetItem_MouseDown);
                if (!tsmi.Text.Equals(String.Empty))
                    mnuFavorites.DropDown.Items.Add(tsmi);
            }
        }

        /// <summary>
        /// Writes the menu items in their display order, so every item in the favorites drop-down
        /// must carry a two-string Tag.
        /// </summary>
        private void SaveFavorites()
        {
            int count = mnuFavorites.DropDownItems.Count;
            var favs = new Favorite[count];
            for (int i = 0; i < count; i++)
            {
                ToolStripItem tsmi = mnuFavorites.DropDownItems[i];
                var fav = new Favorite();
                string[] tag = (string[]) (tsmi.Tag);
                fav.Name = tag[0];
                fav.Url = tag[1];
                favs[i] = fav;
            }
            
            FavoriteIO.SaveFavorites(favs);
        }
		#region Notify Icon
		private void notifyIcon1_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// ShowBalloonTip rejects empty text, so a single space stands in when nothing is
				// playing yet.
				if (notifyText.Equals(String.Empty))
					notifyText = " ";
				notifyIcon1.ShowBalloonTip(1000, appText, notifyText, ToolTipIcon.Info);
			}
		}
		#endregion
		/// <summary>
		/// On OK the catalogue is rebuilt at once on the UI thread.
		/// </summary>
		private void mnuCreateAListOfPresets_Click(object sender, EventArgs e)
		{
		    CreatePresetList presetList = new CreatePresetList();
			if (DialogResult.OK == presetList.ShowDialog())
			{
				GetPresets();
			}
		}

		/// <summary>
		/// The radio is muted while the recordings dialog is open, and the earlier state is
		/// restored afterwards: if it was not muted it is toggled back, and if it was already muted
		/// nothing changes.
		/// </summary>
		private void mnuMyRecordings_Click(object sender, EventArgs e)
		{
			bool wasMuted = radioBass.IsMuted;
			if (!radioBass.IsMuted)
				ToggleMute();
			FormRecSettings formRecSettings = new FormRecSettings(this);
			new Recordings(formRecSettings.RecordingFolder).ShowDialog();
			if (wasMuted != radioBass.IsMuted)
				ToggleMute();
		}

		private void mnuOpenRecordingFolder_Click(object sender, EventArgs e)
		{
			FormRecSettings frmRecSettings = new FormRecSettings(this);
			String saveDir = frmRecSettings.RecordingFolder;
			if (!Directory.Exists(saveDir))
				Directory.CreateDirectory(saveDir);
			// Mono's Process.Start tries to run a folder instead of opening it.
			if (Type.GetType("Mono.Runtime") != null)
				System.Diagnostics.Process.Start("xdg-open", "\"" + saveDir.Replace('\\', '/') + "\"");
			else
				System.Diagnostics.Process.Start(saveDir);
		}

		private void mnuProxy_Click(object sender, EventArgs e)
		{
			new FormProxy().ShowDialog();
		}

		#region Public interface
		public Font GetDefaultFont
		{
			get {return defaultFont;}
		}
		public Font ScreenFont
		{
			get
			{
				return screenFont;
			}
			// Null falls back to defaultFont through this same setter.
			set
			{
				if (value != null)
					screenFont = value;
				else
					ScreenFont = defaultFont;
			}
		}
		public Color ScreenFontColor
		{
			get
			{
				return screenFontColor;
			}
			set { screenFontColor = value; }
		}
		public Color ScreenColor
		{
			get
			{
				return screenColor;
			}
			set { screenColor = value; }
		}
		public Color SpectrumColor1
		{
			get { return spectrumColor1;}
			set
			{
				spectrumColor1 = value;
			}
		}
		public Color SpectrumColor2
		{
			get { return spectrumColor2;}
			set { spectrumColor2 = value; }
		}
		#endregion Public interface

		/// <summary>
		/// New values are drawn on the next updateTimer tick.
		/// </summary>
		private void mnuScreenSettingsSet_Click(object sender, EventArgs e)
		{
			ScreenSettings screenSettings = new ScreenSettings(screenFont, screenFontColor, screenColor, spectrumColor1, spectrumColor2);
			if (DialogResult.OK == screenSettings.ShowDialog())
			{
				screenFont = screenSettings.ScreenFont;
				screenFontColor = screenSettings.ScreenFontColor;
				screenColor = screenSettings.BackgroundColor;
				spectrumColor1 = screenSettings.SpectrumColor1;
				spectrumColor2 = screenSettings.SpectrumColor2;
			}
		}

		/// <summary>
		/// Restores the same values the fields start with.
		/// </summary>
		private void mnuScreenSettingsReset_Click(object sender, EventArgs e)
		{
			screenFont = defaultFont;
			ScreenFontColor = Color.White;
			screenColor = Color.Black;
			spectrumColor1 = Color.Lime;
			spectrumColor2 = Color.Red;
		}

		/// <summary>
		/// Cleared on every press so that a left click never leaves an old name for the context
		/// menu to use.
		/// </summary>
		private void buttStation_MouseDown(object sender, MouseEventArgs e)
		{
			buttClicked = String.Empty;
			if (e.Button == MouseButtons.Right)
			{
				buttClicked = ((Button)sender).Name;
			}
		}

		/// <summary>
		/// Maps the right-clicked button's name to slot 1 to 6, hands the current station to the
		/// Stations form for that slot, then reloads the button tags; with no right-clicked button
		/// nothing happens.
		/// </summary>
		private void tsmi_addToPresetButtons_Click(object sender, EventArgs e)
		{
			if (radioBass.GetPlayerStatus == PlayerStatus.Playing)
			{
				if (!String.IsNullOrEmpty(buttClicked))
				{
					Stations stationForm = new Stations();
					Station s = new Station();
					s.Name = radioBass.GetStationInfo.Station;
					s.Url = radioBass.GetOriginalUrl;
					switch (buttClicked)
					{
						case "buttStation1":
							stationForm.SetStation(1, s);
							break;
						case "buttStation2":
							stationForm.SetStation(2, s);
							break;
						case "buttStation3":
							stationForm.SetStation(3, s);
							break;
						case "buttStation4":
							stationForm.SetStation(4, s);
							break;
						case "buttStation5":
							stationForm.SetStation(5, s);
							break;
						case "buttStation6":
							stationForm.SetStation(6, s);
							break;
					}
					SetPresetButtons();
				}
			}
			else
				MessageBox.Show("No station is playing", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private Button buttStation6;
		private Button buttStation5;
		private Button buttStation4;
		private Button buttStation3;
		private Button buttStation2;
		private Button buttStation1;
		private PictureBox pbVis;
		private System.Windows.Forms.Timer updateTimer;
		private PictureBox pbVolume;
		private Webradio2.Equalizer.EQSlider tbVolume;
		private ToolTip toolTip1;
		private MenuStrip mainMenu;
		private ToolStripMenuItem mnuPreset;
		private ToolStripMenuItem testToolStripMenuItem;
		private ToolStripMenuItem test1ToolStripMenuItem;
		private ToolStripMenuItem mnuSettings;
		private ToolStripMenuItem mnuPresetButtons;
		private Button buttExtend;
		private GroupBox groupBox1;
		private CheckBox cbSplitRecording;
		private PictureBox pbRecord;
		private Button buttStartRecord;
		private Button buttStopRecord;
		private Button buttStopPlaying;
		private ToolStripMenuItem mnuRecording;
		private ToolStripMenuItem mnuMSN;
		private NotifyIcon notifyIcon1;
		private ContextMenuStrip notifyMenu;
		private ToolStripMenuItem toggleMuteToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem restoreToolStripMenuItem;
		private ToolStripMenuItem closeToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem mnuAbout;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem mnuOpenURL;
		private ToolStripMenuItem mnuEqualizer;
		private Button buttPrevious;
		private Button buttNext;
		private ToolStripStatusLabel lblPlaylistPos;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel lblUrl;
		private ContextMenuStrip presetMenu;
		private ToolStripMenuItem presetmenuToolStripMenuItem;
		private ToolStripMenuItem subitemToolStripMenuItem;
		private ToolStripMenuItem mnuFavorites;
		private ToolStripMenuItem mnuCreateAListOfPresets;
		private ToolStripMenuItem addCurrentStationToolStripMenuItem;
		private Label lblEncoder;
		private ToolStripMenuItem mnuView;
		private ToolStripMenuItem mnuMyRecordings;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem mnuOpenRecordingFolder;
		private ToolStripMenuItem mnuProxy;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem mnuScreenSettings;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem mnuScreenSettingsSet;
		private ToolStripMenuItem mnuScreenSettingsReset;
		private ContextMenuStrip cms_addToPresetButtons;
		private ToolStripMenuItem tsmi_addToPresetButtons;

		/// <summary>
		/// Disposes the timers, tooltip, tray icon and menus that the designer registered in
		/// components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls and wires their events. The six station buttons share
		/// buttStation_Click, buttStation_MouseDown and the cms_addToPresetButtons context menu,
		/// and the Test and Presetmenu items are placeholders.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			updateTimer = new System.Windows.Forms.Timer(components);
			toolTip1 = new ToolTip(components);
			cbSplitRecording = new CheckBox();
			buttStartRecord = new Button();
			buttStopRecord = new Button();
			lblEncoder = new Label();
			pbVolume = new PictureBox();
			pbRecord = new PictureBox();
			buttNext = new Button();
			buttPrevious = new Button();
			buttExtend = new Button();
			buttStopPlaying = new Button();
			mainMenu = new MenuStrip();
			fileToolStripMenuItem = new ToolStripMenuItem();
			mnuOpenURL = new ToolStripMenuItem();
			mnuView = new ToolStripMenuItem();
			mnuEqualizer = new ToolStripMenuItem();
			mnuMyRecordings = new ToolStripMenuItem();
			mnuPreset = new ToolStripMenuItem();
			testToolStripMenuItem = new ToolStripMenuItem();
			test1ToolStripMenuItem = new ToolStripMenuItem();
			mnuFavorites = new ToolStripMenuItem();
			mnuSettings = new ToolStripMenuItem();
			addCurrentStationToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator2 = new ToolStripSeparator();
			mnuPresetButtons = new ToolStripMenuItem();
			mnuCreateAListOfPresets = new ToolStripMenuItem();
			toolStripSeparator3 = new ToolStripSeparator();
			mnuProxy = new ToolStripMenuItem();
			toolStripSeparator5 = new ToolStripSeparator();
			mnuRecording = new ToolStripMenuItem();
			mnuOpenRecordingFolder = new ToolStripMenuItem();
			toolStripSeparator4 = new ToolStripSeparator();
			mnuScreenSettings = new ToolStripMenuItem();
			mnuScreenSettingsSet = new ToolStripMenuItem();
			mnuScreenSettingsReset = new ToolStripMenuItem();
			toolStripSeparator6 = new ToolStripSeparator();
			mnuMSN = new ToolStripMenuItem();
			helpToolStripMenuItem = new ToolStripMenuItem();
			mnuAbout = new ToolStripMenuItem();
			groupBox1 = new GroupBox();
			notifyIcon1 = new NotifyIcon(components);
			notifyMenu = new ContextMenuStrip(components);
			toggleMuteToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator1 = new ToolStripSeparator();
			restoreToolStripMenuItem = new ToolStripMenuItem();
			closeToolStripMenuItem = new ToolStripMenuItem();
			lblPlaylistPos = new ToolStripStatusLabel();
			statusStrip1 = new StatusStrip();
			lblUrl = new ToolStripStatusLabel();
			presetMenu = new ContextMenuStrip(components);
			presetmenuToolStripMenuItem = new ToolStripMenuItem();
			subitemToolStripMenuItem = new ToolStripMenuItem();
			buttStation3 = new Button();
			buttStation6 = new Button();
			pbVis = new PictureBox();
			buttStation5 = new Button();
			buttStation4 = new Button();
			buttStation2 = new Button();
			buttStation1 = new Button();
			tbVolume = new Webradio2.Equalizer.EQSlider();
			cms_addToPresetButtons = new ContextMenuStrip(components);
			tsmi_addToPresetButtons = new ToolStripMenuItem();
			((ISupportInitialize)pbVolume).BeginInit();
			((ISupportInitialize)pbRecord).BeginInit();
			mainMenu.SuspendLayout();
			groupBox1.SuspendLayout();
			notifyMenu.SuspendLayout();
			statusStrip1.SuspendLayout();
			presetMenu.SuspendLayout();
			((ISupportInitialize)pbVis).BeginInit();
			cms_addToPresetButtons.SuspendLayout();
			SuspendLayout();
			// 
			// updateTimer
			// 
			updateTimer.Tick += new EventHandler(updateTimer_Tick);
			// 
			// cbSplitRecording
			// 
			cbSplitRecording.AutoSize = true;
			cbSplitRecording.Location = new Point(9, 46);
			cbSplitRecording.Name = "cbSplitRecording";
			cbSplitRecording.Size = new Size(125, 17);
			cbSplitRecording.TabIndex = 24;
			cbSplitRecording.Text = "Automatic streamsplit";
			toolTip1.SetToolTip(cbSplitRecording, "Split file when songtitle changes");
			cbSplitRecording.UseVisualStyleBackColor = true;
			// 
			// buttStartRecord
			// 
			buttStartRecord.BackColor = SystemColors.Control;
			buttStartRecord.ForeColor = Color.Black;
			buttStartRecord.Location = new Point(36, 18);
			buttStartRecord.Name = "buttStartRecord";
			buttStartRecord.Size = new Size(46, 21);
			buttStartRecord.TabIndex = 21;
			buttStartRecord.Text = "Start";
			toolTip1.SetToolTip(buttStartRecord, "Start recording");
			buttStartRecord.UseVisualStyleBackColor = true;
			buttStartRecord.Click += new EventHandler(buttStartRecord_Click);
			// 
			// buttStopRecord
			// 
			buttStopRecord.BackColor = SystemColors.Control;
			buttStopRecord.ForeColor = Color.Black;
			buttStopRecord.Location = new Point(88, 18);
			buttStopRecord.Name = "buttStopRecord";
			buttStopRecord.Size = new Size(46, 21);
			buttStopRecord.TabIndex = 22;
			buttStopRecord.Text = "Stop";
			toolTip1.SetToolTip(buttStopRecord, "Stop recording");
			buttStopRecord.UseVisualStyleBackColor = true;
			buttStopRecord.Click += new EventHandler(buttStopRecord_Click);
			// 
			// lblEncoder
			// 
			lblEncoder.AutoSize = true;
			lblEncoder.Location = new Point(6, 70);
			lblEncoder.Name = "lblEncoder";
			lblEncoder.Size = new Size(50, 13);
			lblEncoder.TabIndex = 25;
			lblEncoder.Text = "Encoder:";
			toolTip1.SetToolTip(lblEncoder, "This is the encoder you are using");
			// 
			// pbVolume
			// 
			pbVolume.Image = Resources.audio_volume_medium;
			pbVolume.Location = new Point(300, 27);
			pbVolume.Name = "pbVolume";
			pbVolume.Size = new Size(22, 22);
			pbVolume.TabIndex = 38;
			pbVolume.TabStop = false;
			toolTip1.SetToolTip(pbVolume, "Mute/Unmute sound");
			pbVolume.Click += new EventHandler(pbVolume_Click);
			// 
			// pbRecord
			// 
			pbRecord.Image = Resources.player_record_off;
			pbRecord.Location = new Point(3, 18);
			pbRecord.Name = "pbRecord";
			pbRecord.Size = new Size(24, 22);
			pbRecord.TabIndex = 23;
			pbRecord.TabStop = false;
			toolTip1.SetToolTip(pbRecord, "Status of recording\r\nRed if you are recording");
			// 
			// buttNext
			// 
			buttNext.BackColor = SystemColors.Control;
			buttNext.ForeColor = Color.Black;
			buttNext.Image = Resources.forward;
			buttNext.Location = new Point(260, 116);
			buttNext.Name = "buttNext";
			buttNext.Size = new Size(25, 25);
			buttNext.TabIndex = 45;
			toolTip1.SetToolTip(buttNext, "Go to next stream in this stations playlist");
			buttNext.UseVisualStyleBackColor = true;
			buttNext.Click += new EventHandler(buttNext_Click);
			// 
			// buttPrevious
			// 
			buttPrevious.BackColor = SystemColors.Control;
			buttPrevious.ForeColor = Color.Black;
			buttPrevious.Image = Resources.back;
			buttPrevious.Location = new Point(198, 116);
			buttPrevious.Name = "buttPrevious";
			buttPrevious.Size = new Size(25, 25);
			buttPrevious.TabIndex = 44;
			toolTip1.SetToolTip(buttPrevious, "Go to previous stream in this stations playlist");
			buttPrevious.UseVisualStyleBackColor = true;
			buttPrevious.Click += new EventHandler(buttPrevious_Click);
			// 
			// buttExtend
			// 
			buttExtend.BackColor = SystemColors.Control;
			buttExtend.ForeColor = Color.Black;
			buttExtend.Image = Resources.go_last;
			buttExtend.Location = new Point(297, 116);
			buttExtend.Name = "buttExtend";
			buttExtend.Size = new Size(25, 25);
			buttExtend.TabIndex = 41;
			toolTip1.SetToolTip(buttExtend, "Open record panel");
			buttExtend.UseVisualStyleBackColor = true;
			buttExtend.Click += new EventHandler(buttExtend_Click);
			// 
			// buttStopPlaying
			// 
			buttStopPlaying.BackColor = SystemColors.Control;
			buttStopPlaying.ForeColor = Color.Black;
			buttStopPlaying.Image = Resources.gtk_stop;
			buttStopPlaying.ImageAlign = ContentAlignment.TopLeft;
			buttStopPlaying.Location = new Point(229, 116);
			buttStopPlaying.Name = "buttStopPlaying";
			buttStopPlaying.Size = new Size(25, 25);
			buttStopPlaying.TabIndex = 43;
			toolTip1.SetToolTip(buttStopPlaying, "Stop playing");
			buttStopPlaying.UseVisualStyleBackColor = true;
			buttStopPlaying.Click += new EventHandler(buttStopPlaying_Click);
			// 
			// mainMenu
			// 
			mainMenu.Items.AddRange(new ToolStripItem[] {
				fileToolStripMenuItem,
				mnuView,
				mnuPreset,
				mnuFavorites,
				mnuSettings,
				helpToolStripMenuItem});
			mainMenu.Location = new Point(0, 0);
			mainMenu.Name = "mainMenu";
			mainMenu.Size = new Size(331, 24);
			mainMenu.TabIndex = 40;
			mainMenu.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				mnuOpenURL});
			fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			fileToolStripMenuItem.Size = new Size(35, 20);
			fileToolStripMenuItem.Text = "File";
			// 
			// mnuOpenURL
			// 
			mnuOpenURL.Name = "mnuOpenURL";
			mnuOpenURL.ShortcutKeys = Keys.Control | Keys.O;
			mnuOpenURL.Size = new Size(173, 22);
			mnuOpenURL.Text = "Open URL";
			mnuOpenURL.ToolTipText = "Open an URL";
			mnuOpenURL.Click += new EventHandler(mnuOpenURL_Click);
			// 
			// mnuView
			// 
			mnuView.DropDownItems.AddRange(new ToolStripItem[] {
				mnuEqualizer,
				mnuMyRecordings});
			mnuView.Name = "mnuView";
			mnuView.Size = new Size(41, 20);
			mnuView.Tag = "";
			mnuView.Text = "View";
			// 
			// mnuEqualizer
			// 
			mnuEqualizer.Name = "mnuEqualizer";
			mnuEqualizer.Size = new Size(152, 22);
			mnuEqualizer.Text = "Equalizer";
			mnuEqualizer.ToolTipText = "Display equalizer";
			mnuEqualizer.Click += new EventHandler(mnuEqualizer_Click);
			// 
			// mnuMyRecordings
			// 
			mnuMyRecordings.Name = "mnuMyRecordings";
			mnuMyRecordings.Size = new Size(152, 22);
			mnuMyRecordings.Text = "My recordings";
			mnuMyRecordings.ToolTipText = "Display your recordings";
			mnuMyRecordings.Click += new EventHandler(mnuMyRecordings_Click);
			// 
			// mnuPreset
			// 
			mnuPreset.DropDownItems.AddRange(new ToolStripItem[] {
				testToolStripMenuItem});
			mnuPreset.Name = "mnuPreset";
			mnuPreset.Size = new Size(55, 20);
			mnuPreset.Text = "Presets";
			// 
			// testToolStripMenuItem
			// 
			testToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				test1ToolStripMenuItem});
			testToolStripMenuItem.Name = "testToolStripMenuItem";
			testToolStripMenuItem.Size = new Size(106, 22);
			testToolStripMenuItem.Text = "Test";
			// 
			// test1ToolStripMenuItem
			// 
			test1ToolStripMenuItem.Name = "test1ToolStripMenuItem";
			test1ToolStripMenuItem.Size = new Size(110, 22);
			test1ToolStripMenuItem.Text = "test1";
			test1ToolStripMenuItem.MouseUp += new MouseEventHandler(presetItem_MouseUp);
			// 
			// mnuFavorites
			// 
			mnuFavorites.Name = "mnuFavorites";
			mnuFavorites.Size = new Size(64, 20);
			mnuFavorites.Text = "Favorites";
			// 
			// mnuSettings
			// 
			mnuSettings.DropDownItems.AddRange(new ToolStripItem[] {
				addCurrentStationToolStripMenuItem,
				toolStripSeparator2,
				mnuPresetButtons,
				mnuCreateAListOfPresets,
				toolStripSeparator3,
				mnuProxy,
				toolStripSeparator5,
				mnuRecording,
				mnuOpenRecordingFolder,
				toolStripSeparator4,
				mnuScreenSettings,
				toolStripSeparator6,
				mnuMSN});
			mnuSettings.Name = "mnuSettings";
			mnuSettings.Size = new Size(58, 20);
			mnuSettings.Text = "Settings";
			// 
			// addCurrentStationToolStripMenuItem
			// 
			addCurrentStationToolStripMenuItem.Name = "addCurrentStationToolStripMenuItem";
			addCurrentStationToolStripMenuItem.Size = new Size(316, 22);
			addCurrentStationToolStripMenuItem.Text = "Add current station to favorites";
			addCurrentStationToolStripMenuItem.ToolTipText = "Add the station currently playing to favorites";
			addCurrentStationToolStripMenuItem.Click += new EventHandler(AddCurrentFavorite_Click);
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new Size(313, 6);
			// 
			// mnuPresetButtons
			// 
			mnuPresetButtons.Name = "mnuPresetButtons";
			mnuPresetButtons.Size = new Size(316, 22);
			mnuPresetButtons.Text = "Preset buttons";
			mnuPresetButtons.ToolTipText = "Manage the preset buttons";
			mnuPresetButtons.Click += new EventHandler(mnuPresetButtons_Click);
			// 
			// mnuCreateAListOfPresets
			// 
			mnuCreateAListOfPresets.Name = "mnuCreateAListOfPresets";
			mnuCreateAListOfPresets.Size = new Size(316, 22);
			mnuCreateAListOfPresets.Text = "Create a list of presets";
			mnuCreateAListOfPresets.ToolTipText = "Create your own preset list";
			mnuCreateAListOfPresets.Click += new EventHandler(mnuCreateAListOfPresets_Click);
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new Size(313, 6);
			// 
			// mnuProxy
			// 
			mnuProxy.Name = "mnuProxy";
			mnuProxy.Size = new Size(316, 22);
			mnuProxy.Text = "Proxy";
			mnuProxy.Click += new EventHandler(mnuProxy_Click);
			// 
			// toolStripSeparator5
			// 
			toolStripSeparator5.Name = "toolStripSeparator5";
			toolStripSeparator5.Size = new Size(313, 6);
			// 
			// mnuRecording
			// 
			mnuRecording.Name = "mnuRecording";
			mnuRecording.Size = new Size(316, 22);
			mnuRecording.Text = "Recording";
			mnuRecording.ToolTipText = "Record settings";
			mnuRecording.Click += new EventHandler(mnuRecording_Click);
			// 
			// mnuOpenRecordingFolder
			// 
			mnuOpenRecordingFolder.Name = "mnuOpenRecordingFolder";
			mnuOpenRecordingFolder.Size = new Size(316, 22);
			mnuOpenRecordingFolder.Text = "Open recording folder";
			mnuOpenRecordingFolder.Click += new EventHandler(mnuOpenRecordingFolder_Click);
			// 
			// toolStripSeparator4
			// 
			toolStripSeparator4.Name = "toolStripSeparator4";
			toolStripSeparator4.Size = new Size(313, 6);
			// 
			// mnuScreenSettings
			// 
			mnuScreenSettings.DropDownItems.AddRange(new ToolStripItem[] {
				mnuScreenSettingsSet,
				mnuScreenSettingsReset});
			mnuScreenSettings.Name = "mnuScreenSettings";
			mnuScreenSettings.Size = new Size(316, 22);
			mnuScreenSettings.Text = "Screen settings";
			// 
			// mnuScreenSettingsSet
			// 
			mnuScreenSettingsSet.Name = "mnuScreenSettingsSet";
			mnuScreenSettingsSet.Size = new Size(113, 22);
			mnuScreenSettingsSet.Text = "Set";
			mnuScreenSettingsSet.Click += new EventHandler(mnuScreenSettingsSet_Click);
			// 
			// mnuScreenSettingsReset
			// 
			mnuScreenSettingsReset.Name = "mnuScreenSettingsReset";
			mnuScreenSettingsReset.Size = new Size(113, 22);
			mnuScreenSettingsReset.Text = "Reset";
			mnuScreenSettingsReset.Click += new EventHandler(mnuScreenSettingsReset_Click);
			// 
			// toolStripSeparator6
			// 
			toolStripSeparator6.Name = "toolStripSeparator6";
			toolStripSeparator6.Size = new Size(313, 6);
			// 
			// mnuMSN
			// 
			mnuMSN.CheckOnClick = true;
			mnuMSN.Name = "mnuMSN";
			mnuMSN.Size = new Size(316, 22);
			mnuMSN.Text = "Display \"What I'm listening to\" in Live Messenger";
			mnuMSN.ToolTipText = "You have to activate this in Live Messenger";
			// 
			// helpToolStripMenuItem
			// 
			helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				mnuAbout});
			helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			helpToolStripMenuItem.Size = new Size(40, 20);
			helpToolStripMenuItem.Text = "Help";
			// 
			// mnuAbout
			// 
			mnuAbout.Image = Resources.dialog_information;
			mnuAbout.Name = "mnuAbout";
			mnuAbout.Size = new Size(114, 22);
			mnuAbout.Text = "About";
			mnuAbout.ToolTipText = "About TinyWebRadio";
			mnuAbout.Click += new EventHandler(mnuAbout_Click);
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(lblEncoder);
			groupBox1.Controls.Add(cbSplitRecording);
			groupBox1.Controls.Add(pbRecord);
			groupBox1.Controls.Add(buttStartRecord);
			groupBox1.Controls.Add(buttStopRecord);
			groupBox1.Location = new Point(344, 27);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(145, 97);
			groupBox1.TabIndex = 42;
			groupBox1.TabStop = false;
			groupBox1.Text = "Record stream";
			// 
			// notifyIcon1
			// 
			notifyIcon1.ContextMenuStrip = notifyMenu;
			notifyIcon1.Icon = (Icon)resources.GetObject("notifyIcon1.Icon");
			notifyIcon1.Text = "notifyIcon1";
			notifyIcon1.DoubleClick += new EventHandler(notifyIcon1_DoubleClick);
			notifyIcon1.MouseUp += new MouseEventHandler(notifyIcon1_MouseUp);
			// 
			// notifyMenu
			// 
			notifyMenu.Items.AddRange(new ToolStripItem[] {
				toggleMuteToolStripMenuItem,
				toolStripSeparator1,
				restoreToolStripMenuItem,
				closeToolStripMenuItem});
			notifyMenu.Name = "notifyMenu";
			notifyMenu.Size = new Size(145, 76);
			// 
			// toggleMuteToolStripMenuItem
			// 
			toggleMuteToolStripMenuItem.Name = "toggleMuteToolStripMenuItem";
			toggleMuteToolStripMenuItem.Size = new Size(144, 22);
			toggleMuteToolStripMenuItem.Text = "Toggle mute";
			toggleMuteToolStripMenuItem.Click += new EventHandler(toggleMuteToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(141, 6);
			// 
			// restoreToolStripMenuItem
			// 
			restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
			restoreToolStripMenuItem.Size = new Size(144, 22);
			restoreToolStripMenuItem.Text = "Restore";
			restoreToolStripMenuItem.Click += new EventHandler(restoreToolStripMenuItem_Click);
			// 
			// closeToolStripMenuItem
			// 
			closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			closeToolStripMenuItem.Size = new Size(144, 22);
			closeToolStripMenuItem.Text = "Close";
			closeToolStripMenuItem.Click += new EventHandler(closeToolStripMenuItem_Click);
			// 
			// lblPlaylistPos
			// 
			lblPlaylistPos.BorderStyle = Border3DStyle.Sunken;
			lblPlaylistPos.Name = "lblPlaylistPos";
			lblPlaylistPos.Size = new Size(0, 17);
			// 
			// statusStrip1
			// 
			statusStrip1.Items.AddRange(new ToolStripItem[] {
				lblPlaylistPos,
				lblUrl});
			statusStrip1.Location = new Point(0, 145);
			statusStrip1.Name = "statusStrip1";
			statusStrip1.Size = new Size(331, 22);
			statusStrip1.SizingGrip = false;
			statusStrip1.TabIndex = 46;
			statusStrip1.Text = "statusStrip1";
			// 
			// lblUrl
			// 
			lblUrl.Name = "lblUrl";
			lblUrl.Size = new Size(0, 17);
			// 
			// presetMenu
			// 
			presetMenu.Items.AddRange(new ToolStripItem[] {
				presetmenuToolStripMenuItem});
			presetMenu.Name = "presetMenu";
			presetMenu.Size = new Size(143, 26);
			// 
			// presetmenuToolStripMenuItem
			// 
			presetmenuToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				subitemToolStripMenuItem});
			presetmenuToolStripMenuItem.Name = "presetmenuToolStripMenuItem";
			presetmenuToolStripMenuItem.Size = new Size(142, 22);
			presetmenuToolStripMenuItem.Text = "Presetmenu";
			// 
			// subitemToolStripMenuItem
			// 
			subitemToolStripMenuItem.Name = "subitemToolStripMenuItem";
			subitemToolStripMenuItem.Size = new Size(122, 22);
			subitemToolStripMenuItem.Text = "subitem";
			// 
			// buttStation3
			// 
			buttStation3.BackColor = SystemColors.Control;
			buttStation3.ContextMenuStrip = cms_addToPresetButtons;
			buttStation3.ForeColor = Color.Black;
			buttStation3.Image = Resources.glass_numbers_3;
			buttStation3.ImageAlign = ContentAlignment.TopLeft;
			buttStation3.Location = new Point(74, 116);
			buttStation3.Name = "buttStation3";
			buttStation3.Size = new Size(25, 25);
			buttStation3.TabIndex = 16;
			buttStation3.UseVisualStyleBackColor = true;
			buttStation3.Click += new EventHandler(buttStation_Click);
			buttStation3.MouseDown += new MouseEventHandler(buttStation_MouseDown);
			// 
			// buttStation6
			// 
			buttStation6.BackColor = SystemColors.Control;
			buttStation6.ContextMenuStrip = cms_addToPresetButtons;
			buttStation6.ForeColor = Color.Black;
			buttStation6.Image = Resources.glass_numbers_6;
			buttStation6.ImageAlign = ContentAlignment.TopLeft;
			buttStation6.Location = new Point(167, 116);
			buttStation6.Name = "buttStation6";
			buttStation6.Size = new Size(25, 25);
			buttStation6.TabIndex = 19;
			buttStation6.UseVisualStyleBackColor = true;
			buttStation6.Click += new EventHandler(buttStation_Click);
			buttStation6.MouseDown += new MouseEventHandler(buttStation_MouseDown);
			// 
			// pbVis
			// 
			pbVis.Location = new Point(10, 25);
			pbVis.Name = "pbVis";
			pbVis.Size = new Size(278, 88);
			pbVis.TabIndex = 32;
			pbVis.TabStop = false;
			// 
			// buttStation5
			// 
			buttStation5.BackColor = SystemColors.Control;
			buttStation5.ContextMenuStrip = cms_addToPresetButtons;
			buttStation5.ForeColor = Color.Black;
			buttStation5.Image = Resources.glass_numbers_5;
			buttStation5.ImageAlign = ContentAlignment.TopLeft;
			buttStation5.Location = new Point(136, 116);
			buttStation5.Name = "buttStation5";
			buttStation5.Size = new Size(25, 25);
			buttStation5.TabIndex = 18;
			buttStation5.UseVisualStyleBackColor = true;
			buttStation5.Click += new EventHandler(buttStation_Click);
			buttStation5.MouseDown += new MouseEventHandler(buttStation_MouseDown);
			// 
			// buttStation4
			// 
			buttStation4.BackColor = SystemColors.Control;
			buttStation4.ContextMenuStrip = cms_addToPresetButtons;
			buttStation4.ForeColor = Color.Black;
			buttStation4.Image = Resources.glass_numbers_4;
			buttStation4.ImageAlign = ContentAlignment.TopLeft;
			buttStation4.Location = new Point(105, 116);
			buttStation4.Name = "buttStation4";
			buttStation4.Size = new Size(25, 25);
			buttStation4.TabIndex = 17;
			buttStation4.UseVisualStyleBackColor = true;
			buttStation4.Click += new EventHandler(buttStation_Click);
			buttStation4.MouseDown += new MouseEventHandler(buttStation_MouseDown);
			// 
			// buttStation2
			// 
			buttStation2.BackColor = SystemColors.Control;
			buttStation2.ContextMenuStrip = cms_addToPresetButtons;
			buttStation2.ForeColor = Color.Black;
			buttStation2.Image = Resources.glass_numbers_2;
			buttStation2.ImageAlign = ContentAlignment.TopLeft;
			buttStation2.Location = new Point(43, 116);
			buttStation2.Name = "buttStation2";
			buttStation2.Size = new Size(25, 25);
			buttStation2.TabIndex = 15;
			buttStation2.UseVisualStyleBackColor = true;
			buttStation2.Click += new EventHandler(buttStation_Click);
			buttStation2.MouseDown += new MouseEventHandler(buttStation_MouseDown);
			// 
			// buttStation1
			// 
			buttStation1.BackColor = SystemColors.Control;
			buttStation1.ContextMenuStrip = cms_addToPresetButtons;
			buttStation1.ForeColor = Color.Black;
			buttStation1.Image = Resources.glass_numbers_1;
			buttStation1.ImageAlign = ContentAlignment.TopLeft;
			buttStation1.Location = new Point(12, 116);
			buttStation1.Name = "buttStation1";
			buttStation1.Size = new Size(25, 25);
			buttStation1.TabIndex = 14;
			buttStation1.TextImageRelation = TextImageRelation.ImageAboveText;
			buttStation1.UseVisualStyleBackColor = false;
			buttStation1.Click += new EventHandler(buttStation_Click);
			buttStation1.MouseDown += new MouseEventHandler(buttStation_MouseDown);
			// 
			// tbVolume
			// 
			tbVolume.BarWidth = 8;
			tbVolume.Location = new Point(299, 51);
			tbVolume.Name = "tbVolume";
			tbVolume.ShowProgress = false;
			tbVolume.Size = new Size(20, 59);
			tbVolume.TabIndex = 39;
			tbVolume.ValueChanged += new EventHandler(tbVolume_ValueChanged);
			// 
			// cms_addToPresetButtons
			// 
			cms_addToPresetButtons.Items.AddRange(new ToolStripItem[] {
				tsmi_addToPresetButtons});
			cms_addToPresetButtons.Name = "cms_addToPresetButtons";
			cms_addToPresetButtons.Size = new Size(261, 26);
			// 
			// tsmi_addToPresetButtons
			// 
			tsmi_addToPresetButtons.Name = "tsmi_addToPresetButtons";
			tsmi_addToPresetButtons.Size = new Size(260, 22);
			tsmi_addToPresetButtons.Text = "Add current station to preset button";
			tsmi_addToPresetButtons.Click += new EventHandler(tsmi_addToPresetButtons_Click);
			// 
			// MainForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(331, 167);
			Controls.Add(statusStrip1);
			Controls.Add(pbVolume);
			Controls.Add(groupBox1);
			Controls.Add(buttNext);
			Controls.Add(buttPrevious);
			Controls.Add(tbVolume);
			Controls.Add(buttStation3);
			Controls.Add(buttExtend);
			Controls.Add(buttStopPlaying);
			Controls.Add(mainMenu);
			Controls.Add(buttStation6);
			Controls.Add(pbVis);
			Controls.Add(buttStation5);
			Controls.Add(buttStation4);
			Controls.Add(buttStation2);
			Controls.Add(buttStation1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MainMenuStrip = mainMenu;
			MaximizeBox = false;
			Name = "MainForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Form1";
			Resize += new EventHandler(MainForm_Resize);
			FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
			Load += new EventHandler(MainForm_Load);
			((ISupportInitialize)pbVolume).EndInit();
			((ISupportInitialize)pbRecord).EndInit();
			mainMenu.ResumeLayout(false);
			mainMenu.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			notifyMenu.ResumeLayout(false);
			statusStrip1.ResumeLayout(false);
			statusStrip1.PerformLayout();
			presetMenu.ResumeLayout(false);
			((ISupportInitialize)pbVis).EndInit();
			cms_addToPresetButtons.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
