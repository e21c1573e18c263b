// Stand-in for Word as the host of the BrileDor add-in. It opens a document file (the Word stand-in's XML format; default
// Sample.report.xml), loads BrileDor.AddinModule as Word does (HostApplication, AddinInitialize/AddinStartupComplete, task
// panes created hidden when the document window opens, DocumentOpen and DocumentChange) and shows one window: the add-in's
// ribbon drawn from its ribbon components, its task panes on the right and the document plainly (paragraphs, tables with
// their cells, pictures with their alternative text; the selected picture is shown below). Clicking a paragraph places
// the cursor after it, clicking a table or picture selects it; either raises WindowSelectionChange. Save raises
// DocumentBeforeSave and saves the file; closing raises DocumentBeforeClose, Quit and AddinBeginShutdown.
//   WordHost.exe [document.xml]        (App.config points apiUrl at the API stand-in on http://127.0.0.1:5300)
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.WD;
using BrileDor;
using Microsoft.Office.Interop.Word;

namespace WordHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.report.xml");
            System.Windows.Forms.Application.Run(new HostWindow(path));
        }
    }

    public class HostWindow : Form
    {
        private readonly Microsoft.Office.Interop.Word.Application word = new Microsoft.Office.Interop.Word.Application();
        private readonly Document document;
        private readonly AddinModule module;
        private readonly ADXWordAppEvents events;
        private readonly Panel panes = new Panel { Dock = DockStyle.Right, Width = 360 };
        private readonly TreeView view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Bottom, Height = 220, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Timer documentWatch = new Timer { Interval = 500 };
        private string shownDocument;
        private bool showingDocument;

        public HostWindow(string path)
        {
            Width = 1200;
            Height = 750;
            Controls.Add(view);
            Controls.Add(picture);
            Controls.Add(panes);
            var toolStrip = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
            toolStrip.Items.Add(new ToolStripButton("Save", null, (sender, e) => Save()));
            Controls.Add(toolStrip);
            document = word.Documents.Open(path);
            Text = "Word host - " + document.FullName;

            module = new AddinModule { HostApplication = word };
            module.StartUp();
            events = module.GetContainer().Components.OfType<ADXWordAppEvents>().Single();
            Controls.Add(new RibbonView(module));
            var manager = module.GetContainer().Components.OfType<ADXWordTaskPanesManager>().Single();
            manager.TaskPaneCreated += (sender, e) => DockPane((ADXWordTaskPane)sender);
            manager.CreatePanes();

            view.AfterSelect += (sender, e) => SelectionChanged(e.Node);
            documentWatch.Tick += (sender, e) => ShowDocument();
            documentWatch.Start();
            ShowDocument();
            events.RaiseDocumentOpen(document);
            events.RaiseDocumentChange();
        }

        private void DockPane(ADXWordTaskPane pane)
        {
            pane.TopLevel = false;
            pane.FormBorderStyle = FormBorderStyle.None;
            pane.Dock = DockStyle.Fill;
            panes.Controls.Add(pane);
        }

        /// <summary>
        /// Lists the document's blocks (redrawn when the document changed): one node each, a table's rows below it. The
        /// TreeView selects nodes by itself while they are replaced: the redraw tells the add-in of none, as Word's selection stays.
        /// </summary>
        private void ShowDocument()
        {
            var items = document.Items.ToList();
            var shown = string.Join("\n", items.Select(Describe));
            if (shown == shownDocument) return;
            shownDocument = shown;

            showingDocument = true;
            view.BeginUpdate();
            view.Nodes.Clear();
            for (var index = 0; index < items.Count; index++)
            {
                var node = view.Nodes.Add(Describe(items[index]));
                node.Tag = index;
                if (items[index] is Table table)
                {
                    foreach (var row in table.Cells)
                    {
                        node.Nodes.Add(string.Join(" | ", row)).Tag = index;
                    }
                    node.Expand();
                }
            }
            view.EndUpdate();
            view.SelectedNode = null;
            showingDocument = false;
        }

        private static string Describe(object item)
        {
            switch (item)
            {
                case Table table:
                    return $"[Table \"{table.Descr}\": {table.Cells.Count} rows] " + string.Join(" ", table.Cells.SelectMany(row => row));
                case InlineShape shape:
                    return $"[Picture \"{shape.AlternativeText}\" {shape.Width} x {shape.Height} pt, {shape.Data.Length} bytes]";
                default:
                    return (string)item;
            }
        }

        /// <summary>A paragraph places the cursor after it; a table or picture is selected. Then tells the add-in.</summary>
        private void SelectionChanged(TreeNode node)
        {
            if (showingDocument) return;
            var index = (int)node.Tag;
            var item = document.Items.ElementAtOrDefault(index);
            word.Selection.SetRange(item is string ? index + 1 : index, index + 1);
            picture.Image = item is InlineShape shape ? System.Drawing.Image.FromStream(new MemoryStream(shape.Data)) : null;
            events.RaiseWindowSelectionChange(word.Selection);
        }

        private void Save()
        {
            events.RaiseDocumentBeforeSave(document);
            document.Save();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            documentWatch.Stop();
            events.RaiseDocumentBeforeClose(document);
            events.RaiseQuit();
            module.ShutDown();
            base.OnFormClosing(e);
        }
    }
}
