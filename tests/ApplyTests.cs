/*
 * Runs whole recompression passes through FormDriver and checks the lists, totals, buttons and
 * final dialog afterwards. Each test builds files in the driver's temporary folder, adds them
 * through the folder dialog, clicks btnGo and reads the results back from the form's controls. The
 * lists hold sizes in kilobytes and the labels hold megabytes, which Total converts between.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CompressorizerRedux.Tests
{
    public class ApplyTests
    {
        /// <summary>
        /// Sums the kilobyte strings and divides once at the end, truncating: "1" and "2048" give
        /// 2049 / 1024 = 2.
        /// </summary>
        private static int Total(string[] kilobytes)
        {
            return kilobytes.Sum(int.Parse) / 1024;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void GoRecompressesEachPackage(bool fast)
        {
            using (FormDriver d = new FormDriver())
            {
                // Two resources of 1536 KB of repetitive text each, so the package falls well
                // below a tenth of its size once its resources are zlib compressed.
                d.MakePackage("one.package", 2, 1536 * 1024);
                d.MakePackage("two.package", 3, 1024 * 1024);
                // Zero bytes with no DBPF header, so s3rc.exe leaves it as it is and its after
                // size must equal its before size.
                d.MakeFile("other.sims3pack", 300 * 1024);
                d.AddFiles(d.Folder);
                d.Get<RadioButton>(fast ? "rdoDecrapify" : "rdoNormal").Checked = true;

                d.Click("btnGo");
                string[] files = d.Items("lstFiles"), pre = d.Items("lstPresize"), after = d.Items("lstAftersize");
                Assert.Equal(3, after.Length);
                for (int i = 0; i < files.Length; i++)
                {
                    if (files[i].EndsWith(".package"))
                    {
                        Assert.True(int.Parse(after[i]) < int.Parse(pre[i]) / 10, files[i] + " did not shrink");
                    }
                    else
                    {
                        Assert.Equal(pre[i], after[i]);
                    }
                }
                // Both labels are expected in whole megabytes, with the saving taken as the
                // difference of the two truncated totals rather than the total of the per-file
                // differences.
                Assert.Equal(Total(after).ToString(), d.Label("lblAfterTotal"));
                Assert.Equal((Total(pre) - Total(after)).ToString(), d.Label("lblSaved"));
                Assert.Equal("操作成功！", d.Dialogs.Last());
                Assert.False(d.Get<Button>("btnGo").Enabled);
                Assert.True(d.Get<Button>("btnClear").Enabled);
            }
        }

        [Fact]
        public void StopEndsTheRunAfterTheCurrentFileAndGoResumes()
        {
            // The one-millisecond timer can only tick while the form pumps messages during the
            // run, so btnStop is clicked while the first file is being done; the test expects that
            // file to finish and no other to start.
            using (FormDriver d = new FormDriver())
            using (Timer stopper = new Timer { Interval = 1 })
            {
                // Files that do not shrink: the run saves nothing.
                d.MakeFile("a.sims3pack", 10 * 1024);
                d.MakeFile("b.sims3pack", 20 * 1024);
                d.MakeFile("c.sims3pack", 30 * 1024);
                d.AddFiles(d.Folder);
                stopper.Tick += delegate
                {
                    stopper.Stop();
                    d.Click("btnStop");
                };
                stopper.Start();

                d.Click("btnGo");
                Assert.Single(d.Items("lstAftersize"));
                Assert.Equal("1", d.Label("lblProgress"));
                Assert.Equal(1, d.Get<ProgressBar>("progressBar1").Value);
                Assert.True(d.Get<Button>("btnGo").Enabled);
                Assert.False(d.Get<Button>("btnStop").Enabled);

                // A file done before the stop is removed: the resumed run does the other two.
                d.Get<ListBox>("lstFiles").SelectedIndex = 0;
                d.Click("btnRemove");
                d.Click("btnGo");
                // The resumed run fills lstAftersize for the remaining rows, and because these
                // zero-filled files cannot be recompressed, each after size equals its before
                // size.
                Assert.Equal(d.Items("lstPresize"), d.Items("lstAftersize"));
                Assert.Equal("2", d.Label("lblProgress"));
                Assert.Equal("0", d.Label("lblSaved"));
                Assert.Equal("操作成功！", d.Dialogs.Last());
            }
        }
    }
}
