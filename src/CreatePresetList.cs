/*
 * Lets the user pick radio genres and a bitrate range, then builds a gzip-compressed preset file
 * of stations for those genres. On load a worker thread fetches the genre list from SCReaper, adds
 * each genre to the list view and checks those named in genres.xml. OK starts a second worker that
 * writes presets.xml, saves the checked genres to genres.xml on a third thread, and compresses the
 * result into presets.xml.gz. While a worker runs, the buttons, list, combo boxes and the window's
 * close item are disabled, and every change to a control goes through Invoke. If the build fails,
 * the previous gz file is restored from a .bak copy or from the resource embedded in the assembly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Webradio2 {
    public class CreatePresetList : Form {
        /// <summary>
        /// Each delegate wraps one UI-updating method so the worker threads can pass it to Invoke
        /// and have it run on the form's thread.
        /// </summary>
        private delegate void AddGenreDelegate(string genre);
        private delegate void UpdateStatusDelegate(string status);
        private delegate void EnableDisableControlDelegate(Control control, bool enabled);
        private delegate void CheckGenreDelegate(ListViewItem item);
        private delegate void FormCloseButtonDelegate(bool enabled);

        /// <summary>
        /// Win32 system-menu command for the close item and the flag that grays a menu item, used
        /// by FormCloseButton through EnableMenuItem.
        /// </summary>
        private const int SC_CLOSE = 0xF060;
        private const int MF_GRAYED = 0x0001;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32.dll")]
        private static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);

        private ListView lvGenres;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lblStatus;
        private Button buttOk;
        private Button buttCancel;
        private ComboBox cbMaxBitrate;
        private Label label1;
        private Label label2;
        private ComboBox cbMinBitrate;

        /// <summary>
        /// Holds whichever worker runs now: GetGenres after load, BuildPresetList after OK.
        /// </summary>
        private Thread workingThread;
        private Thread saveSettingsThread;

        /// <summary>
        /// Kept as a field so the catch block in BuildPresetList can close the preset writer after
        /// a failure.
        /// </summary>
        private XmlTextWriter writer;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region InitializeComponent
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreatePresetList));
            this.lvGenres = new System.Windows.Forms.ListView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.buttOk = new System.Windows.Forms.Button();
            this.buttCancel = new System.Windows.Forms.Button();
            this.cbMaxBitrate = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbMinBitrate = new System.Windows.Forms.ComboBox();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvGenres
            // 
            this.lvGenres.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvGenres.CheckBoxes = true;
            this.lvGenres.Location = new System.Drawing.Point(12, 12);
            this.lvGenres.Name = "lvGenres";
            this.lvGenres.Size = new System.Drawing.Size(463, 222);
            this.lvGenres.TabIndex = 0;
            this.lvGenres.UseCompatibleStateImageBehavior = false;
            this.lvGenres.View = System.Windows.Forms.View.List;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 295);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(487, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // buttOk
            // 
            this.buttOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttOk.Location = new System.Drawing.Point(319, 267);
            this.buttOk.Name = "buttOk";
            this.buttOk.Size = new System.Drawing.Size(75, 23);
            this.buttOk.TabIndex = 2;
            this.buttOk.Text = "OK";
            this.buttOk.UseVisualStyleBackColor = true;
            this.buttOk.Click += new System.EventHandler(this.buttOk_Click);
            // 
            // buttCancel
            // 
            this.buttCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttCancel.Location = new System.Drawing.Point(400, 267);
            this.buttCancel.Name = "buttCancel";
            this.buttCancel.Size = new System.Drawing.Size(75, 23);
            this.buttCancel.TabIndex = 3;
            this.buttCancel.Text = "Cancel";
            this.buttCancel.UseVisualStyleBackColor = true;
            this.buttCancel.Click += new System.EventHandler(this.buttCancel_Click);
            // 
            // cbMaxBitrate
            // 
            this.cbMaxBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMaxBitrate.FormattingEnabled = true;
            this.cbMaxBitrate.Items.AddRange(new object[] {
            "32",
            "40",
            "48",
            "56",
            "64",
            "80",
            "96",
            "112",
            "128",
            "144",
            "160",
            "192",
            "224",
            "256",
            "320"});
            this.cbMaxBitrate.Location = new System.Drawing.Point(104, 267);
            this.cbMaxBitrate.Name = "cbMaxBitrate";
            this.cbMaxBitrate.Size = new System.Drawing.Size(80, 21);
            this.cbMaxBitrate.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 270);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Maximum bitrate:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 243);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Minimum bitrate:";
            // 
            // cbMinBitrate
            // 
            this.cbMinBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMinBitrate.FormattingEnabled = true;
            this.cbMinBitrate.Items.AddRange(new object[] {
            "32",
            "40",
            "48",
            "56",
            "64",
            "80",
            "96",
            "112",
            "128",
            "144",
            "160",
            "192",
            "224",
            "256",
            "320"});
            this.cbMinBitrate.Location = new System.Drawing.Point(104, 240);
            this.cbMinBitrate.Name = "cbMinBitrate";
            this.cbMinBitrate.Size = new System.Drawing.Size(80, 21);
            this.cbMinBitrate.TabIndex = 6;
            // 
            // CreatePresetList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(487, 317);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbMinBitrate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbMaxBitrate);
            this.Controls.Add(this.buttCancel);
            this.Controls.Add(this.buttOk);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lvGenres);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreatePresetList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create a list of presets";
            this.Load += new System.EventHandler(this.CreatePresetList_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// All three files live in the config folder beside the executable; the plain presets.xml
        /// exists only while a list is being built.
        /// </summary>
        private readonly string presetFile =
            System.Windows.Forms.Application.StartupPath + "\\config\\presets.xml";
        private readonly string presetFileGz =
            System.Windows.Forms.Application.StartupPath + "\\config\\presets.xml.gz";
        private readonly string settingFile =
            System.Windows.Forms.Application.StartupPath + "\\config\\genres.xml";

        private Fonts.RadioFont radioFont = new Fonts.RadioFont();

        private void SetFont() {
            Font = radioFont.GetMemFont(8);
        }

        public CreatePresetList() {
            // Runs before InitializeComponent so the controls added there inherit the form's font.
            SetFont();
            InitializeComponent();
            // With the cross-thread check off, the workers read lvGenres.CheckedItems and the
            // combo box text directly; writes to controls still go through Invoke.
            CheckForIllegalCrossThreadCalls = false;
            // Index 14 is "320" and index 0 is "32", so by default the range spans every listed
            // bitrate.
            cbMaxBitrate.SelectedIndex = 14;
            cbMinBitrate.SelectedIndex = 0;
        }

        private void CreatePresetList_Load(object sender, EventArgs e) {
            // The download runs off the UI thread so the dialog can paint and show progress
            // meanwhile.
            workingThread = new Thread(new ThreadStart(GetGenres));
            workingThread.Start();
        }

        private void GetGenres() {
            DisableControls();
            UpdateStatusDelegate usd =
                new UpdateStatusDelegate(UpdateStatus);
            // Invoke blocks until the UI thread has run the delegate, so each status and list
            // change is done before the worker goes on.
            Invoke(usd, new object[] { "Downloading genres" });
            string[] genres = SCReaper.GetGenres(false);
            //get genres from settings file
            string[] settingsGenres = ReadPresetSettings();

            // A null genre list leaves the list view empty and goes straight to Idle.
            if(genres != null) {
                for(int i = 0; i < genres.Length; i++) {
                    UpdateStatusDelegate usd2 =
                        new UpdateStatusDelegate(UpdateStatus);
                    // i is zero-based here, so the first of 20 genres shows as "Adding genre 0 of
                    // 20".
                    Invoke(usd2, new object[] { "Adding genre " + i + " of " + genres.Length });
                    AddGenreDelegate agd =
                        new AddGenreDelegate(AddGenre);
                    Invoke(agd, new object[] { genres[i] });
                    // Items[i] is the item just added, since the list starts empty on load and
                    // genres are added in order; a null settings list checks nothing.
                    if(TestGenre(settingsGenres, genres[i])) {
                        CheckGenreDelegate cgd =
                            new CheckGenreDelegate(CheckGenre);
                        Invoke(cgd, new object[] { lvGenres.Items[i] });
                    }
                }
            }
            usd = new UpdateStatusDelegate(UpdateStatus);
            Invoke(usd, new object[] { "Idle" });
            // Re-enabling also makes the close item and Cancel usable again, both turned off while
            // the worker runs.
            EnableControls();
        }

        private void AddGenre(string genre) {
            lvGenres.Items.Add(genre);
        }

        private void UpdateStatus(string status) {
            lblStatus.Text = status;
        }

        private void FormCloseButton(bool enabled) {
            // The enable branch passes SC_CLOSE as the flags; its MF_GRAYED bit is clear, so the
            // item becomes enabled again. Both calls look the item up by command, since the
            // by-position flag is not set.
            if(enabled)
                EnableMenuItem(GetSystemMenu(Handle, false), SC_CLOSE, SC_CLOSE);
            else
                EnableMenuItem(GetSystemMenu(Handle, false), SC_CLOSE, MF_GRAYED);
        }

        private void EnableDisableControl(Control control, bool enabled) {
            control.Enabled = enabled;
        }

        private void CheckGenre(ListViewItem item) {
            item.Checked = true;
        }

        /// <summary>
        /// Called from worker threads; each control change is marshalled with its own Invoke, in
        /// the same order DisableControls turns them off.
        /// </summary>
        private void EnableControls() {
            EnableDisableControlDelegate edcd =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd, new object[] { buttOk, true });
            EnableDisableControlDelegate edcd2 =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd2, new object[] { buttCancel, true });
            FormCloseButtonDelegate fcbd = 
                new FormCloseButtonDelegate(FormCloseButton);
            Invoke(fcbd, new object[] { true });
            EnableDisableControlDelegate edcd3 =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd3, new object[] { lvGenres, true });
            EnableDisableControlDelegate edcd4 =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd4, new object[] { cbMaxBitrate, true });
            EnableDisableControlDelegate edcd5 =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd5, new object[] { cbMinBitrate, true });
        }

        /// <summary>
        /// Runs first in each worker, so OK, Cancel and the close item cannot be used while that
        /// worker runs.
        /// </summary>
        private void DisableControls() {
            EnableDisableControlDelegate edcd =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd, new object[] { buttOk, false });
            EnableDisableControlDelegate edcd2 =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd2, new object[] { buttCancel, false });
            FormCloseButtonDelegate fcbd =
                new FormCloseButtonDelegate(FormCloseButton);
            Invoke(fcbd, new object[] { false });
            EnableDisableControlDelegate edcd3 =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd3, new object[] { lvGenres, false });
            EnableDisableControlDelegate edcd4 =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd4, new object[] { cbMaxBitrate, false });
            EnableDisableControlDelegate edcd5 =
                new EnableDisableControlDelegate(EnableDisableControl);
            Invoke(edcd5, new object[] { cbMinBitrate, false });
        }

        private void buttCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void buttOk_Click(object sender, EventArgs e) {
            // The build replaces the reference in workingThread; the load thread has ended by
            // then, since OK stays disabled until GetGenres finishes.
            workingThread = new Thread(new ThreadStart(BuildPresetList));
            workingThread.Start();
        }

        private void BuildPresetList() {
            DisableControls();
            UpdateStatusDelegate usd =
                new UpdateStatusDelegate(UpdateStatus);
            Invoke(usd, new object[] { "Writing new list" });
            // The current gz file is copied to .bak before anything is written, so the catch block
            // can put it back; CreateGZip deletes the backup on success.
            if(File.Exists(presetFileGz))
                File.Copy(presetFileGz, presetFileGz + ".bak", true);
            try {
                writer = new XmlTextWriter(presetFile, Encoding.Default);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("stations");
                // The checked count is read once; the settings thread gets the same collection and
                // runs alongside the station download.
                int count = lvGenres.CheckedItems.Count;
                saveSettingsThread = new Thread(new ParameterizedThreadStart(WritePresetSettings));
                saveSettingsThread.Start(lvGenres.CheckedItems);
                // j counts genres for which SCReaper returned a station array; genres that return
                // null add no element.
                int j = 0;
                for(int i = 0; i < count; i++) {
                    UpdateStatusDelegate usd2 =
                        new UpdateStatusDelegate(UpdateStatus);
                    Invoke(usd2, new object[] { "Writing new list genre " + (i + 1) + " of " + count });
                    ListViewItem item = lvGenres.CheckedItems[i];
                    string genre = item.Text;
                    SCStation[] sCStations = SCReaper.GetStations(genre);
                    if(sCStations != null) {
                        writer.WriteStartElement("genre");
                        writer.WriteAttributeString("name", genre);
                        foreach(SCStation station in sCStations) {
                            bool read = true;
                            try {
                                // Bounds are inclusive: with 64 and 128 selected, a station at 96
                                // or 128 is written and one at 160 is dropped; a bitrate that
                                // fails to parse throws, and the empty catch skips that station
                                // only.
                                if(int.Parse(station.Bitrate) < int.Parse(cbMinBitrate.Text) ||
                                    int.Parse(station.Bitrate) > int.Parse(cbMaxBitrate.Text))
                                    read = false;
                                if(read) {
                                    writer.WriteStartElement("station");
                                    writer.WriteAttributeString("name", station.StationName);
                                    writer.WriteAttributeString("id", station.StationId);
                                    writer.WriteAttributeString("br", station.StationBitrate);
                                    writer.WriteEndElement();
                                }
                            }
                            catch(Exception) {
                            }
                        }
                        writer.WriteEndElement();
                        j++;
                    }
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
                // Only a list with at least one genre element replaces the gz file; otherwise the
                // message is shown and the throw sends control into the catch block to restore the
                // previous file.
                if(j > 0)
                    CreateGZip();
                else {
                    MessageBox.Show("Did not retrive any stations for any genres,\r\n" +
                        "No new list was created!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw new Exception("Error");
                }
            }
            catch(Exception ex) {
                // Closes the writer, then removes the partly written plain XML so only the gz file
                // is left.
                try {
                    if(writer != null)
                        writer.Close();
                }
                catch {
                }
                try {
                    if(File.Exists(presetFile))
                        File.Delete(presetFile);
                }
                catch {
                }
                try {
                    // The backup made by this run, if any, is copied back and removed.
                    if(File.Exists(presetFileGz + ".bak")) {
                        File.Copy(presetFileGz + ".bak", presetFileGz, true);
                        File.Delete(presetFileGz + ".bak");
                    }
                    else {
                        // With no backup, the embedded resource, already gzip, is written
                        // straight to presetFileGz.
                        Stream embeddedPresets = Assembly.GetExecutingAssembly().GetManifestResourceStream("Webradio2.presets.xml.gz");
                        // The whole resource is read into one buffer sized from the stream's
                        // length.
                        byte[] presets = new byte[embeddedPresets.Length];
                        embeddedPresets.Read(presets, 0, presets.Length);
                        File.WriteAllBytes(presetFileGz, presets);
                    }
                }
                catch {
                }
            }
            // Reached after success and after the restore path alike, so the dialog closes with
            // DialogResult.OK in both cases.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CreateGZip() {
            // Reads the finished plain XML into memory, compresses it into presetFileGz, replacing
            // the old file, then deletes the plain file and this run's backup.
            FileStream inFile = new FileStream(presetFile, FileMode.Open);
            byte[] data = new byte[inFile.Length];
            inFile.Read(data, 0, data.Length);
            inFile.Close();
            // Disposing the GZipStream first flushes the gzip trailer; if the underlying stream
            // were closed first the archive would be cut short. Both close when a write fails.
            using(FileStream outFile = new FileStream(presetFileGz, FileMode.Create))
            using(GZipStream comp = new GZipStream(outFile, CompressionMode.Compress)) {
                comp.Write(data, 0, data.Length);
            }
            File.Delete(presetFile);
            // File.Delete does nothing when the backup is absent, as when no gz file existed
            // before the build.
            File.Delete(presetFileGz + ".bak");
        }

        //writes all the checked genre items to a settings file
        private void WritePresetSettings(object o) {
            // This local writer hides the writer field, so the settings thread and the preset
            // build each own their own XmlTextWriter.
            XmlTextWriter writer = null;
            try {
                ListView.CheckedListViewItemCollection col = (ListView.CheckedListViewItemCollection)o;
                // With nothing checked, genres.xml is left as it was.
                if(col.Count > 0) {
                    writer = new XmlTextWriter(settingFile, Encoding.Default);
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("preset_genres");
                    foreach(ListViewItem item in col) {
                        writer.WriteStartElement("genre");
                        // Genre names go into the id attribute, which ReadPresetSettings reads
                        // back.
                        writer.WriteAttributeString("id", item.Text);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Close();
                }
            }
            catch {
                // A failed write closes the writer and removes the settings file so no half-written
                // XML is loaded at the next start.
                try {
                    if(writer != null)
                        writer.Close();
                }
                catch {
                }
                try {
                    if(File.Exists(settingFile))
                        File.Delete(settingFile);
                }
                catch {
                }
            }
        }

        //reads genres from a settings file
        private string[] ReadPresetSettings() {
            try {
                XmlDocument xmlDoc = new XmlDocument();
                // The settings path is opened through WebClient, which accepts a local file path;
                // XmlResolver is null so no external resources are fetched while loading.
                using(WebClient web = new WebClient())
                using(Stream stream = web.OpenRead(settingFile)) {
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(stream);
                }
                XmlNodeList nodes = xmlDoc.GetElementsByTagName("genre");
                string[] returnStr = new string[nodes.Count];
                for(int i = 0; i < nodes.Count; i++) {
                    // A genre element without an id attribute makes GetNamedItem return null and
                    // throws, which, like a missing file, ends in the catch and returns null.
                    returnStr[i] = nodes[i].Attributes.GetNamedItem("id").Value;
                }
                return returnStr;
            }
            catch {
                return null;
            }
        }

        //test if a genre is in a list
        private static bool TestGenre(string[] genres, string genre) {
            // A null list, as when no settings file could be read, means no genre is pre-checked.
            if(genres == null)
                return false;
            foreach(string settingsGenre in genres) {
                // Comparison is exact and case-sensitive: "Rock" does not match "rock".
                if(settingsGenre.Equals(genre))
                    return true;
            }
            return false;
        }


    }
}
