using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.WD;
using BrileDor.Infrastructure;
using Microsoft.Office.Interop.Word;
using Syvetia.MSWord.Data;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Unity;
using Xunit;
using Application = System.Windows.Forms.Application;
using Syvetia.Tests.Shared;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrileDor.Tests
{
    /// <summary>
    /// Starts BrileDor.AddinModule on a document as the Word host does (open the document, create the module, set
    /// HostApplication, start it, create the task panes hidden, raise DocumentOpen and DocumentChange) and drives it on
    /// this thread: ribbon controls by their field name in AddinModule, Word events, the sign-in form, and any message
    /// box, which is answered (closed, i.e. "No") and recorded in Messages.
    /// </summary>
    public sealed class WordAddin : AddinDriver, IDisposable
    {
        private readonly System.Windows.Forms.Timer _dialogAnswerer = new System.Windows.Forms.Timer { Interval = 50 };
        private (string Email, string Password)? _signIn;

        public Microsoft.Office.Interop.Word.Application Word { get; } = new Microsoft.Office.Interop.Word.Application();

        public Document Document { get; }

        public AddinModule Module { get; }

        public ADXWordAppEvents Events { get; }

        /// <summary>The texts of the message boxes shown (and closed) so far.</summary>
        public List<string> Messages { get; } = new List<string>();

        /// <summary>Writes a document (stubs/WordHost/Sample.report.xml shows the format) to a new temporary file.</summary>
        public static string WriteDocument(params string[] paragraphs)
        {
            var path = Path.Combine(Path.GetTempPath(), "BrileDor.Tests." + Guid.NewGuid().ToString("n") + ".xml");
            File.WriteAllText(path, "<document>" + string.Concat(paragraphs.Select(p => "<p>" + p + "</p>")) + "</document>");
            return path;
        }

        public WordAddin(string documentFile)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // No user's mouse rests on the panes: the display's pointer starts at the screen centre, where every 15th new
            // window cascades, so hover events would depend on how many windows earlier tests opened.
            Cursor.Position = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Right - 1, Screen.PrimaryScreen.Bounds.Bottom - 1);
            _dialogAnswerer.Tick += (sender, e) => AnswerDialogs();
            _dialogAnswerer.Start();

            Document = Word.Documents.Open(documentFile);
            Module = new AddinModule { HostApplication = Word };
            Module.StartUp();
            Events = Module.GetContainer().Components.OfType<ADXWordAppEvents>().Single();
            Module.GetContainer().Components.OfType<ADXWordTaskPanesManager>().Single().CreatePanes();
            Events.RaiseDocumentOpen(Document);
            Events.RaiseDocumentChange();
        }

        /// <summary>A ribbon control or task pane item of AddinModule by its field name, e.g. "ConnectToSyvetiaButton".</summary>
        public T Get<T>(string fieldName)
        {
            return FieldOf<T>(Module, fieldName);
        }

        /// <summary>The pane of a task pane item, e.g. Pane&lt;SyvetiaWidgetsTaskPane&gt;("syvetiaWidgetsTaskPane").</summary>
        public TPane Pane<TPane>(string itemFieldName) where TPane : ADXWordTaskPane
        {
            return (TPane)Get<ADXWordTaskPanesCollectionItem>(itemFieldName).CurrentTaskPaneInstance;
        }

        /// <summary>The first control of this type under the parent whose Text is text (any text when null).</summary>
        public static T Find<T>(Control parent, string text = null) where T : Control
        {
            return parent.Controls.Cast<Control>()
                .SelectMany(control => new[] { control as T }.Concat(new[] { Find<T>(control, text) }))
                .FirstOrDefault(control => control != null && (text == null || control.Text == text));
        }

        /// <summary>The report settings of the open document.</summary>
        public DocumentData Data => ServiceLocator.Resolve<IDocumentDataManager>().GetActiveDocumentData();

        /// <summary>Forgets the signed-in user (the stored token and licence choice), so Connect asks for a sign-in.</summary>
        public static void ClearUserData()
        {
            var userData = ServiceLocator.Resolve<IUserDataManager>().GetUserData();
            userData.ApiAccessToken = null;
            userData.LicenceIdOverride = null;
        }

        /// <summary>Clicks Connect, answers the sign-in form and waits until the projects and widget catalogue are loaded.</summary>
        public void Connect(string email = "test.user@example.com", string password = "Password1!")
        {
            ClearUserData();
            var signIns = SignInsTracked;
            _signIn = (email, password);
            var widgetsLoaded = false;
            UnityConfiguration.Container.Resolve<ISyvetiaDataManager>().RegisterForWidgetConfigurationOptionsDataChange(options => widgetsLoaded = true);
            Get<ADXRibbonButton>("ConnectToSyvetiaButton").PerformClick();
            WaitFor(() => _signIn == null && Application.OpenForms.OfType<SyvetiaLoginForm>().Count() == 0);
            // Once connected, the add-in loads the widget catalogue, the projects and the company.
            WaitFor(() => widgetsLoaded && Get<ADXRibbonLabel>("connectionStatus").Caption == "Connected" && SignInsTracked > signIns);
            Pump(300);
        }

        /// <summary>Clicks a ribbon button by its field name.</summary>
        public void Click(string buttonFieldName)
        {
            Get<ADXRibbonButton>(buttonFieldName).PerformClick();
            Pump(100);
        }

        /// <summary>Places the selection on block index (a table or picture selects it; text places the cursor after it) and raises WindowSelectionChange.</summary>
        public void Select(int blockIndex, bool collapsed = false)
        {
            Word.Selection.SetRange(collapsed ? blockIndex + 1 : blockIndex, blockIndex + 1);
            Events.RaiseWindowSelectionChange(Word.Selection);
            Pump(100);
        }

        /// <summary>The widgets pane (shown by the Widgets button when hidden) and its configuration panel.</summary>
        public SyvetiaWidgetsTaskPane WidgetsPane
        {
            get
            {
                var pane = Pane<SyvetiaWidgetsTaskPane>("syvetiaWidgetsTaskPane");
                if (pane == null || !pane.Visible)
                {
                    Click("syvetiaRibbonReportWidgetsButton");
                    pane = Pane<SyvetiaWidgetsTaskPane>("syvetiaWidgetsTaskPane");
                }
                return pane;
            }
        }

        public Controls.WidgetConfigurationPanel ConfigurationPanel => FieldOf<Controls.WidgetConfigurationPanel>(WidgetsPane, "widgetConfigurationPanel");

        /// <summary>
        /// In the widgets pane, chooses the category and the widget by their button texts, lets configure set options on the
        /// configuration panel, clicks Insert and waits until the widget is in the document data.
        /// </summary>
        public void InsertWidget(string category, string widget, Action<Controls.WidgetConfigurationPanel> configure = null)
        {
            var pane = WidgetsPane;
            var count = Data.Widgets.Count;
            Find<RadioButton>(pane, category).Checked = true;
            Find<RadioButton>(pane, widget).Checked = true;
            configure?.Invoke(ConfigurationPanel);
            ClickInsertOrRefresh();
            WaitFor(() => Data.Widgets.Count > count || Messages.Any());
        }

        /// <summary>
        /// Once the configuration panel shows a widget, clicks its Insert (or Refresh) button and waits until the panel is
        /// enabled again.
        /// </summary>
        public void ClickInsertOrRefresh()
        {
            WaitFor(() => FieldOf<object>(ConfigurationPanel, "_currentWidgetModel") != null);
            FieldOf<Button>(ConfigurationPanel, "insertWidgetButton").PerformClick();
            Pump(100);
            WaitFor(() => ConfigurationPanel.Enabled);
        }

        /// <summary>Selects the item with this display text in a combo box (raising SelectedIndexChanged).</summary>
        public static void Choose(ComboBox comboBox, string text)
        {
            comboBox.SelectedIndex = comboBox.Items.Cast<object>().Select(comboBox.GetItemText).ToList().IndexOf(text);
        }

        /// <summary>The cell texts of the document's tables carrying this widget id, row by row.</summary>
        public List<List<string>> TableOf(string widgetId)
        {
            return Document.Tables.Cast<Table>().Where(table => table.Descr == widgetId).SelectMany(table => table.Cells).ToList();
        }

        /// <summary>The pixel width of the PNG of the document's picture carrying this widget id (0 when none).</summary>
        public int ChartWidthOf(string widgetId)
        {
            var data = Document.InlineShapes.Cast<InlineShape>().FirstOrDefault(shape => shape.AlternativeText == widgetId)?.Data;
            return data == null ? 0 : (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
        }

        /// <summary>Saves as Word does: DocumentBeforeSave, then the file is written.</summary>
        public void Save()
        {
            Events.RaiseDocumentBeforeSave(Document);
            Document.Save();
        }

        /// <summary>Fills and sends the sign-in form once (closing it after a refused sign-in); closes any other dialog.</summary>
        private void AnswerDialogs()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form is SyvetiaLoginForm login)
                {
                    // Until the form is shown and enabled, PerformClick does nothing: the next tick tries again.
                    if (_signIn != null && FieldOf<Button>(login, "loginButton").CanSelect)
                    {
                        FieldOf<TextBox>(login, "emailAddress").Text = _signIn.Value.Email;
                        FieldOf<TextBox>(login, "password").Text = _signIn.Value.Password;
                        _signIn = null;
                        FieldOf<Button>(login, "loginButton").PerformClick();
                    }
                    else if (FieldOf<Label>(login, "labelError").Visible)
                    {
                        login.Close();
                    }
                }
                else if (form.Modal)
                {
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form);
                    Messages.Add((text ?? form.Text).ToString());
                    form.Close();
                }
            }
        }

        public void Dispose()
        {
            _dialogAnswerer.Dispose();
            Events.RaiseQuit();
            Module.ShutDown();
            foreach (var item in Module.GetContainer().Components.OfType<ADXWordTaskPanesCollectionItem>())
            {
                item.CurrentTaskPaneInstance?.Dispose();
            }
            Module.Dispose();
        }
    }
}
