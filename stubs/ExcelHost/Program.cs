// Stand-in for Excel as the host of the MivoRo add-in. It opens a workbook file (the Excel stand-in's JSON format; default
// Sample.workbook.json), loads MivoRo.AddinModule as Excel does (HostApplication, AddinInitialize/AddinStartupComplete, task
// panes created when the workbook window opens, WorkbookActivate) and shows one window: the add-in's ribbon drawn from its
// ribbon components, its task panes on the right and the active sheet as a grid. Selecting cells raises
// SheetSelectionChange, the sheet buttons raise SheetActivate, editing a cell raises SheetChange, Save raises
// WorkbookBeforeSave and saves the file, and closing raises WorkbookBeforeClose and AddinBeginShutdown.
//   ExcelHost.exe [workbook.json]        (App.config points apiUrl at the API stand-in on http://127.0.0.1:5300)
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.XL;
using Microsoft.Office.Interop.Excel;
using MivoRo;

namespace ExcelHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.workbook.json");
            System.Windows.Forms.Application.Run(new HostWindow(path));
        }
    }

    public class HostWindow : Form
    {
        private readonly ApplicationClass excel = new ApplicationClass();
        private readonly Workbook workbook;
        private readonly AddinModule module;
        private readonly ADXExcelAppEvents events;
        private readonly Panel panes = new Panel { Dock = DockStyle.Right, Width = 360 };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersWidth = 60 };
        private readonly ToolStrip sheets = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        private bool showingSheet;

        public HostWindow(string path)
        {
            Text = "Excel host - " + path;
            Width = 1200;
            Height = 750;
            Controls.Add(grid);
            Controls.Add(panes);
            Controls.Add(sheets);
            workbook = excel.Open(path);

            module = new AddinModule { HostApplication = excel };
            module.StartUp();
            events = module.GetContainer().Components.OfType<ADXExcelAppEvents>().Single();
            Controls.Add(new RibbonView(module));
            var manager = module.GetContainer().Components.OfType<ADXExcelTaskPanesManager>().Single();
            manager.TaskPaneCreated += (sender, e) => DockPane((ADXExcelTaskPane)sender);
            manager.CreatePanes();

            grid.SelectionChanged += (sender, e) => SelectionChanged();
            grid.CellEndEdit += (sender, e) => CellEdited(e.RowIndex + 1, e.ColumnIndex + 1);
            sheets.Items.Add(new ToolStripButton("Save", null, (sender, e) => Save()));
            sheets.Items.Add(new ToolStripSeparator());
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                sheets.Items.Add(new ToolStripButton(sheet.Name, null, (sender, e) => ActivateSheet(sheet)));
            }
            ShowSheet((Worksheet)workbook.ActiveSheet);
            events.RaiseWorkbookActivate(workbook);
        }

        private void DockPane(ADXExcelTaskPane pane)
        {
            pane.TopLevel = false;
            pane.FormBorderStyle = FormBorderStyle.None;
            // The pane's width as scaled to this machine's font, which under Mono is wider than its design.
            panes.Width = Math.Max(panes.Width, pane.ClientSize.Width);
            pane.Dock = DockStyle.Fill;
            panes.Controls.Add(pane);
        }

        private Worksheet ActiveSheet => (Worksheet)excel.ActiveSheet;

        private void ActivateSheet(Worksheet sheet)
        {
            grid.EndEdit();
            sheet.Activate();
            ShowSheet(sheet);
            events.RaiseSheetActivate(sheet);
        }

        /// <summary>Fills the grid with the sheet's cells (the used rows and columns and some spare ones).</summary>
        private void ShowSheet(Worksheet sheet)
        {
            showingSheet = true;
            var used = sheet.UsedRange;
            grid.Rows.Clear();
            grid.Columns.Clear();
            for (var column = 1; column <= used.Column + used.Columns.Count + 4; column++)
            {
                var name = ((Range)sheet.Cells[1, column]).get_Address(false, false).TrimEnd('1');
                grid.Columns.Add(name, name);
                grid.Columns[column - 1].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            for (var row = 1; row <= used.Row + used.Rows.Count + 19; row++)
            {
                grid.Rows.Add(Enumerable.Range(1, grid.Columns.Count).Select(column => ((Range)sheet.Cells[row, column]).Value2).ToArray());
                grid.Rows[row - 1].HeaderCell.Value = row.ToString();
            }
            Text = $"Excel host - {workbook.FullName} [{sheet.Name}]";
            showingSheet = false;
            SelectionChanged();
        }

        /// <summary>Makes the grid's selected cells the sheet's selection (one block, or single cells) and tells the add-in.</summary>
        private void SelectionChanged()
        {
            if (showingSheet || grid.SelectedCells.Count == 0) return;
            var sheet = ActiveSheet;
            var cells = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
            int top = cells.Min(c => c.RowIndex), bottom = cells.Max(c => c.RowIndex), left = cells.Min(c => c.ColumnIndex), right = cells.Max(c => c.ColumnIndex);
            var range = cells.Count == (bottom - top + 1) * (right - left + 1)
                ? sheet.get_Range(sheet.Cells[top + 1, left + 1], sheet.Cells[bottom + 1, right + 1])
                : excel.Union(cells.Select(c => (Range)sheet.Cells[c.RowIndex + 1, c.ColumnIndex + 1]).ToArray());
            range.Select();
            events.RaiseSheetSelectionChange(sheet, range);
        }

        /// <summary>Stores the typed text as Excel would (a number when it reads as one) and tells the add-in.</summary>
        private void CellEdited(int row, int column)
        {
            var text = grid.Rows[row - 1].Cells[column - 1].Value as string;
            var sheet = ActiveSheet;
            sheet.Cells[row, column] = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? (object)number : text;
            events.RaiseSheetChange(sheet, sheet.Cells[row, column]);
        }

        private void Save()
        {
            grid.EndEdit();
            events.RaiseWorkbookBeforeSave(workbook);
            workbook.Save();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            events.RaiseWorkbookBeforeClose(workbook);
            module.ShutDown();
            base.OnFormClosing(e);
        }
    }
}
