using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.XL;
using Microsoft.Office.Interop.Excel;
using MivoRo.Infrastructure;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Xunit;
using Syvetia.Tests.Shared;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MivoRo.Tests
{
    /// <summary>
    /// Starts MivoRo.AddinModule on a workbook as the Excel host does (open the workbook, create the module, set
    /// HostApplication, start it, create the task panes, activate the workbook) and drives it on this thread: ribbon
    /// controls by their field name in AddinModule, Excel events, the sign-in form, and any message box, which is
    /// answered (MessageBoxAnswer) and recorded in Messages.
    /// </summary>
    public sealed class ExcelAddin : AddinDriver, IDisposable
    {
        private readonly System.Threading.Timer _dialogAnswerer;
        private readonly HashSet<Form> _answering = new HashSet<Form>();
        private (string Email, string Password)? _signIn;
        private bool _signInRefused;

        public ApplicationClass Excel { get; } = new ApplicationClass();

        public Workbook Workbook { get; }

        public AddinModule Module { get; }

        public ADXExcelAppEvents Events { get; }

        /// <summary>The texts of the message boxes shown (and answered) so far.</summary>
        public List<string> Messages { get; } = new List<string>();

        /// <summary>The answer given to message boxes: Cancel (closed) unless set, e.g. to Yes for a confirmation.</summary>
        public DialogResult MessageBoxAnswer { get; set; } = DialogResult.Cancel;

        /// <summary>Writes the workbook JSON (stubs/ExcelHost/Sample.workbook.json shows the format) to a new temporary file.</summary>
        public static string WriteWorkbook(string json)
        {
            var path = Path.Combine(Path.GetTempPath(), "MivoRo.Tests." + Guid.NewGuid().ToString("n") + ".json");
            File.WriteAllText(path, json);
            return path;
        }

        /// <summary>A workbook of one sheet "Sheet1" with the rows given (JSON arrays of cell values).</summary>
        public static string WriteSheet(params string[] rows)
        {
            return WriteWorkbook("{ \"Sheets\": [ { \"Name\": \"Sheet1\", \"Rows\": [ " + string.Join(", ", rows) + " ] } ] }");
        }

        public ExcelAddin(string workbookFile)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Workbook = Excel.Open(workbookFile);
            Module = new AddinModule { HostApplication = Excel };
            Module.StartUp();
            Events = Module.GetContainer().Components.OfType<ADXExcelAppEvents>().Single();
            Module.GetContainer().Components.OfType<ADXExcelTaskPanesManager>().Single().CreatePanes();
            Events.RaiseWorkbookActivate(Workbook);

            _dialogAnswerer = new System.Threading.Timer(state => PostDialogAnswers(), null, 50, 50);
        }

        /// <summary>A ribbon control or task pane item of AddinModule by its field name, e.g. "ConnectToSyvetiaButton".</summary>
        public T Get<T>(string fieldName)
        {
            return (T)typeof(AddinModule).GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Module);
        }

        public TPane Pane<TPane>(string itemFieldName) where TPane : ADXExcelTaskPane
        {
            return (TPane)Get<ADXExcelTaskPanesCollectionItem>(itemFieldName).TaskPaneInstance;
        }

        /// <summary>Forgets the signed-in user (the stored token and licence choice), so Connect asks for a sign-in.</summary>
        public static void ClearUserData()
        {
            var userData = ServiceLocator.Resolve<IUserDataManager>().GetUserData();
            userData.ApiAccessToken = null;
            userData.LicenceIdOverride = null;
        }

        /// <summary>Clicks Connect, answers the sign-in form with these credentials (the stored token must be cleared) and waits until the connect has ended.</summary>
        public void Connect(string email, string password)
        {
            var signIns = SignInsTracked;
            _signIn = (email, password);
            _signInRefused = false;
            Get<ADXRibbonButton>("ConnectToSyvetiaButton").PerformClick();
            WaitFor(() => _signIn == null && Application.OpenForms.OfType<SyvetiaLoginForm>().Count() == 0);
            // A refused sign-in ends here; an accepted one once the add-in has tracked it, the last call of a connect.
            WaitFor(() => _signInRefused || SignInsTracked > signIns);
        }

        /// <summary>The ribbon's connection status label.</summary>
        public string ConnectionLabel => Get<ADXRibbonLabel>("connectionStatus").Caption;

        /// <summary>Selects cells on the active sheet (e.g. "A1:C3") and raises SheetSelectionChange as Excel does.</summary>
        public Range Select(string address)
        {
            var sheet = (Worksheet)Excel.ActiveSheet;
            var range = sheet.get_Range(address);
            range.Select();
            Events.RaiseSheetSelectionChange(sheet, range);
            return range;
        }

        /// <summary>
        /// From a pool thread, posts an answer to each open modal form: the form's own (modal) message loop runs it. A
        /// System.Windows.Forms.Timer would not do: Mono runs one only on a thread whose message queue existed when it started.
        /// </summary>
        private void PostDialogAnswers()
        {
            try
            {
                var dialogs = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.IsHandleCreated).ToList();
                // A message box over the sign-in form disables it: answer the message box first.
                if (dialogs.Any(f => !(f is SyvetiaLoginForm)))
                {
                    dialogs.RemoveAll(f => f is SyvetiaLoginForm);
                }
                foreach (var form in dialogs)
                {
                    lock (_answering)
                    {
                        if (!_answering.Add(form)) continue;
                    }
                    form.BeginInvoke((Action)(() => AnswerDialog(form)));
                }
            }
            catch (InvalidOperationException)
            {
                // The open forms changed while being listed; the next tick looks again.
            }
        }

        /// <summary>Fills and sends the sign-in form (closing it after a refused sign-in); answers any other dialog, noting its text.</summary>
        private void AnswerDialog(Form form)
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
                    _signInRefused = true;
                    login.Close();
                }
                lock (_answering)
                {
                    _answering.Remove(form);
                }
                return;
            }
            var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form);
            Messages.Add((text ?? form.Text).ToString());
            form.DialogResult = MessageBoxAnswer;
        }

        public void Dispose()
        {
            // Lets work the last steps started (posted messages, requests under way) finish before the module goes.
            Pump(300);
            _dialogAnswerer.Dispose();
            Module.ShutDown();
            foreach (var item in Module.GetContainer().Components.OfType<ADXExcelTaskPanesCollectionItem>())
            {
                item.TaskPaneInstance?.Dispose();
            }
            Module.Dispose();
        }
    }
}
