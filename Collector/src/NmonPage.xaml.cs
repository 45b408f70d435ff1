/*
 * Imports nmon performance files from a chosen directory into the local collection database,
 * attaching one host configuration row and a series of interval samples per file to a collection
 * record. On load the page either creates a collection record or offers the most recent one; Yes
 * adopts it, while No starts a new one and copies the stored contact row to it. Process validates
 * the hostname,vendor,model text and then runs ProcessNMONFiles on a worker thread, which reaches
 * the UI only through AppendStatus and Finish, both queued on the dispatcher. Each file is read
 * line by line: header lines fill a host row, and the first data line finalizes and inserts that
 * host. Later data lines fill a sample row that is inserted at each ZZZZ marker and at end of
 * file, with timestamps offset by the static zone table that loadTZ fills.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Collections;
using System.Threading;
using Microsoft.Win32;
using Common;
using Collector.CollectorDataSetTableAdapters;
using System.Collections.Generic;


namespace Collector
{
    public partial class NmonPage : Page
    {
        /// <summary>
        /// Directory searched for *.nmon files; set both by typing in the directory box and by the
        /// folder browser.
        /// </summary>
        public string nmonDir;
        public int impCnt;
        /// <summary>
        /// Earliest and latest stored sample timestamps, read back at the end of a run only when
        /// this page created the collection, and then written onto the collection row.
        /// </summary>
        public DateTime minDT;
        public DateTime maxDT;
        /// <summary>
        /// True once this page created the collection record, either on load because none existed
        /// or through No. It makes the run end by updating the collection's time range, and makes a
        /// host insert failure delete the collection.
        /// </summary>
        public bool addedRow;
        /// <summary>
        /// Together with no_clicked, records the user's choice on the offered collection. When
        /// neither is set, ProcessNMONFiles copies the contact info itself and the directory box
        /// appends reminders to the status text.
        /// </summary>
        public bool yes_clicked;
        public bool no_clicked;
        /// <summary>
        /// Id of the existing collection offered at load, and -1 until one is found; Yes copies it
        /// into m_lCollectionID.
        /// </summary>
        public long oid = -1;
        /// <summary>
        /// Notes of the offered collection, read on load alongside its start and end times.
        /// </summary>
        private string comment;
        /// <summary>
        /// Start and end of the offered collection, shown in the status text so the user can judge
        /// overlap with the nmon run.
        /// </summary>
        private DateTime start = System.DateTime.Now;
        private DateTime end = System.DateTime.Now;
        /// <summary>
        /// Hostname to HVM lookup, rebuilt by Verify_HostVendMod before every run and read when
        /// each host row is finalized.
        /// </summary>
        private Hashtable m_htHVM;
        /// <summary>
        /// Zone label in effect for the current file. An ipcs line can overwrite it and
        /// finalization can reset it from the typed value, so whatever the last file left here
        /// carries into the next file.
        /// </summary>
        private string m_sTimeZone;
        /// <summary>
        /// Exactly what the user typed. It is kept apart from m_sTimeZone so a zone taken from a
        /// file does not replace the user's entry for later files.
        /// </summary>
        private string m_sTypedTimeZone;
        /// <summary>
        /// Collection id that the contact row, host rows and samples are all written under.
        /// </summary>
        private long m_lCollectionID;
        /// <summary>
        /// Static, so every page instance shares one table filled by loadTZ; values are offset text
        /// appended to date strings before parsing.
        /// </summary>
        public static Dictionary<String, String> m_dictTimeZones = new Dictionary<string, string>();
        public bool noContactTransferred = true;

        /// <summary>
        /// One parsed line of the hostname list. Vendor and Model are copied onto a host row whose
        /// name equals Hostname, replacing any Model derived from cpuinfo.
        /// </summary>
        public class HVM
        {
            public string Hostname;
            public string Vendor;
            public string Model;
        }

        /// <summary>
        /// Fills the shared table of zone abbreviations to offset text, including minute offsets
        /// such as "-3:30". The constructor calls this on every page instance. Because the
        /// dictionary is static, a second call hits a duplicate key on its first Add, and the empty
        /// ArgumentException handler leaves the table exactly as the first call filled it.
        /// </summary>
        public static void loadTZ()
        {
            try
            {
                m_dictTimeZones.Add("ADT","-3");
                m_dictTimeZones.Add("AKDT", "-8");
                m_dictTimeZones.Add("AKST", "-9");
                m_dictTimeZones.Add("AMST", "-3");
                m_dictTimeZones.Add("AMT", "-4");
                m_dictTimeZones.Add("ART", "-3");
                m_dictTimeZones.Add("AST", "-4");
                m_dictTimeZones.Add("BOT", "-4");
                m_dictTimeZones.Add("BRST", "-2");
                m_dictTimeZones.Add("BRT", "-3");
                m_dictTimeZones.Add("BST", "+1");
                m_dictTimeZones.Add("CDT", "-5");
                m_dictTimeZones.Add("CEDT", "+2");
                m_dictTimeZones.Add("CEST", "+2");
                m_dictTimeZones.Add("CET", "+1");
                m_dictTimeZones.Add("CLST", "-3");
                m_dictTimeZones.Add("CLT", "-4");
                m_dictTimeZones.Add("COT", "-5");
                m_dictTimeZones.Add("CST", "-6");
                m_dictTimeZones.Add("ECT", "-5");
                m_dictTimeZones.Add("EDT", "-4");
                m_dictTimeZones.Add("EEDT", "+3");
                m_dictTimeZones.Add("EEST", "+3");
                m_dictTimeZones.Add("EET", "+2");
                m_dictTimeZones.Add("EST", "-5");
                m_dictTimeZones.Add("FKST", "-3");
                m_dictTimeZones.Add("FKT", "-4");
                m_dictTimeZones.Add("FNT", "-2");
                m_dictTimeZones.Add("GFT", "-3");
                m_dictTimeZones.Add("GYT", "-4");
                m_dictTimeZones.Add("GMT", "+0");
                m_dictTimeZones.Add("HAA", "-3");
                m_dictTimeZones.Add("HAC", "-5");
                m_dictTimeZones.Add("HADT", "-9");
                m_dictTimeZones.Add("HAE", "-4");
                m_dictTimeZones.Add("HAP", "-7");
                m_dictTimeZones.Add("HAR", "-6");
                m_dictTimeZones.Add("HAST", "-10");
                m_dictTimeZones.Add("HAT", "-2:30");
                m_dictTimeZones.Add("HAY", "-8");
                m_dictTimeZones.Add("HNA", "-4");
                m_dictTimeZones.Add("HNC", "-6");
                m_dictTimeZones.Add("HNE", "-5");
                m_dictTimeZones.Add("HNP", "-8");
                m_dictTimeZones.Add("HNR", "-7");
                m_dictTimeZones.Add("HNT", "-3:30");
                m_dictTimeZones.Add("HNY", "-9");
                m_dictTimeZones.Add("HST", "-10");
                m_dictTimeZones.Add("IST", "+1");
                m_dictTimeZones.Add("MDT", "-6");
                m_dictTimeZones.Add("MESZ", "+2");
                m_dictTimeZones.Add("MEZ", "+1");
                m_dictTimeZones.Add("MSD", "+4");
                m_dictTimeZones.Add("MSK", "+3");
                m_dictTimeZones.Add("MST", "-7");
                m_dictTimeZones.Add("NDT", "-2:30");
                m_dictTimeZones.Add("NST", "-3:30");
                m_dictTimeZones.Add("PDT", "-7");
                m_dictTimeZones.Add("PET", "-5");
                m_dictTimeZones.Add("PST", "-8");
                m_dictTimeZones.Add("PYST", "-3");
                m_dictTimeZones.Add("PYT", "-4");
                m_dictTimeZones.Add("SRT", "-3");
                m_dictTimeZones.Add("UYST", "-2");
                m_dictTimeZones.Add("UYT", "-3");
                m_dictTimeZones.Add("UTC", "+0");
                m_dictTimeZones.Add("VET", "-4:30");
                m_dictTimeZones.Add("WEDT", "+1");
                m_dictTimeZones.Add("WEST", "+1");
                m_dictTimeZones.Add("WET", "+0");
                m_dictTimeZones.Add("GRNLNDST", "-3");
                m_dictTimeZones.Add("GRNLNDDT", "-2");
            }
            catch (ArgumentException) { }
        }
        /// <summary>
        /// Copies the contact row keyed 1 from the collector's contact table into a new contact row
        /// keyed by m_lCollectionID and inserts it. It must run after m_lCollectionID holds the
        /// final collection id, which is why No_Click calls it only after reading the new id. Any
        /// failure is shown in a message box and then rethrown to the caller.
        /// </summary>
        private void TransferContactInfo ()
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | NmonPage::TransferContactInfo()");
            using (CT00_ContactTableAdapter contactTableAdapter = new CT00_ContactTableAdapter())
            {
                if (contactTableAdapter != null)
                {
                    CollectorDataSet.CT00_ContactDataTable contactTable = contactTableAdapter.GetData();
                    // Only the row keyed 1 is read; every field listed below is copied from it
                    // unchanged.
                    CollectorDataSet.CT00_ContactRow src = contactTable.FindByRowID(1);
                    try
                    {
                        Common.PecansDataSet.ContactRow dest = SqlCeWrapper.NewContactRow();
                        if (dest != null)
                        {
                            // The collection id is what ties this contact row to the collection
                            // being filled.
                            dest.ID = m_lCollectionID;
                            dest.CustomerContactName = src.CustomerContactName;
                            dest.CustomerContactEmail = src.CustomerContactEmail;
                            dest.CompanyName = src.CompanyName;
                            dest.CompanyAddr1 = src.CompanyAddr1;
                            dest.CompanyAddr2 = src.CompanyAddr2;
                            dest.CompanyCityStateZip = src.CompanyCityStateZip;
                            dest.CompanyTelephone = src.CompanyTelephone;
                            dest.IBMContactName = src.IBMContactName;
                            dest.IBMContactEmail = src.IBMContactEmail;
                            dest.BizPartnerName = src.BizPartnerName;
                            dest.BizPartnerAddr1 = src.BizPartnerAddr1;
                            dest.BizPartnerAddr2 = src.BizPartnerAddr2;
                            dest.BizPartnerCityStateZip = src.BizPartnerCityStateZip;
                            dest.BizPartnerTelephone = src.BizPartnerTelephone;
                            SqlCeWrapper.InsertNewRow(dest);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("TransferContactInfo() - " + ex.Message);
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// Turns a day/month/two-digit-year date into day-MON-20yy, e.g. "05/03/14" splits into 05,
        /// 03 and 14, and month 3 picks "MAR", giving "05-MAR-2014". Text without a slash has a
        /// single token and is returned unchanged, so an already spelled-out date passes through.
        /// The month must be 1 to 12 to index the array, and a third token must be present.
        /// </summary>
        public string WorkDate(string oldDate)
        {
            string newDate = null;
            string[] tokdate = new string[3];
            string[] months = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };
            tokdate = oldDate.Split('/');
            if (tokdate.Length > 1)
            {
                string day = tokdate[0];
                string month = tokdate[1];
                string year = tokdate[2];
                int m = Int32.Parse(month);
                month = months[m - 1];
                // The century is fixed at 20 and prefixed to the two-digit year.
                newDate = day + "-" + month + "-20" + year;
            }
            else newDate = oldDate;
            return newDate;
        }





        /// <summary>
        /// Loads the shared zone table on every construction; repeated loads are absorbed inside
        /// loadTZ.
        /// </summary>
        public NmonPage()
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | NmonPage::NmonPage()");
            InitializeComponent();
            loadTZ();
        }
        /// <summary>
        /// Picks the collection to fill. An id of 0 is treated as no collection: one is created,
        /// addedRow is set and Yes/No are disabled. Otherwise the latest collection is offered with
        /// its times, and Process stays disabled until Yes or No is clicked. Any exception is shown
        /// and ends the handler early.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                m_lCollectionID = SqlCeWrapper.GetCollectionID();
                if (m_lCollectionID == 0)
                {
                    SqlCeWrapper.CreateCollectionRecord();
                    // The id is read back after creation so later inserts use the new record.
                    m_lCollectionID = SqlCeWrapper.GetCollectionID();
                    addedRow = true;
                    AppendStatus("There are no existing collections to add nmon data to.  A new entry has been added" + Environment.NewLine);
                    AppendStatus("Please go to the next section." + Environment.NewLine);
                    YesButton.IsEnabled = false;
                    NoButton.IsEnabled = false;
                    DirectoryTextBox.Focus();
                }
                else
                {
                    // Remembered so that Yes can adopt this collection later.
                    oid = m_lCollectionID;
                    start = SqlCeWrapper.GetStartTime(oid);
                    end = SqlCeWrapper.GetEndTime(oid);
                    comment = SqlCeWrapper.GetNotes(oid);
                    AppendStatus("The most recent data collection in the system has start and end times: " + start + " and " + end + Environment.NewLine);
                    AppendStatus("If these times approximately overlap the nmon execution time, click yes. Otherwise, click No" + Environment.NewLine);
                    yes_clicked = false;
                    no_clicked = false;
                    ProcessFilesButton.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problem initializing Pecans" + ex.Message);
                return;
            }
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | NmonPage::Page_Loaded()");
        }
        /// <summary>
        /// Both fields take the typed text; only m_sTimeZone is later overwritten per file, while
        /// m_sTypedTimeZone keeps the user's entry.
        /// </summary>
        private void TimeZoneTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            m_sTimeZone = m_sTypedTimeZone = TimeZoneTextBox.Text;
        }

        /// <summary>
        /// Each change to the text, including every keystroke, appends the reminder again while no
        /// choice has been made on an existing collection.
        /// </summary>
        private void DirectoryTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            nmonDir = DirectoryTextBox.Text;
            if (!addedRow && !yes_clicked && !no_clicked)
            {
                AppendStatus(" There were collection rows, but it appears that neither the Yes button nor the No button was clicked");
                AppendStatus(" Please click Yes or No ") ;
            }
        }


        /// <summary>
        /// Rebuilds the hostname lookup from the text box. Blank lines are skipped, and any line
        /// without exactly three fields cancels the run. A repeated hostname keeps its last line.
        /// </summary>
        private bool Verify_HostVendMod()
        {
            m_htHVM = new Hashtable();
            // Quotes, tabs and spaces are stripped from both ends of each field, e.g. a line
            // "\"srv1\" , VendorA , M1" yields key srv1 with vendor VendorA and model M1.
            char[] trimChars = new char[] { '"', '\t', ' ' };
            // Splitting on both CR and LF with RemoveEmptyEntries drops blank lines and the empty
            // piece between each CR and LF pair.
            string[] tmp =                              HostVendMod.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in tmp)
            {
                // No quoting is recognised, so a comma inside any field gives more than three
                // parts and stops the check.
                var spl = s.Split(',');
                if (spl.Length == 3)
                {
                    HVM x = new HVM();
                    x.Hostname = spl[0].Trim(trimChars);
                    x.Vendor = spl[1].Trim(trimChars);
                    x.Model = spl[2].Trim(trimChars);
                    m_htHVM[x.Hostname] = x;
                }
                else
                {
                    MessageBox.Show("Hostname,Vendor,Model must be comma separated");
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// Reads a chosen text file and appends each nonblank line to the list box with its three
        /// fields trimmed. Existing text is kept rather than replaced. Lines appended before a bad
        /// line stay in the box, and the list is only validated again by Verify_HostVendMod when
        /// Process is clicked.
        /// </summary>
        private void Import_click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Import Host,Vendor,Model List";
            openFileDialog.FileName = "hvmlist.txt";
            openFileDialog.DefaultExt = ".txt";
            openFileDialog.Filter = "Text File (.txt)|*.txt";
            Nullable<bool> result = openFileDialog.ShowDialog();
            char[] trimChars = new char[] { '"', '\t', ' ' };

            if (result == true)
            {
                // Read the file and display it line by line.
                try
                {
                    // The dialog returned true, so a file name is set; open and read errors are
                    // reported by the handler below.
                    using (TextReader tr = new StreamReader(openFileDialog.FileName))
                    {
                        string line = "";


                        while ((line = tr.ReadLine()) != null)
                        {
                            // Only completely empty lines are skipped; a line of spaces has one
                            // field and stops the import.
                            if (line != "")
                            {
                                string[] linepart = line.Split(',');
                                if (linepart.Length == 3)
                                {
                                    HostVendMod.AppendText(linepart[0].Trim(trimChars) + "," + linepart[1].Trim(trimChars) + "," + linepart[2].Trim(trimChars) + Environment.NewLine);
                                }
                                else
                                {
                                    MessageBox.Show("Must have Hostname,Vendor,Model COMMA SEPARATED");
                                    // Returning here still disposes the reader through the using
                                    // block.
                                    return ;
                                }
                            }
                        }
                        tr.Close();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error reading import file: " + ex.Message);
                }
            }

        }
        /// <summary>
        /// Uses the WinForms folder dialog; setting the box text also raises
        /// DirectoryTextBox_TextChanged, which sets nmonDir again.
        /// </summary>
        private void Browse_click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                nmonDir = fbd.SelectedPath;
                DirectoryTextBox.Text = nmonDir;
            }
        }
        /// <summary>
        /// Adopts the offered collection. addedRow stays false, so the run will neither update this
        /// collection's time range nor delete it when a host insert fails.
        /// </summary>
        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            m_lCollectionID = oid;
            NoButton.IsEnabled = false;
            YesButton.IsEnabled = false;
            ProcessFilesButton.IsEnabled = true;
            yes_clicked = true;
            DirectoryTextBox.Focus ();
        }
        /// <summary>
        /// Creates a fresh collection for the nmon data and reads its id back with the same call
        /// used on load. Errors end the handler before any flag or button changes, so Yes and No
        /// stay available to retry.
        /// </summary>
        private void No_Click(object sender, RoutedEventArgs e)
        {
            //Start new Collection
            try
            {
                SqlCeWrapper.CreateCollectionRecord();
                m_lCollectionID = SqlCeWrapper.GetCollectionID();
            }
            catch (InvalidCastException ex)
            {
                MessageBox.Show("Could not get the new ID, just inserted");
                MessageBox.Show(ex.Message);
                return;
            }
            catch (SqlCeException ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            addedRow = true;
            AppendStatus("A new collection entry has been created for the nmon data. Please go to the next section." + Environment.NewLine);
            YesButton.IsEnabled = false;
            ProcessFilesButton.IsEnabled = true;
            NoButton.IsEnabled = false;
            no_clicked = true;
            // Runs after m_lCollectionID holds the new id, so the copied contact row points at the
            // new collection.
            TransferContactInfo();
            DirectoryTextBox.Focus();
        }


        /// <summary>
        /// Locks every button while a run may start. A valid hostname list starts the worker
        /// thread, and Finish later re-enables navigation; an invalid list restores the buttons at
        /// once.
        /// </summary>
        private void Process_Click(object sender, RoutedEventArgs e)
        {
            YesButton.IsEnabled = false;
            NoButton.IsEnabled = false;
            NextButton.IsEnabled = false;
            PreviousButton.IsEnabled = false;
            ProcessFilesButton.IsEnabled = false;

            // The status text is cleared so only this run's messages are shown.
            StatusTextBox.SelectAll();
            StatusTextBox.Clear();
            if (Verify_HostVendMod())
            {
                // ProcessFiles runs off the UI thread; all its status output goes through
                // AppendStatus and Finish, which queue work onto the dispatcher.
                Thread workerThread = new Thread(ProcessFiles);
                workerThread.Start();
            }
            else
            {
                // Yes and No come back only while neither has yet decided the collection.
                YesButton.IsEnabled = !addedRow && !yes_clicked && !no_clicked;
                // No is enabled exactly when Yes is.
                NoButton.IsEnabled = YesButton.IsEnabled;
                NextButton.IsEnabled = true;
                PreviousButton.IsEnabled = true;
                ProcessFilesButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Queued at Background priority, the same as AppendStatus, so it runs after every status
        /// message the worker queued earlier. A count of 0 covers both an empty directory and an
        /// aborted run, and shows no success text. Next and Previous come back either way, while
        /// Process stays disabled.
        /// </summary>
        private void Finish(int numFiles)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Threading.SendOrPostCallback(delegate(object arg)
            {
                if (numFiles > 0)
                {
                    AppendStatus(" " + numFiles + " nmon files successfully processed" + Environment.NewLine);
                    AppendStatus(" Processing complete, please click Previous, then Next, to go to the Submission Page");
               }
                ProcessFilesButton.IsEnabled = false;
                NextButton.IsEnabled = true;
                PreviousButton.IsEnabled = true;

            }), null);
        }

        /// <summary>
        /// Callable from any thread. BeginInvoke queues the append and returns at once, and equal
        /// priority keeps messages in the order they were queued.
        /// </summary>
        private void AppendStatus(string s)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Threading.SendOrPostCallback(delegate(object arg)
            {
                StatusTextBox.AppendText(s);
                StatusTextBox.ScrollToEnd();

            }), null);
        }

        /// <summary>
        /// Worker thread entry; the flushing message and Finish follow even when the import
        /// returned 0.
        /// </summary>
        private void ProcessFiles()
        {
            int processedCount = ProcessNMONFiles();
            AppendStatus("Flushing to disk.");
            Finish(processedCount);
        }
        //**************
        //  Process a directory of nmon files
        // *************
        private int ProcessNMONFiles()
        {
            // Walks each *.nmon file in nmonDir through a two-state reader: header lines fill
            // cur_host, and the first data line inserts it; data lines then fill cur_sample, which
            // is inserted at each ZZZZ and at end of file. It returns the number of files opened,
            // or 0 when a directory, database or collection update error stops the run.
            string time = null;
            string date = null;
            string[] filePaths = null;
            string[] parts;
            string[] pcounts;
            // True while reading header lines. A ZZZZ line clears it and an AAA line sets it
            // again.
            bool cont = true;
            // Values from the cpus line: parts[2] goes to aixcpu and parts[3] to lincpu, or 0 when
            // absent. They decide num_cpu and SMT when the host is finalized.
            int aixcpu = 0;
            int lincpu = 0;
            int num_import = 0;
            // Pool processor count from lparcfg, kept as text and copied into every Linux LPAR
            // sample.
            string numPoolCpu = null;
            // Ticks per second from cpuinfo, used to turn pool idle tick deltas into seconds.
            long timebase = 0;
            // Cumulative pool idle ticks, first seeded from lparcfg and then replaced by each LPAR
            // line, so each sample sees the delta since the previous reading.
            long idleprev = 0;
            long idlenew = 0;
            // True until the first data line after a header. That line finalizes and inserts the
            // host row instead of being parsed as data.
            bool firstSection = true;
            // Only the first ifconfig address of a header is used as the host's IP.
            bool firstIP = true;
            bool IsAIX = false, IsLinux = false;
            // Covers the case where the page created the collection on load, so neither button ran
            // and no contact row was copied yet.
            if (!no_clicked && !yes_clicked)
            TransferContactInfo();
            
            //Get the nmon file paths in the import directory
            try
            {
                // A null or malformed path raises an ArgumentException subtype and a missing
                // directory raises DirectoryNotFoundException, an IOException; both handlers end
                // the run with 0.
                filePaths = Directory.GetFiles(nmonDir, "*.nmon");
            }
            catch (System.ArgumentException ex)
            {
                AppendStatus("\n Please enter a complete directory path to .nmon files \n");
                MessageBox.Show(ex.Message);
                return 0;
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
            //make sure the directory has .nmon file 
            if (filePaths.Length < 1)
            {
                AppendStatus("\n No .nmon files in directory " + nmonDir + Environment.NewLine);
                return 0;
            }
            for (int j = 0; j < filePaths.Length; j++) //for each .nmon file
            {
                AppendStatus("Processing: " + filePaths[j]);
                AppendStatus(Environment.NewLine);
                IsAIX = false;
                IsLinux = false;
                //get the time zone for adjusting file timestamps, if not found assume EST
                if (m_sTimeZone == null) m_sTimeZone = "EST";
                //Set up to read through the nmon file
                int lines = 0;
                using (var fstream = new FileStream(filePaths[j], FileMode.Open))
                using (var bstream = new BufferedStream(fstream))
                using (var sr = new StreamReader(bstream))
                {
                    // Counted as soon as the file opens, so a file later rejected as neither AIX
                    // nor Linux still adds to the returned count.
                    num_import++;
                    firstIP = true;

                    // Each file starts a new sample and host row. num_cpu is 0 so the later
                    // derivation runs unless a CPU line sets it, and ID ties the host to the
                    // collection.
                    Common.PecansDataSet.nmonPerfRow cur_sample = SqlCeWrapper.NewnmonPerfRow();
                    Common.PecansDataSet.nmonHostRow cur_host = SqlCeWrapper.NewnmonHostRow();
                    cur_host.num_cpu = 0;
                    cur_host.ID = m_lCollectionID;
                    // Peek returns -1 only at end of stream, so every line is read.
                    while (sr.Peek() > -1)
                    {
                        lines++;
                        string fline = sr.ReadLine();
                        // Fields are split on every comma, quoted or not, so the column positions
                        // below count raw comma-separated pieces.
                        parts = fline.Split(',');
                        // get portions of the line (assuming it has them) 
                        string line_type = parts[0];//ZZZZ, AAA, etc
                        string section_type;//indicates ZZZZ time & date, or config info
                        if (parts.Length >= 2)
                        {
                            section_type = parts[1];
                        }
                        else section_type = "";

                        string subsec_type;//indicates config subsection, i.e. lsconf
                        if (parts.Length >= 3)
                        {
                            subsec_type = parts[2];
                        }
                        else subsec_type = "";

                        // A ZZZZ line switches to data mode in the same iteration, so the first
                        // ZZZZ after a header falls straight into the data branch below.
                        if (line_type == "ZZZZ")
                        {
                            cont = false;//turns off import, until we know file is good
                        }
                        if (!cont)
                        {
                            // AAA reopens header mode and resets firstSection and firstIP, so a
                            // second header block in one file leads to another finalization and a
                            // new first IP.
                            if (line_type == "AAA")
                            {
                                cont = true;
                                firstSection = true;
                                firstIP = true;
                            }
                        }
                        //get all of the host information
                        if (cont)
                        {
                            if (section_type == "command")
                            {//not applicable to linux, weird nulls. AIX only
                                // The command text is cut to its first 200 characters.
                                if (subsec_type.Length > 200)
                                {
                                    cur_host.cmd = subsec_type.Substring(0, 200);
                                }else cur_host.cmd = subsec_type;
                            }
                            else if (section_type == "host")
                            {
                                cur_host.name = subsec_type;
                            }
                            else if (section_type == "AIX")
                            {
                                    // The OS text joins the section name with the next field, and
                                    // IsAIX enables the AIX-only parsing further down.
                                    cur_host.OS = section_type + " " + subsec_type;
                                    IsAIX = true;
                            }
                            else if (section_type == "OS")
                            {
                                // Needs a fourth field; the two fields after the section name form
                                // the OS text, and IsLinux enables the Linux parsing.
                                cur_host.OS = subsec_type + " " + parts[3];
                                IsLinux = true;
                            }
                            else if (section_type == "time")
                            {
                                // Keeps the first five characters and forces seconds to zero, e.g.
                                // "14:05:33" becomes "14:05:00".
                                time = subsec_type.Substring(0, 5) + ":00";
                            }
                            else if (section_type == "date")
                            {
                                // Stored raw here and converted by WorkDate during finalization.
                                date = subsec_type;
                            }
                            else if (section_type == "interval")
                            {
                                cur_host.interval = Int32.Parse(subsec_type);
                            }
                            else if (section_type == "snapshots")
                            {
                                cur_host.num_snaps = Int64.Parse(subsec_type);
                            }
                            else if (section_type == "cpus")
                            {//Only applies to AIX and LPAR
                                // Both counts are parsed as integers, so a non-numeric field
                                // throws here.
                                aixcpu = Int32.Parse(subsec_type);
                                if (parts.Length >= 4)
                                {
                                    lincpu = Int32.Parse(parts[3]);
                                }
                                else lincpu = 0;
                            }
                            else if (IsAIX)
                            {//do AIX specific stuff
                                char[] trimChars = new char[] { '"', '\t', ' ' };
                                if (line_type == "BBBL" && subsec_type == "CPU in sys")
                                {
                                    // Setting num_cpu here skips the derivation from the cpus line
                                    // during finalization.
                                    cur_host.num_cpu = Convert.ToInt32(parts[3]);
                                }
                                if (section_type == "MachineType")
                                {
                                    cur_host.sys_model = subsec_type.Trim(trimChars) + " " + parts[3].Trim(trimChars); ;
                                }
                                else if (parts.Length > 3 && subsec_type == "ipcs -a")
                                {
                                    // When characters 1 to 3 of the text read IPC, the
                                    // next-to-last space-separated token is taken as the zone
                                    // label. The full label is kept in m_sTimeZone for the offset
                                    // lookup, but at most five characters are stored on the host.
                                    if (parts[3].Substring(1, 3) == "IPC")
                                    {
                                        var x= parts[3].Split(new[] { ' ' });
                                        m_sTimeZone = x[x.Length - 2];
                                        if (m_sTimeZone.Length > 5)
                                        {
                                            cur_host.timezone = m_sTimeZone.Substring(0, 5);
                                        }
                                        else cur_host.timezone = m_sTimeZone;
                                    }
                                }
                                else if(parts.Length>3)//have to verify to avoid nulls
                                { //pull out the needed AIX configuration stuff
                                    // lsconf text is matched on fixed prefixes and the value is
                                    // taken from a fixed offset, e.g. "Memory Size: 8192 MB" cut
                                    // at 13 gives "8192 MB". The length check above keeps the
                                    // 14-character prefix reads in range.
                                    if (subsec_type == "lsconf")
                                    {
                                        string func = parts[3].Trim(trimChars);
                                        if(func.Length > 14)
                                        {
                                            if (func.Substring(0, 14) == "Machine Serial")
                                            {
                                                cur_host.serial_num = func.Substring(23).Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 11) == "Memory Size")
                                            {
                                                cur_host.mem_tot = func.Substring(13).Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 12) == "Total Paging")
                                            {
                                                cur_host.swap_tot = func.Substring(20).Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 14) == "Processor Cloc")
                                            {
                                                cur_host.MHz = func.Substring(23).Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 14) == "Processor Type")
                                            {
                                                cur_host.processor = func.Substring(16).Trim(trimChars);
                                            }                      
                                            else if (func.Substring(0, 10) == "IP Address")
                                            {
                                                cur_host.IP_ADDR = func.Substring(11).Trim(trimChars);
                                                // An existing host row for this IP in this
                                                // collection replaces cur_host, so later lines write
                                                // into it and finalization does not insert it again.
                                                // Otherwise a new row takes every column already set
                                                // on cur_host.
                                                var ihr = SqlCeWrapper.FindByIP_ADDRID(cur_host.IP_ADDR, cur_host.ID);
                                                if (ihr == null)
                                                {
                                                    ihr = SqlCeWrapper.NewnmonHostRow();
                                                    foreach (DataColumn dc in ihr.Table.Columns)
                                                    {
                                                        // Only non-null columns are copied, so columns not
                                                        // yet read keep the new row's defaults.
                                                        if (cur_host[dc].GetType() != typeof(System.DBNull))
                                                        {
                                                            ihr[dc] = cur_host[dc];
                                                        }
                                                    }
                                                }
                                                cur_host = ihr;
                                            }
                                        }
                                        

                                    }
                                    else if (subsec_type == "lparstat -i")
                                    {
                                        // Values are taken after the first colon, e.g. "Mode :
                                        // Capped" gives "Capped".
                                        string func = parts[3].Trim(trimChars);
                                        if (func.Length > 14)
                                        {
                                            var spl = func.Split(new char[] {':'});
                                            if (func.Substring(0, 14) == "Partition Name")
                                            {
                                                cur_host.lpname = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 4) == "Type")
                                            {
                                                cur_host.lptype = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 4) == "Mode")
                                            {
                                                cur_host.lpmode = spl[1].Trim(trimChars);
                                            }
                                            else if (spl[0].Trim(trimChars) == "Entitled Capacity")
                                            {
                                                cur_host.lpecap = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 19) == "Online Virtual CPUs")
                                            {
                                                cur_host.lpolvcpu = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 20) == "Maximum Virtual CPUs")
                                            {
                                                cur_host.lpmxvcpu = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 20) == "Minimum Virtual CPUs")
                                            {
                                                cur_host.lpmnvcpu = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 24) == "Variable Capacity Weight")
                                            {
                                                cur_host.lpvcapwt = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 16) == "Minimum Capacity")
                                            {
                                                cur_host.lpmincap = spl[1].Trim(trimChars);
                                            }
                                            else if (spl[0].Trim(trimChars) == "Maximum Capacity")
                                            {
                                                cur_host.lpmaxcap = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 31) == "Maximum Physical CPUs in system")
                                            {
                                                cur_host.lpmxphycpu = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 30) == "Active Physical CPUs in system")
                                            {
                                                cur_host.lpactphycpu = spl[1].Trim(trimChars);
                                            }
                                            else if (func.Substring(0, 23) == "Physical CPU Percentage")
                                            {
                                                cur_host.lpphyscpupct = spl[1].Trim(trimChars);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (IsLinux && parts.Length > 3)
                            {
                                if (subsec_type == "/proc/cpuinfo")
                                {
                                    char[] trimChars = new char[] { '"', '\t', ' ' };
                                    string func = parts[3].Trim(trimChars);//get key word
                                    if (func.Length > 9)
                                    {
                                        var spl = func.Split(new char[] { ':' });
                                        // Int32.Parse accepts the spaces around the number after
                                        // the colon.
                                        if (func.Substring(0, 9) == "cpu cores")//also get cores and clock speed here
                                        {
                                            cur_host.num_cpu = Int32.Parse(spl[1]);

                                        }
                                        else if (func.Substring(0, 7) == "cpu MHz")
                                        {
                                            cur_host.MHz = spl[1].Trim(trimChars);
                                        }
                                        else if (func.Substring(0, 8) == "timebase")
                                        {
                                            timebase = Int64.Parse(spl[1].Trim(trimChars));
                                        }
                                        else if (func.Substring(0, 7) == "machine")
                                        {
                                            // The machine value is joined with the fifth field, so
                                            // this line must have at least five fields.
                                            cur_host.sys_model = spl[1].Trim(trimChars) + "," + parts[4].Trim(trimChars);
                                        }
                                        else if (func.Substring(0, 10) == "model name")//also get cores and clock speed here
                                        {
                                            // The full text goes to processor. For names whose
                                            // first token is the literal checked below, Model is
                                            // built from the tokens between index 2 and CPU,
                                            // skipping R and TM, plus the token just before @.
                                            // E.g. tokens A, R, B, CPU, C, @, D give "B C". Any
                                            // other name uses the whole text. A match in the
                                            // hostname list replaces this Model at finalization.
                                            cur_host.processor = spl[1].Trim(trimChars);
                                            string tp = null;
                                            int idx = 0;
                                            char[] TempDels = new char[] { '(', ')', ' ' };
                                            pcounts = spl[1].Split(TempDels, StringSplitOptions.RemoveEmptyEntries);
                                            if (pcounts[0] == "Intel")//Intel(R) Xeon(R) CPU E5-2620 @ 2.00GHz
                                            {
                                                for (int i = 2; i < pcounts.Length; i++)
                                                {
                                                    if (pcounts[i] == "CPU")
                                                    {
                                                        idx = i;
                                                        break;
                                                    }
                                                    if (pcounts[i] == "R" || pcounts[i] == "TM") continue;
                                                    if (i == 2)
                                                    {
                                                        tp = pcounts[i];
                                                    }
                                                    else
                                                    {
                                                        tp = tp + " " + pcounts[i];
                                                    }
                                                }
                                                for (int i = idx + 1; i < pcounts.Length; i++)
                                                {
                                                    if (pcounts[i] == "@")
                                                    {
                                                        tp = tp + " " + pcounts[i - 1];

                                                    }
                                                }
                                            }
                                            else tp = spl[1].Trim(trimChars);
                                            cur_host.Model = tp;

                                        }
                                        else if (func.Substring(0, 5) == "clock")// on PPC if cpu cores not found get cores and clock speed here
                                        {
                                            cur_host.MHz = spl[1].Trim(trimChars);
                                        }
                                    }
                                }
                                else if (subsec_type == "/proc/meminfo")
                                {
                                    char[] trimChars = new char[] { '"', '\t', ' ' };
                                    string func = parts[3].Trim(trimChars);//get key word
                                    // Lines of 14 characters or fewer are skipped; the value after
                                    // the colon, unit included, is stored as text.
                                    if (func.Length > 14)
                                    {
                                        var spl = func.Split(':');
                                        if (func.Substring(0, 8) == "MemTotal")
                                        {
                                            cur_host.mem_tot = spl[1].Trim(trimChars);
                                        }
                                        else if (func.Substring(0, 9) == "SwapTotal")
                                        {
                                            cur_host.swap_tot = spl[1].Trim(trimChars);
                                        }

                                    }

                                }

                                else if (subsec_type == "ifconfig")
                                {
                                    char[] trimChars = new char[] { '"', '\t', ' ' };
                                    string func = parts[3].Trim(trimChars);//get key word
                                    if (func.Length > 14)
                                    {
                                        var spl = func.Split(new char[] { ':' });
                                        
                                        // The address is the text after the first colon up to the
                                        // first space, so any fields that follow on the same line
                                        // are dropped.
                                        if (func.Substring(0, 9) == "inet addr")
                                        {
                                            //only get the first IP address
                                            if (firstIP)
                                            {
                                                var sspl = spl[1].Split(new[] { ' ' });
                                                cur_host.IP_ADDR = sspl[0].Trim(trimChars);
                                                firstIP = false;
                                                // Same host lookup and column copy as the lsconf IP
                                                // address case.
                                                var ihr = SqlCeWrapper.FindByIP_ADDRID(cur_host.IP_ADDR, cur_host.ID);
                                                if (ihr == null)
                                                {
                                                    ihr = SqlCeWrapper.NewnmonHostRow();
                                                    foreach (DataColumn dc in ihr.Table.Columns)
                                                    {
                                                        if (cur_host[dc].GetType() != typeof(System.DBNull))
                                                        {
                                                            ihr[dc] = cur_host[dc];
                                                        }
                                                    }
                                                }
                                                cur_host = ihr;
                                            }
                                            
                                        }

                                    }


                                }
                                else if (subsec_type == "/proc/ppc64/lparcfg")
                                {
                                    char[] trimChars = new char[] { '"', '\t', ' ' };
                                    string func = parts[3].Trim(trimChars);//get key word
                                    var spl = func.Split(new char[] { '=' });
                                    if (spl[0] == "system_type")
                                    {
                                        string type2;
                                        // system_type and serial_number also take the fifth
                                        // comma-separated field, so those lines need at least five
                                        // fields.
                                        type2 = parts[4].Trim(trimChars);
                                        cur_host.sys_model = spl[1].Trim(trimChars) + "," + type2;
                                    }
                                    if (spl[0] == "serial_number")
                                    {
                                        cur_host.serial_num = spl[1] + "," + parts[4].Trim(trimChars);
                                    }
                                    if (spl[0] == "system_potential_processors")
                                    {
                                        cur_host.num_cpu = Int32.Parse(spl[1]);
                                        cur_host.lpmxphycpu = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "partition_entitled_capacity")
                                    {
                                        cur_host.lpecap = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "partition_active_processors")
                                    {
                                        cur_host.lpolvcpu = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "system_potential_processors")
                                    {
                                        cur_host.lpmxphycpu = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "shared_processor_mode")
                                    {
                                        cur_host.lptype = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "capped")
                                    {
                                        cur_host.lpmode = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "capacity_weight")
                                    {
                                        cur_host.lpvcapwt = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "partition_max_entitled_capacity")
                                    {
                                        cur_host.lpmaxcap = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "partition_potential_processors")
                                    {
                                        cur_host.lpmxvcpu = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "MinProcs")
                                    {
                                        cur_host.lpmnvcpu = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "system_active_processors")
                                    {
                                        cur_host.lpactphycpu = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "pool_num_procs")
                                    {
                                        numPoolCpu = spl[1].Trim(trimChars);
                                    }
                                    if (spl[0] == "pool_idle_time")
                                    {
                                        // Seeds the idle baseline so the first LPAR sample
                                        // measures from this config value.
                                        idleprev = Int64.Parse(spl[1].Trim(trimChars));
                                    }
                                }
                            }

                        }
                        else//when it comes time to import a needed string array
                        {
                            // Runs once per header: checks the OS, builds the timestamp, derives
                            // the CPU count, applies the hostname list and inserts the host row.
                            if (firstSection)
                            {
                                firstSection = false;
                                if (!IsLinux && !IsAIX)
                                {
                                    MessageBox.Show("File " + filePaths[j] + " Is Neither AIX nor Linux, File cannot be processed");
                                    // Stops reading this file; the end-of-file sample insert below
                                    // still runs, and the loop moves on to the next file.
                                    break;
                                }

                                //we got all of the lines in the section we need
                                date = WorkDate(date);
                                // If no ipcs line supplied a timezone, the one typed on the page is
                                // used, else EST, and stored.
                                if (cur_host.IstimezoneNull())
                                {
                                    m_sTimeZone = m_sTypedTimeZone;
                                    if (String.IsNullOrEmpty(m_sTimeZone))
                                    {
                                        // The same default text appears for any OS when no zone
                                        // was found in the file and none was typed.
                                        AppendStatus("Current file is Linux, but no timezone was entered, defaulting to EST");
                                        m_sTimeZone = "EST";
                                    }
                                    cur_host.timezone = m_sTimeZone.Length > 5 ? m_sTimeZone.Substring(0, 5) : m_sTimeZone;
                                }
                                DateTime tmp;
                                // The parsed text is the date, the time and the offset text, e.g.
                                // "-5" for EST. An unknown label adds nothing, and a failed parse
                                // leaves both timestamps null, which keeps later samples from
                                // being inserted.
                                if (DateTime.TryParse(date + " " + time + " " + getTimeZone(m_sTimeZone), out tmp))
                                {
                                    cur_host.timestamp = tmp;
                                    cur_sample.timestamp = tmp;
                                }

                                //calculate the number of CPUs if not already done
                                if(cur_host.num_cpu<1 )
                                {
                                    if (aixcpu > lincpu) cur_host.num_cpu = lincpu;//on Aix when SMT is on the cur_host CPU Models (sold) will be half the actual
                                    else cur_host.num_cpu = aixcpu;//on Aix when SMT is on the cur_host CPU Models (sold) will be half the actual
                                }
                                if (aixcpu != lincpu) cur_host.SMT = "Yes";
                                else cur_host.SMT = "No";
                                cur_host.report = true;//always report for now

                                //execute the database statement
                                try
                                {
                                    // A file without a host line leaves the name null,
                                    // Hashtable.ContainsKey then throws, and the general handler
                                    // below ends the run with 0.
                                    if (m_htHVM.ContainsKey(cur_host.name))
                                    {
                                        HVM x = (HVM)m_htHVM[cur_host.name];
                                        cur_host.Vendor = x.Vendor;
                                        cur_host.Model = x.Model;
                                    }
                                    // A host is inserted only when it has an IP and no row for
                                    // that IP already exists in this collection. A host without
                                    // any IP is never stored, and its samples are skipped too.
                                    if (cur_host["IP_ADDR"].GetType() != typeof(System.DBNull))  
                                    {
                                        if (SqlCeWrapper.FindByIP_ADDRID(cur_host.IP_ADDR, cur_host.ID) == null)
                                        {
                                            SqlCeWrapper.InsertNewRow(cur_host);
                                        }
                                    }
                                    // Skips the rest of this line, so the ZZZZ that triggered
                                    // finalization sets no timestamp; the first sample uses the
                                    // header date and time instead.
                                    continue;
                                }
                                catch (SqlCeException ex1)
                                {

                                    // Only a collection this page created is deleted when the host
                                    // insert fails.
                                    if (addedRow)
                                    {
                                        try
                                        {
                                            SqlCeWrapper.DeleteCollectionID(Convert.ToInt64(cur_host.ID));
                                        }
                                        catch (SqlCeException ex2)
                                        {
                                            AppendStatus(" Error in Collection delete, after error in nmonHost insert \n");
                                            MessageBox.Show(ex2.Message);
                                        }
                                    }
                                    AppendStatus("\nError inserting into host table \n");
                                    AppendStatus("Possible reprocessing of the above listed nmon file \n");
                                    AppendStatus("SQLError message " + ex1.Message);
                                    return 0;
                                }
                                catch (Exception ex)
                                {
                                    AppendStatus(" Error Inserting Into Host Table " + Environment.NewLine);
                                    MessageBox.Show(ex.Message);
                                    return 0;
                                }
                            }
                            // Stores the finished sample and starts the next one, whose timestamp
                            // is built from this line's time in parts[2] and date in parts[3].
                            if (line_type == "ZZZZ")
                            {
                                //upload sample and start a new sample
                                try
                                {
                                    cur_sample.ID = Convert.ToInt64(cur_host.ID);
                                    // Without a host IP the same sample row is kept, and neither
                                    // its timestamp nor any field is reset.
                                    if (cur_host["IP_ADDR"].GetType() == typeof(System.DBNull)) continue;
                                    cur_sample.IP_ADDR = cur_host.IP_ADDR;
                                    // A sample is stored only once it has a timestamp, so data
                                    // read before any timestamp parsed is not inserted.
                                    if (!cur_sample.IsNull("timestamp"))
                                    {
                                        SqlCeWrapper.InsertNewRow(cur_sample);
                                    }
                                    cur_sample = SqlCeWrapper.NewnmonPerfRow();
                                }
                                catch (SqlCeException ex)
                                {
                                    AppendStatus("\nError inserting into performance table " + Environment.NewLine);
                                    AppendStatus("Possible reprocessing of the above listed nmon file \n");
                                    AppendStatus(ex.Message);
                                    return 0;
                                }
                                //prepare to read the next performance section
                                DateTime tmp;
                                // Unlike the header date, this date is parsed as written in the
                                // file, without WorkDate.
                                if (DateTime.TryParse(parts[3] + " " + subsec_type + " " + getTimeZone(m_sTimeZone), out tmp))
                                {
                                    cur_sample.timestamp = tmp;
                                }
                            }
                            else if (line_type == "CPU_ALL")
                            {
                                // The CPU_ALL columns, in order from parts[2], are user, sys, wait
                                // and idle.
                                cur_sample.cpu_user = float.Parse(subsec_type);//2
                                cur_sample.cpu_sys = float.Parse(parts[3]);//3
                                cur_sample.cpu_wio = float.Parse(parts[4]);//4
                                cur_sample.cpu_idle = float.Parse(parts[5]);//5
                            }
                            else if (line_type == "MEM")
                            {
                                // AIX keeps parts[2] as read. Linux stores parts[6] as a
                                // percentage of parts[2], e.g. 2000 over 8000 gives 25.
                                if (IsAIX)
                                    cur_sample.rmem_free = float.Parse(subsec_type);
                                else
                                {
                                    cur_sample.rmem_free = (float.Parse(parts[6]) / float.Parse(subsec_type));
                                    cur_sample.rmem_free = cur_sample.rmem_free * 100;

                                }
                            }
                            else if (line_type == "DISKREAD")
                            {
                                // Every column from index 2 on is summed across devices. The total
                                // is reset first, so a repeated line in one interval replaces the
                                // earlier sum.
                                cur_sample.disk_rdkbs = 0;
                                for (int i = 2; i < parts.Length; i++)
                                {
                                    cur_sample.disk_rdkbs += float.Parse(parts[i]);
                                }
                            }
                            else if (line_type == "DISKWRITE")
                            {
                                cur_sample.disk_wtkbs = 0;
                                for (int i = 2; i < parts.Length; i++)
                                {
                                    cur_sample.disk_wtkbs += float.Parse(parts[i]);
                                }
                            }
                            else if (line_type == "DISKXFER")
                            {
                                cur_sample.disk_xfers = 0;
                                for (int i = 2; i < parts.Length; i++)
                                {
                                    cur_sample.disk_xfers += float.Parse(parts[i]);
                                }
                            }
                            else if (line_type == "NET")
                            {
                                cur_sample.net_rdkbs = 0;
                                cur_sample.net_wtkbs = 0;
                                // The columns are split into a first half summed as reads and a
                                // second half summed as writes, e.g. six fields give offset 2,
                                // reading parts[2] and [3] and writing parts[4] and [5].
                                int offset = (parts.Length - 2) / 2;
                                for (int i = 2; i < offset + 2; i++)
                                {
                                    cur_sample.net_rdkbs += float.Parse(parts[i]);
                                    cur_sample.net_wtkbs += float.Parse(parts[i + offset]);
                                }
                            }
                            else if (line_type == "LPAR")
                            {
                                // Column positions differ by OS. On AIX the maximum CPU value
                                // comes from the host configuration rather than from the sample
                                // line.
                                char[] trimChars = new char[] { '"', '\t', ' ' };
                                if (IsAIX)
                                {
                                    cur_sample.LPARphysCPU = subsec_type.Trim(trimChars);
                                    cur_sample.LPARcapped = parts[12].Trim(trimChars);
                                    cur_sample.LPARsharedMode = parts[11].Trim(trimChars);
                                    cur_sample.LPARmaxCPU = cur_host.lpmxphycpu;
                                    cur_sample.LPARentitled = parts[6].Trim(trimChars);
                                    cur_sample.LPARvirtCPU = parts[3].Trim(trimChars);
                                    cur_sample.LPARweight = parts[7].Trim(trimChars);
                                    cur_sample.LPARpoolIdle = Convert.ToSingle(parts[8].Trim(trimChars));
                                    cur_sample.LPARpoolCPUs = parts[5].Trim(trimChars);
                                }
                                else if (IsLinux)
                                {
                                    cur_sample.LPARphysCPU = subsec_type.Trim(trimChars);
                                    cur_sample.LPARcapped = parts[3].Trim(trimChars);
                                    cur_sample.LPARsharedMode = parts[4].Trim(trimChars);
                                    cur_sample.LPARmaxCPU = parts[5].Trim(trimChars);
                                    cur_sample.LPARentitled = parts[9].Trim(trimChars);
                                    cur_sample.LPARvirtCPU = parts[12].Trim(trimChars);
                                    cur_sample.LPARweight = parts[14].Trim(trimChars);
                                    // Pool idle comes from the change in the cumulative ticks in
                                    // parts[19], e.g. a delta of 1,536,000,000 at a timebase of
                                    // 512,000,000 is 3 seconds, and 3 / 300 stores 0.01. Without a
                                    // timebase line the divisor is 0, and float division yields
                                    // infinity or NaN rather than throwing.
                                    idlenew = Int64.Parse(parts[19].Trim(trimChars));
                                    long idleDelta = idlenew - idleprev;
                                    idleprev = idlenew;
                                    float idleSeconds = (float)idleDelta / (float)timebase;
                                    cur_sample.LPARpoolIdle = idleSeconds / 300f;
                                    cur_sample.LPARpoolCPUs = numPoolCpu;
                                }
                            }
                        }//else section not position 0
                    }//while (line =.... read each line
                    //prepare to read a new config - do not reset host, because iteratively add it to the new one
                    cont = true;//allow read of next environment section
                    // Reset so the next file finalizes its own host on its first data line.
                    firstSection = true;
                    sr.Close();
                    try
                    {
                        // The file's last sample has no following ZZZZ, so it is stored here. With
                        // no host IP the continue skips it and moves on to the next file.
                        cur_sample.ID = Convert.ToInt64(cur_host.ID);
                        if (cur_host["IP_ADDR"].GetType() == typeof(System.DBNull)) continue;
                        cur_sample.IP_ADDR = cur_host.IP_ADDR;
                        if (!cur_sample.IsNull("timestamp"))
                        {
                            SqlCeWrapper.InsertNewRow(cur_sample);
                        }
                    }
                    catch (SqlCeException)
                    {
                        AppendStatus("\nError inserting into performance table " + Environment.NewLine);
                        AppendStatus("Possible reprocessing of the above listed nmon file \n");
                        return 0;
                    }
                }//the using block
            }//for the list of nmon files do all of the above
            // Only a collection created by this page gets its start and end set from the stored
            // samples; an adopted collection keeps its times.
            if (addedRow)
            {
                try
                {
                    minDT = SqlCeWrapper.nmonPerfMinTimeStamp(m_lCollectionID);
                }
                catch (Exception)
                {
                    MessageBox.Show("Could not get minimum performance timestamp");
                    return 0;
                }
                try
                {
                    maxDT = SqlCeWrapper.nmonPerfMaxTimeStamp(m_lCollectionID);
                }
                catch (Exception)
                {
                    MessageBox.Show("Could not get maximum performance timestamp");
                    return 0;
                }

                try
                {
                    SqlCeWrapper.UpdateCollection(m_lCollectionID, minDT, maxDT);
                }
                catch (SqlCeException ex)
                {
                    MessageBox.Show(ex.Message);
                    AppendStatus(" Update of collection row failed, at end of run" + Environment.NewLine);
                    return 0;
                }
            }
            // Files opened, counting ones skipped as neither AIX nor Linux.
            return num_import;
        }
        //try to convert string into timezone value, if fails return blank
        private string getTimeZone(string sTimeZone)
        {
            // Table labels win. Otherwise a label such as "GMT+5:30" returns the text after GMT,
            // "+5:30". A GMT label without a colon, or any other unknown label, yields an empty
            // offset.
            if (m_dictTimeZones.ContainsKey(sTimeZone))
            {
                return m_dictTimeZones[sTimeZone];
            }
            else if (sTimeZone.StartsWith("GMT") && sTimeZone.Contains(":"))
            {
                return sTimeZone.Substring(3);
            }
            else return "";
        }
        /// <summary>
        /// Only traces the unload; no state is cleared.
        /// </summary>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | NmonPage::Page_Unloaded()");
        }

        /// <summary>
        /// Navigates through the hosting navigation service to ImportPage.xaml.
        /// </summary>
        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | NmonPage::PreviousButton_Click()");
            NavigationService nav = NavigationService.GetNavigationService(this);
            nav.Navigate(new Uri("ImportPage.xaml", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Uses the same navigation call and target page as PreviousButton_Click.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | NmonPage::NextButton_Click()");
            NavigationService nav = NavigationService.GetNavigationService(this);
            nav.Navigate(new Uri("ImportPage.xaml", UriKind.RelativeOrAbsolute));
        }
    }
}
