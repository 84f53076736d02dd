/*
 * Checks Form1's controls outside a recompression run: the file-type menu and its flags, adding
 * files from the chosen folder with their sizes, removing and clearing rows, and keeping the
 * selections of the three lists in step. Each test owns a FormDriver, and so a fresh form and
 * temporary folder. Types pairs each menu item's field name with the bool field that the form
 * keeps for that extension, which the tests read by reflection.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CompressorizerRedux.Tests
{
    public class FormTests
    {
        private static readonly string[][] Types =
        {
            new[] { "packageToolStripMenuItem", "package" },
            new[] { "sims3packToolStripMenuItem", "sims3pack" },
            new[] { "worldToolStripMenuItem", "world" },
            new[] { "dbcToolStripMenuItem", "dbc" },
            new[] { "simToolStripMenuItem", "sim" },
            new[] { "nhdToolStripMenuItem", "nhd" },
            new[] { "sims3ToolStripMenuItem", "sims3" },
        };

        [Fact]
        public void StartShowsTheWindowWithPackageTypesChecked()
        {
            using (FormDriver d = new FormDriver())
            {
                Assert.True(d.Form.Visible);
                Assert.NotNull(d.Form.Icon);
                Assert.True(d.Get<Button>("btnGo").Enabled);
                Assert.False(d.Get<Button>("btnStop").Enabled);
                foreach (string[] type in Types)
                {
                    // Only the package and sims3pack types start checked, in the menu and in the
                    // flags alike.
                    bool startsChecked = type[1] == "package" || type[1] == "sims3pack";
                    Assert.Equal(startsChecked, d.Get<ToolStripMenuItem>(type[0]).Checked);
                    Assert.Equal(startsChecked, d.Get<bool>(type[1]));
                }
            }
        }

        [Fact]
        public void FileTypeItemsToggleTheirFlags()
        {
            using (FormDriver d = new FormDriver())
            {
                foreach (string[] type in Types)
                {
                    // Each click flips one type, so after the loop package and sims3pack are off
                    // and the other five are on.
                    bool before = d.Get<bool>(type[1]);
                    d.Click(type[0]);
                    Assert.Equal(!before, d.Get<ToolStripMenuItem>(type[0]).Checked);
                    Assert.Equal(!before, d.Get<bool>(type[1]));
                }
                d.Click("selectAllToolStripMenuItem");
                Assert.All(Types, t => Assert.True(d.Get<ToolStripMenuItem>(t[0]).Checked && d.Get<bool>(t[1])));
                d.Click("selectNoneToolStripMenuItem");
                Assert.All(Types, t => Assert.False(d.Get<ToolStripMenuItem>(t[0]).Checked || d.Get<bool>(t[1])));

                // With no type chosen, adding files opens a dialog whose caption the driver
                // records, and the list stays empty even though a.package is in the folder.
                d.MakeFile("a.package", 2048);
                d.AddFiles(d.Folder);
                Assert.Equal("错误", d.Dialogs.Last());
                Assert.Empty(d.Items("lstFiles"));
            }
        }

        [Fact]
        public void AddFilesListsTheChosenTypesWithSizes()
        {
            using (FormDriver d = new FormDriver())
            {
                string a = d.MakeFile("a.package", 1536);
                string b = d.MakeFile("b.sims3pack", 2 * 1024 * 1024 + 100);
                d.MakeFile("c.txt", 4096);
                string sub = d.MakeFile(Path.Combine("sub", "d.package"), 1024 * 1024 - 1);
                d.MakeFile(Path.Combine("sub", "e.world"), 4096);

                // Without chkRecursive, only top-level files of checked types are added: c.txt
                // matches no type, and the sub folder is skipped.
                d.AddFiles(d.Folder);
                Assert.Equal(new[] { a, b }, d.Items("lstFiles"));
                // Sizes are listed in whole kilobytes, truncated: 1536 bytes give 1 and 2 MB plus
                // 100 bytes give 2048, so lblPreTotal is 2049 / 1024 = 2.
                Assert.Equal(new[] { "1", "2048" }, d.Items("lstPresize"));
                Assert.Equal("2", d.Label("lblFiles"));
                Assert.Equal("2", d.Label("lblPreTotal"));

                d.Click("btnClear");
                d.Get<CheckBox>("chkRecursive").Checked = true;
                d.AddFiles(d.Folder);
                // Compared sorted because the recursive search may return the subfolder's file at
                // any position; d.package adds 1023 KB, so the total is (1 + 2048 + 1023) / 1024 =
                // 3.
                Assert.Equal(new[] { a, b, sub }.OrderBy(p => p), d.Items("lstFiles").OrderBy(p => p));
                Assert.Equal("3", d.Label("lblFiles"));
                Assert.Equal("3", d.Label("lblPreTotal"));

                // Cancelling the folder dialog adds nothing, not even the folder chosen before.
                d.Answer = DialogResult.Cancel;
                d.Click("btnAddFiles");
                Assert.Equal(3, d.Items("lstFiles").Length);
                Assert.Equal("3", d.Label("lblFiles"));
            }
        }

        [Fact]
        public void RemoveTakesTheSelectedRowOut()
        {
            using (FormDriver d = new FormDriver())
            {
                string a = d.MakeFile("a.package", 3 * 1024 * 1024);
                d.MakeFile("b.package", 1024 * 1024);
                d.AddFiles(d.Folder);
                // 3072 + 1024 KB is 4096 KB, shown as 4; removing row 1 leaves 3072 KB, shown as
                // 3.
                Assert.Equal("4", d.Label("lblPreTotal"));

                d.Get<ListBox>("lstFiles").SelectedIndex = 1;
                d.Click("btnRemove");
                Assert.Equal(new[] { a }, d.Items("lstFiles"));
                Assert.Equal(new[] { "3072" }, d.Items("lstPresize"));
                Assert.Equal("1", d.Label("lblFiles"));
                Assert.Equal("3", d.Label("lblPreTotal"));

                // With no row selected, Remove only shows a notice dialog and leaves the lists and
                // labels as they were.
                d.Get<ListBox>("lstFiles").SelectedIndex = -1;
                d.Click("btnRemove");
                Assert.Equal("提示", d.Dialogs.Last());
                Assert.Equal(new[] { a }, d.Items("lstFiles"));
                Assert.Equal("1", d.Label("lblFiles"));
            }
        }

        [Fact]
        public void ClearResetsListsLabelsAndButtons()
        {
            using (FormDriver d = new FormDriver())
            {
                d.MakeFile("a.sims3pack", 5000);
                d.AddFiles(d.Folder);
                // Go runs s3rc.exe on the sims3pack, which it leaves unchanged, and btnGo is left
                // disabled when the run is done.
                d.Click("btnGo");
                Assert.False(d.Get<Button>("btnGo").Enabled);

                d.Click("btnClear");
                Assert.Empty(d.Items("lstFiles"));
                Assert.Empty(d.Items("lstPresize"));
                Assert.Empty(d.Items("lstAftersize"));
                // Clear sets every count and total label to 0, empties all three lists and the
                // progress bar, and leaves Go, Add files and Remove enabled.
                foreach (string label in new[] { "lblFiles", "lblPreTotal", "lblAfterTotal", "lblSaved", "lblOutOf", "lblProgress" })
                {
                    Assert.Equal("0", d.Label(label));
                }
                Assert.Equal(0, d.Get<ProgressBar>("progressBar1").Value);
                Assert.True(d.Get<Button>("btnGo").Enabled);
                Assert.True(d.Get<Button>("btnAddFiles").Enabled);
                Assert.True(d.Get<Button>("btnRemove").Enabled);
            }
        }

        [Fact]
        public void SelectingARowSelectsItInTheOtherLists()
        {
            using (FormDriver d = new FormDriver())
            {
                d.MakeFile("a.package", 1024);
                d.MakeFile("b.package", 2048);
                d.MakeFile("c.package", 3072);
                d.AddFiles(d.Folder);
                ListBox files = d.Get<ListBox>("lstFiles"), pre = d.Get<ListBox>("lstPresize"), after = d.Get<ListBox>("lstAftersize");

                // Before a run lstAftersize is empty and keeps no selection.
                files.SelectedIndex = 1;
                // Selecting a row in lstFiles selects the same index in lstPresize, while
                // lstAftersize, which has no rows yet, stays at -1.
                Assert.Equal(1, pre.SelectedIndex);
                Assert.Equal(-1, after.SelectedIndex);

                d.Click("btnGo");
                // After the run, all three lists hold three rows, and selecting in any one of them
                // moves the other two to the same index.
                after.SelectedIndex = 0;
                Assert.Equal(0, files.SelectedIndex);
                Assert.Equal(0, pre.SelectedIndex);
                pre.SelectedIndex = 2;
                Assert.Equal(2, files.SelectedIndex);
                Assert.Equal(2, after.SelectedIndex);
            }
        }
    }
}
