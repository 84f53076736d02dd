/*
 * Hosts a shown Form1 for the tests and drives it the way a user would. It reads the form's
 * private controls and fields by reflection and clicks its buttons and menu items. A 50 ms timer
 * closes each open dialog with Answer and records the dialog's caption in Dialogs. The constructor
 * makes a temporary folder and copies s3rc.exe beside the test host, MakeFile and MakePackage fill
 * that folder, and Dispose deletes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CompressorizerRedux.Tests
{
    /// <summary>
    /// Form1 as Program.Main creates it, shown and driven through its own controls. A timer
    /// closes every dialog the form opens, as a user would, and records its caption.
    /// </summary>
    public sealed class FormDriver : IDisposable
    {
        public readonly Form1 Form = new Form1();
        public readonly List<string> Dialogs = new List<string>();
        /// <summary>The button the timer answers each dialog with.</summary>
        public DialogResult Answer = DialogResult.OK;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Timer closer = new Timer { Interval = 50 };

        public FormDriver()
        {
            Directory.CreateDirectory(Folder);
            // The form runs s3rc.exe from Application.StartupPath, here the test host's folder.
            string built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "s3rc.exe");
            // Overwrite is true because every driver copies the same file to the same place.
            File.Copy(built, Path.Combine(Application.StartupPath, "s3rc.exe"), true);
            // A modal dialog runs its own message loop, in which this timer still ticks, and
            // setting DialogResult on a modal form closes it, so a click that opens a dialog
            // returns within about one tick.
            closer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList())
                {
                    Dialogs.Add(dialog.Text);
                    dialog.DialogResult = Answer;
                }
            };
            closer.Start();
            // Show makes the controls visible, and Button.PerformClick raises Click only on a
            // button that can be selected, so clicks on a hidden form would do nothing.
            Form.Show();
        }

        public T Get<T>(string field)
        {
            // Reads the form's field by name, public or not. A wrong name makes GetField return
            // null and the call throw NullReferenceException, and T must match the field's type or
            // the cast throws.
            return (T)typeof(Form1).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(Form);
        }

        public void Click(string control)
        {
            object item = Get<object>(control);
            if (item is ToolStripMenuItem)
            {
                ((ToolStripMenuItem)item).PerformClick();
            }
            else
            {
                ((IButtonControl)item).PerformClick();
            }
        }

        public string Label(string label)
        {
            return Get<Label>(label).Text;
        }

        public string[] Items(string list)
        {
            return Get<ListBox>(list).Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>Picks folder in the folder dialog and clicks Add files.</summary>
        public void AddFiles(string folder)
        {
            Get<FolderBrowserDialog>("folderBrowserDialog1").SelectedPath = folder;
            Click("btnAddFiles");
        }

        public string MakeFile(string name, int bytes)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[bytes]);
            return path;
        }

        /// <summary>
        /// A DBPF 2.0 package: 96-byte header, the resources stored uncompressed, then an index of
        /// type 0 with all 8 fields per entry.
        /// </summary>
        public string MakePackage(string name, int resources, int bytesEach)
        {
            StringBuilder text = new StringBuilder();
            // Lines repeat every 977 numbers, which makes the text highly compressible. The loop
            // stops once the builder holds at least bytesEach characters, so the ToString cut
            // gives exactly that many.
            for (int line = 0; text.Length < bytesEach; line++)
            {
                text.Append("resource line ").Append(line % 977).Append(" of ").Append(name).Append('\n');
            }
            byte[] data = Encoding.ASCII.GetBytes(text.ToString(0, bytesEach));
            string path = Path.Combine(Folder, name);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("DBPF"));
                w.Write(2);
                w.Write(0);
                // Header fields are 4-byte little-endian ints at fixed offsets: major 2 at 4,
                // minor 0 at 8, resource count at 0x24, index size at 0x2C and index position at
                // 0x40, the offsets s3rc.exe reads and rewrites.
                w.Write(new byte[0x24 - 12]);
                w.Write(resources);
                w.Write(0);
                w.Write(4 + 32 * resources);
                w.Write(new byte[0x3C - 0x30]);
                w.Write(3);
                // For 2 resources of 1536 KB, the index starts at 96 + 2 * 1572864 = 3145824,
                // right after the resource data.
                w.Write(96 + resources * bytesEach);
                w.Write(new byte[96 - 0x44]);
                for (int r = 0; r < resources; r++)
                {
                    w.Write(data);
                }
                w.Write(0);
                for (int r = 0; r < resources; r++)
                {
                    // Field 3 is the resource number and fields 4 to 6 are the position, the
                    // stored size and the memory size. A last field with its low 16 bits at 0
                    // marks the resource as stored as is, so s3rc.exe tries to compress it.
                    uint[] entry = { 0x220557DA, 0, 0, (uint)r, (uint)(96 + r * bytesEach), (uint)bytesEach, (uint)bytesEach, 0x10000 };
                    entry.ToList().ForEach(w.Write);
                }
            }
            return path;
        }

        public void Dispose()
        {
            closer.Dispose();
            Form.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
