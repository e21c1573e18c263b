// Stand-in for MS Project as the host of the SeltaLin add-in. It loads SeltaLin.AddinModule as MS Project does
// (HostApplication, AddinInitialize/AddinStartupComplete), opens a plan file (the MS Project stand-in's JSON format; default
// Sample.plan.json) raising NewProject and WindowActivate, and shows one window: the add-in's ribbon drawn from its ribbon
// components and the active plan's task table (ID, name, duration, dates, % complete and every named custom field, such as
// the Syvetia columns with their value lists). Editing a cell changes the task, Delete task raises ProjectBeforeTaskDelete
// for the task and its subtasks, Save raises ProjectBeforeSave, writes the file and raises ProjectAfterSave, Open and New
// add a plan (NewProject, WindowActivate), the Window list switches plans (WindowActivate), and closing raises
// ApplicationBeforeClose, ProjectBeforeClose and AddinBeginShutdown.
//   ProjectHost.exe [plan.json]          (App.config points apiUrl at the API stand-in on http://127.0.0.1:5300)
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.MSProject;
using SeltaLin;

namespace ProjectHost
{
    /// <summary>
    /// Keeps the add-in's ribbon and the task table in step. A ribbon component change posts at
    /// most one pending redraw, and a redraw is skipped while a cell is being edited. The
    /// showingPlan flag stops the table's own refill from being taken for a user edit or a window
    /// switch. Cell edits write straight into the active plan's task objects, and the table is
    /// refilled after each one.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.plan.json");
            System.Windows.Forms.Application.Run(new HostWindow(path));
        }
    }

    public class HostWindow : Form
    {
        private const string DateFormat = "yyyy-MM-dd";
        private readonly ApplicationClass msProject = new ApplicationClass();
        private readonly AddinModule module;
        private readonly ADXProjectAppEvents events;
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect };
        private readonly ToolStrip tools = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        private readonly ToolStripComboBox windows = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private bool redrawPosted;
        private bool showingPlan;

        public HostWindow(string path)
        {
            Width = 1300;
            Height = 750;
            Controls.Add(grid);
            Controls.Add(tools);

            module = new AddinModule { HostApplication = msProject };
            module.StartUp();
            Controls.Add(new RibbonView(module));
            events = module.GetContainer().Components.OfType<ADXProjectAppEvents>().Single();
            foreach (var component in module.GetContainer().Components.OfType<ADXRibbonComponent>())
            {
                component.Changed += (sender, e) => PostRedraw();
            }

            grid.CellEndEdit += (sender, e) => CellEdited(grid.Rows[e.RowIndex], grid.Columns[e.ColumnIndex]);
            grid.DataError += (sender, e) => e.ThrowException = false;
            tools.Items.Add(new ToolStripButton("Save", null, (sender, e) => Save()));
            tools.Items.Add(new ToolStripButton("Open...", null, (sender, e) => OpenFile()));
            tools.Items.Add(new ToolStripButton("New", null, (sender, e) => Show(msProject.New())));
            tools.Items.Add(new ToolStripButton("Delete task", null, (sender, e) => DeleteSelectedTask()));
            tools.Items.Add(new ToolStripLabel("Window:"));
            tools.Items.Add(windows);
            windows.SelectedIndexChanged += (sender, e) => SwitchWindow();

            Show(msProject.Open(path));
        }

        private ProjectClass Plan => msProject.ActiveProjectClass;

        /// <summary>A plan opened or created: it is the active project; the add-in hears NewProject, then WindowActivate.</summary>
        private void Show(ProjectClass project)
        {
            events.RaiseNewProject(project);
            events.RaiseWindowActivate(project);
            Redraw();
        }

        private void OpenFile()
        {
            using (var dialog = new OpenFileDialog { Filter = "Plans (*.json)|*.json" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Show(msProject.Open(dialog.FileName));
            }
        }

        private void SwitchWindow()
        {
            if (showingPlan || windows.SelectedIndex < 0 || msProject.OpenProjects[windows.SelectedIndex] == Plan) return;
            grid.EndEdit();
            msProject.Activate(msProject.OpenProjects[windows.SelectedIndex]);
            events.RaiseWindowActivate(Plan);
            Redraw();
        }

        private void Save()
        {
            grid.EndEdit();
            if (!File.Exists(Plan.FullName))
            {
                using (var dialog = new SaveFileDialog { Filter = "Plans (*.json)|*.json", FileName = Plan.Name + ".plan.json" })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK) return;
                    events.RaiseProjectBeforeSave(Plan);
                    Plan.SaveAs(dialog.FileName);
                }
            }
            else
            {
                events.RaiseProjectBeforeSave(Plan);
                Plan.Save();
            }
            events.RaiseProjectAfterSave();
            Redraw();
        }

        private void DeleteSelectedTask()
        {
            if (!(grid.CurrentRow?.Tag is PlanTask task)) return;
            foreach (var deleted in Plan.SubtreeOf(task).ToList())
            {
                events.RaiseProjectBeforeTaskDelete(deleted);
            }
            Plan.DeleteTask(task);
            Redraw();
        }

        private void PostRedraw()
        {
            if (redrawPosted || !IsHandleCreated) return;
            redrawPosted = true;
            BeginInvoke((Action)Redraw);
        }

        private void Redraw()
        {
            redrawPosted = false;
            if (!grid.IsCurrentCellInEditMode) ShowPlan();
        }

        /// <summary>Fills the table with the active plan's rows; each named custom field is a column (a list when it has values).</summary>
        private void ShowPlan()
        {
            showingPlan = true;
            Text = "MS Project host - " + Plan.FullName;
            windows.Items.Clear();
            windows.Items.AddRange(msProject.OpenProjects.Select(p => (object)p.Name).ToArray());
            windows.SelectedIndex = msProject.OpenProjects.IndexOf(Plan);

            grid.Rows.Clear();
            grid.Columns.Clear();
            AddColumn(new DataGridViewTextBoxColumn(), "ID", "ID", true);
            AddColumn(new DataGridViewTextBoxColumn { Width = 220 }, "Name", "Name", false);
            AddColumn(new DataGridViewTextBoxColumn(), "Duration", "Duration (days)", true);
            AddColumn(new DataGridViewTextBoxColumn(), "Start", "Start", false);
            AddColumn(new DataGridViewTextBoxColumn(), "Finish", "Finish", false);
            AddColumn(new DataGridViewTextBoxColumn(), "PercentComplete", "% Complete", false);
            AddColumn(new DataGridViewTextBoxColumn(), "Predecessors", "Predecessors", true);
            var fields = Plan.CustomFields.Where(f => !string.IsNullOrEmpty(f.Value.Name)).OrderByDescending(f => int.Parse(f.Key.Substring(4))).ToList();
            foreach (var field in fields)
            {
                var column = field.Value.ValueList ? new DataGridViewComboBoxColumn { Width = 160, FlatStyle = FlatStyle.Flat } : (DataGridViewColumn)new DataGridViewTextBoxColumn { Width = 120 };
                AddColumn(column, field.Key, field.Value.Name, false);
            }

            foreach (var task in Plan.Rows)
            {
                var row = grid.Rows[grid.Rows.Add()];
                row.Tag = task;
                if (task == null) continue;
                row.Cells["ID"].Value = task.ID;
                row.Cells["Name"].Value = new string(' ', 3 * (task.OutlineLevel - 1)) + task.Name;
                row.Cells["Duration"].Value = task.DurationInDays;
                row.Cells["Start"].Value = task.StartOrChildren?.ToString(DateFormat);
                row.Cells["Finish"].Value = task.FinishOrChildren?.ToString(DateFormat);
                row.Cells["PercentComplete"].Value = task.PercentCompleteValue;
                row.Cells["Predecessors"].Value = string.Join(",", task.Predecessors.Select(id => Plan.Rows.FirstOrDefault(x => x?.UniqueID == id)?.ID));
                foreach (var field in fields)
                {
                    task.Fields.TryGetValue(field.Key, out var value);
                    if (row.Cells[field.Key] is DataGridViewComboBoxCell list)
                        list.Items.AddRange(new[] { "" }.Concat(field.Value.Values).Concat(new[] { value ?? "" }).Distinct().ToArray());
                    row.Cells[field.Key].Value = value ?? "";
                }
            }
            showingPlan = false;
        }

        private void AddColumn(DataGridViewColumn column, string name, string header, bool readOnly)
        {
            column.Name = name;
            column.HeaderText = header;
            column.ReadOnly = readOnly;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            grid.Columns.Add(column);
        }

        /// <summary>Stores the edited cell in the task: its name, dates, % complete or custom field.</summary>
        private void CellEdited(DataGridViewRow row, DataGridViewColumn column)
        {
            if (showingPlan || !(row.Tag is PlanTask task)) return;
            var text = Convert.ToString(row.Cells[column.Index].Value)?.Trim() ?? "";
            switch (column.Name)
            {
                case "Name":
                    task.Name = text;
                    break;
                case "Start":
                case "Finish":
                    DateTime? date = DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed) ? parsed : (DateTime?)null;
                    if (column.Name == "Start") task.StartDate = date; else task.FinishDate = date;
                    break;
                case "PercentComplete":
                    // Here an out-of-range percentage is clamped to 0–100 and non-numeric text
                    // becomes 0, where MS Project rejects such an entry with an error.
                    task.PercentCompleteValue = int.TryParse(text, out var percent) ? Math.Max(0, Math.Min(100, percent)) : 0;
                    break;
                default:
                    task.Fields[column.Name] = text;
                    break;
            }
            BeginInvoke((Action)ShowPlan);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            grid.EndEdit();
            events.RaiseApplicationBeforeClose(null);
            foreach (var project in msProject.OpenProjects.ToList())
            {
                events.RaiseProjectBeforeClose(project);
            }
            module.ShutDown();
            base.OnFormClosing(e);
        }
    }
}
