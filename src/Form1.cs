/*
 * Gathers files with chosen extensions from a folder, runs an external tool on each one in turn,
 * and reports the sizes before and after. Menu toggles set boolean type flags. btnAddFiles_Click
 * turns those flags into search patterns and fills three parallel list boxes (paths, sizes before,
 * sizes after), which stay in line by index. btnGo_Click walks the path list from Position,
 * starting the tool once per file and waiting for it, while Application.DoEvents lets
 * btnStop_Click clear Going between files. Position and Going are the shared state that lets a
 * stopped run resume, and message and label text is picked from the installed UI culture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CCB;
using System.Diagnostics;
using System.Globalization;

namespace CompressorizerRedux
{
    public class Form1 : Form
    {
        private Button btnAddFiles;
        private Button btnClear;
        private Button btnGo;
        private Button btnRemove;
        private Button btnStop;
        private CheckBox chkRecursive;
        private ToolStripMenuItem chooseFileTypesToolStripMenuItem;
        private IContainer components;
        /// <summary>
        /// Type flags read by countTrues and btnAddFiles_Click; the click handlers keep each one
        /// equal to the Checked state of its menu item.
        /// </summary>
        public bool dbc;
        private ToolStripMenuItem dbcToolStripMenuItem;
        private FolderBrowserDialog folderBrowserDialog1;
        /// <summary>
        /// 1 while btnGo_Click is running, 0 otherwise; btnStop_Click sets it to 0, and the loop
        /// checks it before each file.
        /// </summary>
        public int Going;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;

        private Label label7;

        private Label label8;

        private Label lblAfterTotal;

        private Label lblFiles;

        private Label lblOutOf;

        private Label lblPreTotal;

        private Label lblProgress;

        private Label lblSaved;

        private ListBox lstAftersize;

        private ListBox lstFiles;

        private ListBox lstPresize;

        private MenuStrip menuStrip1;

        public bool nhd;
        private ToolStripMenuItem nhdToolStripMenuItem;
        private ToolStripMenuItem packageToolStripMenuItem;
        /// <summary>
        /// Index of the next file to process when Go is pressed, so after a stopped run it also
        /// equals the number of entries in lstAftersize; Clear and the end of a full run reset it
        /// to 0.
        /// </summary>
        public int Position;
        private ProgressBar progressBar1;
        private RadioButton rdoDecrapify;
        private RadioButton rdoNormal;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem selectNoneToolStripMenuItem;
        public bool sim;
        public bool sims3;
        private ToolStripMenuItem sims3packToolStripMenuItem;
        private ToolStripMenuItem sims3ToolStripMenuItem;
        private ToolStripMenuItem simToolStripMenuItem;
        public bool world;
        /// <summary>
        /// package and sims3pack start true to match the two menu items created checked in
        /// InitializeComponent, so the first Add already has two patterns.
        /// </summary>
        public bool package = true;
        public bool sims3pack = true;
        private ToolTip toolTip1;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem tsmiHanHua;
        private ToolStripMenuItem worldToolStripMenuItem;

        public Form1()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Reads the culture of the installed operating system rather than the thread's culture,
        /// lowercased so that "zh-CN" matches the case labels; any other culture falls to the
        /// default branch.
        /// </summary>
        private static string GetSystemLanguage()
        {
            return CultureInfo.InstalledUICulture.Name.ToLower();//获取当前语言环境名称
        }
        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            // A cancelled dialog adds nothing. The type check runs after the folder dialog closes,
            // so with no types chosen the user still picks a folder before seeing the error.
            if (this.folderBrowserDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (this.countTrues() == 0)
            {
                switch (GetSystemLanguage())
                {
                    case "zh-cn":
                    default:
                        MessageBox.Show("至少选择一个文件类型！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                    case "zh-tw":
                    case "zh-hk":
                        MessageBox.Show("至少選擇一個文件類型！", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                }
            }
            else
            {
                // countTrues sizes the array to the number of set flags, and each if below fills
                // one slot in a fixed order, so both must list the same flags. For example, with
                // package and dbc set the length is 2, with "*.package" at 0 and "*.dbc" at 1.
                string[] patterns = new string[this.countTrues()];
                int i = 0;
                if (package)
                {
                    patterns[i] = "*.package";
                    i++;
                }
                if (nhd)
                {
                    patterns[i] = "*.nhd";
                    i++;
                }
                if (dbc)
                {
                    patterns[i] = "*.dbc";
                    i++;
                }
                if (world)
                {
                    patterns[i] = "*.world";
                    i++;
                }
                if (sim)
                {
                    patterns[i] = "*.sim";
                    i++;
                }
                if (sims3)
                {
                    patterns[i] = "*.sims3";
                    i++;
                }
                if (sims3pack)
                {
                    patterns[i] = "*.sims3pack";
                    i++;
                }
                // Appends every match without checking for paths already listed, adding each path
                // and its size to lstFiles and lstPresize together so the two lists keep equal
                // counts.
                for (int j = 0; j < patterns.Length; j++)
                {
                    string[] files = IOTools.GetFiles(this.folderBrowserDialog1.SelectedPath, patterns[j], this.chkRecursive.Checked);
                    for (int k = 0; k < files.Length; k++)
                    {
                        this.lstFiles.Items.Add(files[k]);
                        FileInfo info = new FileInfo(files[k]);
                        // Size in whole KB, truncated: a 1500-byte file is listed as 1.
                        this.lstPresize.Items.Add((info.Length / 0x400L).ToString());
                    }
                }
                this.lblFiles.Text = this.lstFiles.Items.Count.ToString();
                int totalKB = 0;
                for (int j = 0; j < this.lstPresize.Items.Count; j++)
                {
                    totalKB += Convert.ToInt32(this.lstPresize.Items[j].ToString());
                }
                // Sum of the KB entries in whole MB, truncated: 2048 KB shows 2 and 500 KB shows 0.
                // btnRemove_Click and the after total in btnGo_Click repeat this formula, so keep
                // them alike.
                this.lblPreTotal.Text = (totalKB / 0x400).ToString();
            }
        }

        /// <summary>
        /// Returns the three lists, the six count labels, the progress bar and both counters to
        /// their start state, so the next Go begins from the first file.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            this.lstFiles.Items.Clear();
            this.lstPresize.Items.Clear();
            this.lstAftersize.Items.Clear();
            this.progressBar1.Value = 0;
            this.Going = 0;
            this.Position = 0;
            this.btnAddFiles.Enabled = true;
            this.btnRemove.Enabled = true;
            this.lblPreTotal.Text = "0";
            this.lblAfterTotal.Text = "0";
            this.lblSaved.Text = "0";
            this.lblOutOf.Text = "0";
            this.lblProgress.Text = "0";
            this.lblFiles.Text = "0";
            this.btnGo.Enabled = true;
        }



        /// <summary>
        /// Runs on the UI thread: each StartProcess call blocks until the tool exits, and
        /// Application.DoEvents between files is the only point where a Stop click or other input
        /// is handled.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            this.Going = 1;
            this.lblOutOf.Text = this.lstFiles.Items.Count.ToString();
            this.progressBar1.Minimum = 0;
            this.progressBar1.Maximum = this.lstFiles.Items.Count;
            this.progressBar1.Value = this.Position;
            this.btnAddFiles.Enabled = false;
            this.btnRemove.Enabled = false;
            this.btnClear.Enabled = false;
            this.btnGo.Enabled = false;
            this.btnStop.Enabled = true;
            // Starts at Position so a run resumed after Stop skips files already done.
            // lstAftersize holds one entry for each file done, so its indices line up with lstFiles
            // because of this.
            for (int i = this.Position; i < this.lstFiles.Items.Count; i++)
            {
                // Going drops to 0 only when btnStop_Click runs inside DoEvents, so the stop is
                // seen here before the next file starts.
                if (this.Going > 0)
                {
                    // The mode radio buttons only choose whether StartProcess adds its extra flag;
                    // the tool path is always s3rc.exe in the application's startup folder.
                    if (this.rdoDecrapify.Checked)
                    {
                        this.StartProcess(Application.StartupPath + "/s3rc.exe", this.lstFiles.Items[i].ToString(), true);
                    }
                    else
                    {
                        this.StartProcess(Application.StartupPath + "/s3rc.exe", this.lstFiles.Items[i].ToString(), false);
                    }
                    // The size is read again from the same path after the tool exits, so the after
                    // column shows what the tool left at that path.
                    FileInfo info = new FileInfo(this.lstFiles.Items[i].ToString());
                    this.lstAftersize.Items.Add((info.Length / 0x400L).ToString());
                    this.lstFiles.SelectedIndex = i;
                    this.lstPresize.SelectedIndex = i;
                    this.lstAftersize.SelectedIndex = this.lstAftersize.Items.Count - 1;
                    // The label and the bar both show the number of files done.
                    this.lblProgress.Text = (i + 1).ToString();
                    this.progressBar1.Value = i + 1;
                    Application.DoEvents();
                    // Holds the index of the last finished file, and the stop branch adds one, so
                    // a run stopped after files 0 to 3 resumes at index 4.
                    this.Position = i;
                }
                else
                {
                    // Returns without totals or a message; btnStop_Click has already reset the
                    // buttons, and Position now points at the first file not yet done.
                    this.Position++;
                    this.Going = 0;
                    return;
                }
            }
            int totalKB = 0;
            for (int j = 0; j < this.lstAftersize.Items.Count; j++)
            {
                totalKB += Convert.ToInt32(this.lstAftersize.Items[j].ToString());
            }
            // Same formula as the before total, so lblSaved below, the difference of the two
            // label texts, is 0 when nothing shrank. Example: 2048 KB after shows 2.
            this.lblAfterTotal.Text = (totalKB / 0x400).ToString();
            // Both label texts are parsed as integers, so lblPreTotal must hold a number; Add,
            // Remove and Clear are what set it.
            this.lblSaved.Text = (Convert.ToInt32(this.lblPreTotal.Text) - Convert.ToInt32(this.lblAfterTotal.Text)).ToString();
            switch (GetSystemLanguage())
            {
                case "zh-cn":
                default:
                    MessageBox.Show("操作成功！节省空间 " + this.lblSaved.Text + " MB！", "操作成功！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case "zh-tw":
                case "zh-hk":
                    MessageBox.Show("操作成功！節省空間" + this.lblSaved.Text + " MB！", "操作成功！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
            }
            // After a full run Go stays disabled until Clear is pressed, and Position and Going
            // return to 0.
            this.btnClear.Enabled = true;
            this.btnGo.Enabled = false;
            this.btnStop.Enabled = false;
            this.progressBar1.Value = 0;
            this.Position = 0;
            this.Going = 0;
        }

        /// <summary>
        /// Acts on the lstFiles selection only; the selection handlers keep the other lists
        /// selected at the same index.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (this.lstFiles.SelectedIndex == -1)
            {
                switch (GetSystemLanguage())
                {
                    case "zh-cn":
                    default:
                        MessageBox.Show("请选择一个列表项！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                    case "zh-tw":
                    case "zh-hk":
                        MessageBox.Show("請選擇一個列表項！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                }
            }
            else
            {
                int selectedIndex = this.lstFiles.SelectedIndex;
                // Removes the same index from the parallel lists so they stay aligned. A file
                // already done by a stopped run also leaves lstAftersize, and the resume point
                // moves back with it.
                this.lstPresize.Items.RemoveAt(selectedIndex);
                this.lstFiles.Items.RemoveAt(selectedIndex);
                if (selectedIndex < this.Position)
                {
                    this.lstAftersize.Items.RemoveAt(selectedIndex);
                    this.Position--;
                }
                int totalKB = 0;
                for (int i = 0; i < this.lstPresize.Items.Count; i++)
                {
                    totalKB += Convert.ToInt32(this.lstPresize.Items[i].ToString());
                }
                this.lblPreTotal.Text = (totalKB / 0x400).ToString();
                this.lblFiles.Text = this.lstPresize.Items.Count.ToString();
            }
        }

        /// <summary>
        /// Only clears the flag and re-enables buttons; the loop in btnGo_Click notices the change
        /// at its next check, after the current file's tool has exited.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            this.Going = 0;
            this.btnStop.Enabled = false;
            this.btnGo.Enabled = true;
            this.btnAddFiles.Enabled = true;
            this.btnRemove.Enabled = true;
            this.btnClear.Enabled = true;
        }
        /// <summary>
        /// Counts the set type flags, giving 0 to 7. btnAddFiles_Click rejects the add when the
        /// count is 0 and otherwise uses it to size its pattern array.
        /// </summary>
        private int countTrues()
        {
            int count = 0;
            if (this.package)
            {
                count++;
            }
            if (this.nhd)
            {
                count++;
            }
            if (this.dbc)
            {
                count++;
            }
            if (this.world)
            {
                count++;
            }
            if (this.sim)
            {
                count++;
            }
            if (this.sims3)
            {
                count++;
            }
            if (this.sims3pack)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// Flips the menu item's Checked by hand and sets the flag with it, so the flag and the
        /// check mark change together; each type's toggle handler follows the same pattern.
        /// </summary>
        private void dbcToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dbcToolStripMenuItem.Checked)
            {
                this.dbcToolStripMenuItem.Checked = false;
                this.dbc = false;
            }
            else
            {
                this.dbcToolStripMenuItem.Checked = true;
                this.dbc = true;
            }
        }

        /// <summary>
        /// Disposes the component container, which holds toolTip1 because that tooltip was created
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control, sets the simplified Chinese default text and wires the
        /// event handlers. Stop starts disabled and rdoDecrapify starts checked, so a first run
        /// passes the extra flag to the tool.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (Form1));
            this.lstFiles = new ListBox();
            this.lstPresize = new ListBox();
            this.lstAftersize = new ListBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.lblFiles = new Label();
            this.label3 = new Label();
            this.lblPreTotal = new Label();
            this.lblAfterTotal = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.btnAddFiles = new Button();
            this.btnRemove = new Button();
            this.btnGo = new Button();
            this.label7 = new Label();
            this.lblSaved = new Label();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.chkRecursive = new CheckBox();
            this.progressBar1 = new ProgressBar();
            this.lblOutOf = new Label();
            this.lblProgress = new Label();
            this.label8 = new Label();
            this.btnClear = new Button();
            this.btnStop = new Button();
            this.menuStrip1 = new MenuStrip();
            this.chooseFileTypesToolStripMenuItem = new ToolStripMenuItem();
            this.packageToolStripMenuItem = new ToolStripMenuItem();
            this.sims3packToolStripMenuItem = new ToolStripMenuItem();
            this.worldToolStripMenuItem = new ToolStripMenuItem();
            this.dbcToolStripMenuItem = new ToolStripMenuItem();
            this.simToolStripMenuItem = new ToolStripMenuItem();
            this.nhdToolStripMenuItem = new ToolStripMenuItem();
            this.sims3ToolStripMenuItem = new ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new ToolStripMenuItem();
            this.selectNoneToolStripMenuItem = new ToolStripMenuItem();
            this.groupBox1 = new GroupBox();
            this.rdoDecrapify = new RadioButton();
            this.rdoNormal = new RadioButton();
            this.toolTip1 = new ToolTip(this.components);
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.tsmiHanHua = new ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.lstFiles.HorizontalScrollbar = true;
            this.lstFiles.ItemHeight = 12;
            this.lstFiles.Location = new Point(10, 0x30);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new Size(720, 268);
            this.lstFiles.TabIndex = 0;
            this.lstFiles.SelectedIndexChanged += new EventHandler(this.lstFiles_SelectedIndexChanged);
            this.lstPresize.ItemHeight = 12;
            this.lstPresize.Location = new Point(730, 0x30);
            this.lstPresize.Name = "lstPresize";
            this.lstPresize.Size = new Size(0x69, 268);
            this.lstPresize.TabIndex = 1;
            this.lstPresize.SelectedIndexChanged += new EventHandler(this.lstPresize_SelectedIndexChanged);
            this.lstAftersize.ItemHeight = 12;
            this.lstAftersize.Location = new Point(0x343, 0x30);
            this.lstAftersize.Name = "lstAftersize";
            this.lstAftersize.Size = new Size(0x6a, 268);
            this.lstAftersize.TabIndex = 2;
            this.lstAftersize.SelectedIndexChanged += new EventHandler(this.lstAftersize_SelectedIndexChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 0x1f);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x71, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "需要压缩的文件列表";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 0x146);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x3b, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "总文件数:";
            this.lblFiles.Location = new Point(0x4b, 0x146);
            this.lblFiles.Name = "lblFiles";
            this.lblFiles.Size = new Size(0x9a, 0x11);
            this.lblFiles.TabIndex = 5;
            this.lblFiles.Text = "0";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x28d, 0x141);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x47, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "总大小(MB):";
            this.label3.TextAlign = ContentAlignment.TopCenter;
            this.lblPreTotal.Location = new Point(730, 0x141);
            this.lblPreTotal.Name = "lblPreTotal";
            this.lblPreTotal.Size = new Size(0x69, 0x11);
            this.lblPreTotal.TabIndex = 7;
            this.lblPreTotal.Text = "0";
            this.lblAfterTotal.Location = new Point(0x343, 0x141);
            this.lblAfterTotal.Name = "lblAfterTotal";
            this.lblAfterTotal.Size = new Size(0x6a, 0x11);
            this.lblAfterTotal.TabIndex = 8;
            this.lblAfterTotal.Text = "0";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x299, 0x1f);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x3b, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "大小(KB):";
            this.label4.TextAlign = ContentAlignment.TopRight;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(730, 0x1f);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x35, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "处理之前";
            this.label5.TextAlign = ContentAlignment.TopCenter;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x343, 0x1f);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x35, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "处理之后";
            this.label6.TextAlign = ContentAlignment.TopCenter;
            this.btnAddFiles.Location = new Point(0x13, 0x167);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new Size(0xd3, 0x19);
            this.btnAddFiles.TabIndex = 12;
            this.btnAddFiles.Text = "添加文件到列表";
            this.btnAddFiles.Click += new EventHandler(this.btnAddFiles_Click);
            this.btnRemove.Location = new Point(0x1fd, 0x167);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(0xdd, 0x19);
            this.btnRemove.TabIndex = 13;
            this.btnRemove.Text = "从列表中移除所选文件";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.btnGo.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnGo.Location = new Point(0x15a, 0x192);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new Size(0x43, 0x1a);
            this.btnGo.TabIndex = 14;
            this.btnGo.Text = "应用!";
            this.btnGo.Click += new EventHandler(this.btnGo_Click);
            this.label7.AutoSize = true;
            this.label7.Location = new Point(736, 0x1a3);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x53, 12);
            this.label7.TabIndex = 15;
            this.label7.Text = "节省空间(MB):";
            this.label7.TextAlign = ContentAlignment.MiddleCenter;
            this.lblSaved.Location = new Point(0x339, 0x1a3);
            this.lblSaved.Name = "lblSaved";
            this.lblSaved.Size = new Size(0x74, 0x11);
            this.lblSaved.TabIndex = 0x10;
            this.lblSaved.Text = "0";
            this.chkRecursive.Location = new Point(240, 0x199);
            this.chkRecursive.Name = "chkRecursive";
            this.chkRecursive.Size = new Size(0x60, 0x11);
            this.chkRecursive.TabIndex = 0x11;
            this.chkRecursive.Text = "遍历子目录?";
            this.progressBar1.Location = new Point(240, 360);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(0x103, 0x17);
            this.progressBar1.TabIndex = 0x12;
            this.lblOutOf.Location = new Point(0x19d, 0x153);
            this.lblOutOf.Name = "lblOutOf";
            this.lblOutOf.Size = new Size(0x56, 0x11);
            this.lblOutOf.TabIndex = 0x13;
            this.lblOutOf.Text = "0";
            this.lblOutOf.TextAlign = ContentAlignment.TopRight;
            this.lblProgress.Location = new Point(0xee, 0x153);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new Size(0x56, 0x11);
            this.lblProgress.TabIndex = 20;
            this.lblProgress.Text = "0";
            this.label8.AutoSize = true;
            this.label8.Location = new Point(0x162, 0x153);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x1d, 12);
            this.label8.TabIndex = 0x15;
            this.label8.Text = "处理";
            this.label8.TextAlign = ContentAlignment.TopCenter;
            this.btnClear.Location = new Point(0x1fd, 400);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(0xdd, 0x1a);
            this.btnClear.TabIndex = 0x16;
            this.btnClear.Text = "清空文件列表";
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnStop.Enabled = false;
            this.btnStop.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnStop.Location = new Point(0x1b0, 0x192);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(0x43, 0x1a);
            this.btnStop.TabIndex = 0x17;
            this.btnStop.Text = "停止!";
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.chooseFileTypesToolStripMenuItem, this.tsmiHanHua });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(0x3b7, 0x19);
            this.menuStrip1.TabIndex = 0x18;
            this.menuStrip1.Text = "menuStrip1";
            this.chooseFileTypesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.packageToolStripMenuItem, this.sims3packToolStripMenuItem, this.worldToolStripMenuItem, this.dbcToolStripMenuItem, this.simToolStripMenuItem, this.nhdToolStripMenuItem, this.sims3ToolStripMenuItem, this.toolStripMenuItem1, this.selectAllToolStripMenuItem, this.selectNoneToolStripMenuItem });
            this.chooseFileTypesToolStripMenuItem.Name = "chooseFileTypesToolStripMenuItem";
            this.chooseFileTypesToolStripMenuItem.Size = new Size(92, 0x15);
            this.chooseFileTypesToolStripMenuItem.Text = "选择文件类型";
            this.packageToolStripMenuItem.Checked = true;
            this.packageToolStripMenuItem.CheckState = CheckState.Checked;
            this.packageToolStripMenuItem.Name = "packageToolStripMenuItem";
            this.packageToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.packageToolStripMenuItem.Text = ".package";
            this.packageToolStripMenuItem.Click += new EventHandler(this.packageToolStripMenuItem_Click);
            this.sims3packToolStripMenuItem.Checked = true;
            this.sims3packToolStripMenuItem.CheckState = CheckState.Checked;
            this.sims3packToolStripMenuItem.Name = "sims3packToolStripMenuItem";
            this.sims3packToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.sims3packToolStripMenuItem.Text = ".sims3pack";
            this.sims3packToolStripMenuItem.Click += new EventHandler(this.sims3packToolStripMenuItem_Click);
            this.worldToolStripMenuItem.Name = "worldToolStripMenuItem";
            this.worldToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.worldToolStripMenuItem.Text = ".world";
            this.worldToolStripMenuItem.Click += new EventHandler(this.worldToolStripMenuItem_Click);
            this.dbcToolStripMenuItem.Name = "dbcToolStripMenuItem";
            this.dbcToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.dbcToolStripMenuItem.Text = ".dbc";
            this.dbcToolStripMenuItem.Click += new EventHandler(this.dbcToolStripMenuItem_Click);
            this.simToolStripMenuItem.Name = "simToolStripMenuItem";
            this.simToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.simToolStripMenuItem.Text = ".sim";
            this.simToolStripMenuItem.Click += new EventHandler(this.simToolStripMenuItem_Click);
            this.nhdToolStripMenuItem.Name = "nhdToolStripMenuItem";
            this.nhdToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.nhdToolStripMenuItem.Text = ".nhd";
            this.nhdToolStripMenuItem.Click += new EventHandler(this.nhdToolStripMenuItem_Click);
            this.sims3ToolStripMenuItem.Name = "sims3ToolStripMenuItem";
            this.sims3ToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.sims3ToolStripMenuItem.Text = ".sims3";
            this.sims3ToolStripMenuItem.Click += new EventHandler(this.sims3ToolStripMenuItem_Click);
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.selectAllToolStripMenuItem.Text = "选择全部";
            this.selectAllToolStripMenuItem.Click += new EventHandler(this.selectAllToolStripMenuItem_Click);
            this.selectNoneToolStripMenuItem.Name = "selectNoneToolStripMenuItem";
            this.selectNoneToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.selectNoneToolStripMenuItem.Text = "全部不选择";
            this.selectNoneToolStripMenuItem.Click += new EventHandler(this.selectNoneToolStripMenuItem_Click);
            this.groupBox1.Controls.Add(this.rdoDecrapify);
            this.groupBox1.Controls.Add(this.rdoNormal);
            this.groupBox1.Location = new Point(0x13, 390);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0xd3, 0x30);
            this.groupBox1.TabIndex = 0x19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "模式";
            this.rdoDecrapify.AutoSize = true;
            this.rdoDecrapify.Checked = true;
            this.rdoDecrapify.Location = new Point(120, 20);
            this.rdoDecrapify.Name = "rdoDecrapify";
            this.rdoDecrapify.Size = new Size(0x2f, 0x10);
            this.rdoDecrapify.TabIndex = 1;
            this.rdoDecrapify.TabStop = true;
            this.rdoDecrapify.Text = "效率";
            this.toolTip1.SetToolTip(this.rdoDecrapify, "文件处理速度比一般模式速度更快");
            this.rdoDecrapify.UseVisualStyleBackColor = true;
            this.rdoNormal.AutoSize = true;
            this.rdoNormal.Location = new Point(0x2a, 20);
            this.rdoNormal.Name = "rdoNormal";
            this.rdoNormal.Size = new Size(0x2f, 0x10);
            this.rdoNormal.TabIndex = 0;
            this.rdoNormal.Text = "一般";
            this.toolTip1.SetToolTip(this.rdoNormal, "文件处理速度比效率模式慢");
            this.rdoNormal.UseVisualStyleBackColor = true;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(0x95, 6);
            this.tsmiHanHua.Name = "tsmiHanHua";
            this.tsmiHanHua.Size = new Size(0x67, 0x15);
            this.tsmiHanHua.Text = "汉化：Ralnevio";
            this.tsmiHanHua.Click += new EventHandler(this.tsmiHanHua_Click);
            base.AutoScaleBaseSize = new Size(6, 14);
            base.ClientSize = new Size(0x3b7, 450);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.btnStop);
            base.Controls.Add(this.btnClear);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.lblProgress);
            base.Controls.Add(this.lblOutOf);
            base.Controls.Add(this.progressBar1);
            base.Controls.Add(this.chkRecursive);
            base.Controls.Add(this.lblSaved);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.btnGo);
            base.Controls.Add(this.btnRemove);
            base.Controls.Add(this.btnAddFiles);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.lblAfterTotal);
            base.Controls.Add(this.lblPreTotal);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.lblFiles);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.lstAftersize);
            base.Controls.Add(this.lstPresize);
            base.Controls.Add(this.lstFiles);
            base.Controls.Add(this.menuStrip1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MainMenuStrip = this.menuStrip1;
            base.MaximizeBox = false;
            base.Name = "Form1";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Compressorizer 终极版! - 将包文件重新封装成更小的";
            base.Load += new EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Each of the three selection handlers copies its index to the other lists; setting an
        /// index a list already has raises no further event, so the chain stops after one round.
        /// </summary>
        private void lstAftersize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lstFiles.SelectedIndex = this.lstAftersize.SelectedIndex;
            this.lstPresize.SelectedIndex = this.lstAftersize.SelectedIndex;
        }

        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lstPresize.SelectedIndex = this.lstFiles.SelectedIndex;
            try
            {
                // lstAftersize can hold fewer items than lstFiles before or during a run, and
                // setting an index past its end throws ArgumentOutOfRangeException. That exception
                // is swallowed so the other two lists still follow the selection.
                this.lstAftersize.SelectedIndex = this.lstFiles.SelectedIndex;
            }
            catch
            {
            }
        }

        private void lstPresize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lstFiles.SelectedIndex = this.lstPresize.SelectedIndex;
            try
            {
                // Same reason as in lstFiles_SelectedIndexChanged: the after list may be shorter
                // than this one.
                this.lstAftersize.SelectedIndex = this.lstPresize.SelectedIndex;
            }
            catch
            {
            }
        }

        private void nhdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.nhdToolStripMenuItem.Checked)
            {
                this.nhdToolStripMenuItem.Checked = false;
                this.nhd = false;
            }
            else
            {
                this.nhdToolStripMenuItem.Checked = true;
                this.nhd = true;
            }
        }

        private void packageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.packageToolStripMenuItem.Checked)
            {
                this.packageToolStripMenuItem.Checked = false;
                this.package = false;
            }
            else
            {
                this.packageToolStripMenuItem.Checked = true;
                this.package = true;
            }
        }

        /// <summary>
        /// Sets every menu check and every flag; the flags drive Add while the checks drive the
        /// single toggles, so both have to be set.
        /// </summary>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.packageToolStripMenuItem.Checked = true;
            this.sims3packToolStripMenuItem.Checked = true;
            this.worldToolStripMenuItem.Checked = true;
            this.dbcToolStripMenuItem.Checked = true;
            this.simToolStripMenuItem.Checked = true;
            this.nhdToolStripMenuItem.Checked = true;
            this.sims3ToolStripMenuItem.Checked = true;
            this.world = true;
            this.package = true;
            this.dbc = true;
            this.sim = true;
            this.sims3pack = true;
            this.nhd = true;
            this.sims3 = true;
        }

        /// <summary>
        /// Leaves countTrues at 0, so Add shows its error until a type is chosen again.
        /// </summary>
        private void selectNoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.packageToolStripMenuItem.Checked = false;
            this.sims3packToolStripMenuItem.Checked = false;
            this.worldToolStripMenuItem.Checked = false;
            this.dbcToolStripMenuItem.Checked = false;
            this.simToolStripMenuItem.Checked = false;
            this.nhdToolStripMenuItem.Checked = false;
            this.sims3ToolStripMenuItem.Checked = false;
            this.world = false;
            this.package = false;
            this.dbc = false;
            this.sim = false;
            this.sims3pack = false;
            this.nhd = false;
            this.sims3 = false;
        }

        private void sims3packToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.sims3packToolStripMenuItem.Checked)
            {
                this.sims3packToolStripMenuItem.Checked = false;
                this.sims3pack = false;
            }
            else
            {
                this.sims3packToolStripMenuItem.Checked = true;
                this.sims3pack = true;
            }
        }

        private void sims3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.sims3ToolStripMenuItem.Checked)
            {
                this.sims3ToolStripMenuItem.Checked = false;
                this.sims3 = false;
            }
            else
            {
                this.sims3ToolStripMenuItem.Checked = true;
                this.sims3 = true;
            }
        }

        private void simToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.simToolStripMenuItem.Checked)
            {
                this.simToolStripMenuItem.Checked = false;
                this.sim = false;
            }
            else
            {
                this.simToolStripMenuItem.Checked = true;
                this.sim = true;
            }
        }

        /// <summary>
        /// Starts the executable at Path with no window and no shell. It wraps fileName in quotes
        /// so a path with spaces arrives as one argument, puts -fD first when decrap is true, and
        /// blocks until the process exits.
        /// </summary>
        private void StartProcess(string Path, string fileName, bool decrap)
        {
            Process process = new Process();
            process.StartInfo.FileName = Path;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            if (decrap)
            {
                process.StartInfo.Arguments = "-fD \"" + fileName + "\"";
            }
            else
            {
                process.StartInfo.Arguments = "\"" + fileName + "\"";
            }
            process.Start();
            process.WaitForExit();
        }

        private void worldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.worldToolStripMenuItem.Checked)
            {
                this.worldToolStripMenuItem.Checked = false;
                this.world = false;
            }
            else
            {
                this.worldToolStripMenuItem.Checked = true;
                this.world = true;
            }
        }

        /// <summary>
        /// Only zh-tw and zh-hk replace the designer text with traditional Chinese; every other
        /// culture keeps what InitializeComponent set.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            switch (GetSystemLanguage())
            {
                case "zh-tw":
                case "zh-hk":
                    this.Text = "Compressorizer 終極版! - 將包文件重新封裝成更小的";
                    this.chooseFileTypesToolStripMenuItem.Text = "選擇文件類型";
                    this.selectAllToolStripMenuItem.Text = "選擇全部";
                    this.selectNoneToolStripMenuItem.Text = "全部不選擇";
                    this.tsmiHanHua.Text = "漢化：Ralnevio";
                    this.label1.Text = "需要壓縮的文件列表";
                    this.label2.Text = "總文件數:";
                    this.label3.Text = "總大小(MB):";
                    this.label5.Text = "處理之前";
                    this.label6.Text = "處理之後";
                    this.label7.Text = "節省空間(MB):";
                    this.label8.Text = "處理";
                    this.btnAddFiles.Text = "添加文件到列表";
                    this.btnRemove.Text = "從列表中移除所選文件";
                    this.chkRecursive.Text = "遍歷子目錄?";
                    this.btnGo.Text = "應用!";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens a fixed web address with the shell's default handler.
        /// </summary>
        private void tsmiHanHua_Click(object sender, EventArgs e)
        {
            Process.Start("http://game.ali213.net/forum-242-1.html");
        }

    }
}
