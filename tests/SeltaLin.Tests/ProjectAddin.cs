using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.MSProject;
using Newtonsoft.Json;
using SeltaLin.Infrastructure;
using Syvetia.MsProject.Data;
using Syvetia.Office.Common.Authentication;
using Syvetia.Office.Common.Data;
using Unity;
using Xunit;
using Syvetia.Tests.Shared;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeltaLin.Tests
{
    /// <summary>
    /// Starts SeltaLin.AddinModule as the MS Project host does (create the module, set HostApplication, start it, open the
    /// plan and raise NewProject and WindowActivate) and drives it on this thread: ribbon controls by their field name in
    /// AddinModule, the project events (save, task delete, open, window switch), the sign-in form, and every modal dialog,
    /// which is answered with Answer(text) and recorded in Messages.
    /// </summary>
    public sealed class ProjectAddin : AddinDriver, IDisposable
    {
        /// <summary>A plan of a summary task and three tasks, with baselines 0 and 1, and Text1 named "Cost Code".</summary>
        public const string SamplePlan = @"{ ""Title"": ""Riverside"", ""StatusDate"": ""2025-01-20"",
  ""CustomFields"": { ""Text1"": { ""Name"": ""Cost Code"" } },
  ""Tasks"": [
    { ""UniqueID"": 1, ""Name"": ""Groundworks"", ""OutlineLevel"": 1 },
    { ""UniqueID"": 2, ""Name"": ""Excavate"", ""OutlineLevel"": 2, ""Start"": ""2025-01-06"", ""Finish"": ""2025-01-10"", ""PercentComplete"": 0,
      ""Fields"": { ""Text1"": ""CC-01"" }, ""Baselines"": { ""0"": { ""Start"": ""2025-01-06"", ""Finish"": ""2025-01-09"" }, ""1"": { ""Start"": ""2025-01-06"", ""Finish"": ""2025-01-10"" } } },
    { ""UniqueID"": 3, ""Name"": ""Pour slab"", ""OutlineLevel"": 2, ""Start"": ""2025-01-13"", ""Finish"": ""2025-01-17"", ""Predecessors"": [ 2 ],
      ""Baselines"": { ""0"": { ""Start"": ""2025-01-13"", ""Finish"": ""2025-01-17"" }, ""1"": { ""Start"": ""2025-01-13"", ""Finish"": ""2025-01-17"" } } },
    null,
    { ""UniqueID"": 4, ""Name"": ""Handover"", ""OutlineLevel"": 1, ""Start"": ""2025-01-20"", ""Finish"": ""2025-01-20"", ""Duration"": 0, ""Predecessors"": [ 3 ],
      ""Baselines"": { ""1"": { ""Start"": ""2025-01-20"", ""Finish"": ""2025-01-20"" } } }
  ] }";

        private readonly System.Windows.Forms.Timer _dialogAnswerer = new System.Windows.Forms.Timer { Interval = 50 };
        private (string Email, string Password)? _signIn;

        public ApplicationClass MsProject { get; } = new ApplicationClass();

        public ProjectClass Project => MsProject.ActiveProjectClass;

        public AddinModule Module { get; }

        public ADXProjectAppEvents Events { get; }

        /// <summary>The texts of the dialogs shown so far (each answered with Answer).</summary>
        public List<string> Messages { get; } = new List<string>();

        /// <summary>The button pressed on a dialog with this text; No (or OK, or the close box) unless set.</summary>
        public Func<string, DialogResult> Answer { get; set; } = text => DialogResult.No;

        /// <summary>Writes the plan JSON (SamplePlan, or see stubs/ProjectHost/Sample.plan.json) to a new temporary file.</summary>
        public static string WritePlan(string json = SamplePlan)
        {
            var path = Path.Combine(Path.GetTempPath(), "SeltaLin.Tests." + Guid.NewGuid().ToString("n") + ".plan.json");
            File.WriteAllText(path, json);
            return path;
        }

        public ProjectAddin(string planFile)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            _dialogAnswerer.Tick += (sender, e) => AnswerDialogs();
            _dialogAnswerer.Start();

            Module = new AddinModule { HostApplication = MsProject };
            Module.StartUp();
            Events = Module.GetContainer().Components.OfType<ADXProjectAppEvents>().Single();
            Open(planFile);
        }

        /// <summary>Opens a plan file as the user does: it becomes the active project, then NewProject and WindowActivate.</summary>
        public ProjectClass Open(string planFile)
        {
            return Show(MsProject.Open(planFile));
        }

        /// <summary>A new blank plan, as File, New does.</summary>
        public ProjectClass New()
        {
            return Show(MsProject.New());
        }

        /// <summary>Saves the active plan as the host does: ProjectBeforeSave, write the file, ProjectAfterSave.</summary>
        public void Save()
        {
            Events.RaiseProjectBeforeSave(Project);
            Project.Save();
            Events.RaiseProjectAfterSave();
        }

        /// <summary>Deletes the task (and its outline children) from the active plan, raising ProjectBeforeTaskDelete for each.</summary>
        public void DeleteTask(string name)
        {
            var task = Project.Rows.First(x => x?.Name == name);
            foreach (var deleted in Project.SubtreeOf(task).ToList())
            {
                Events.RaiseProjectBeforeTaskDelete(deleted);
            }
            Project.DeleteTask(task);
        }

        /// <summary>Closes the active plan (ProjectBeforeClose, then it is gone).</summary>
        public void Close()
        {
            Events.RaiseProjectBeforeClose(Project);
            MsProject.Close(Project);
        }

        private ProjectClass Show(ProjectClass project)
        {
            Events.RaiseNewProject(project);
            Events.RaiseWindowActivate(project);
            return project;
        }

        /// <summary>A ribbon control or component of AddinModule by its field name, e.g. "ConnectToSyvetiaButton".</summary>
        public T Get<T>(string fieldName)
        {
            return (T)typeof(AddinModule).GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Module);
        }

        public static T Resolve<T>()
        {
            return UnityConfiguration.Container.Resolve<T>();
        }

        /// <summary>
        /// Forgets the signed-in user (the stored token and licence choice), so the add-in starts disconnected and Connect
        /// asks for a sign-in. Call it before creating the add-in when the plan is linked (opening it checks the connection).
        /// </summary>
        public static void ClearUserData()
        {
            var userData = new Syvetia.Office.Common.Data.Implementation.UserDataManager().GetUserData();
            userData.ApiAccessToken = null;
            userData.LicenceIdOverride = null;
        }

        /// <summary>Clicks Connect, answers the sign-in form with these credentials, and waits until the connect has ended.</summary>
        public void Connect(string email = "test.user@example.com", string password = "Password1!")
        {
            var signIns = SignInsTracked;
            _signIn = (email, password);
            Get<ADXRibbonButton>("ConnectToSyvetiaButton").PerformClick();
            WaitFor(() => ConnectionLabel == "Connected" && _signIn == null && SignInsTracked > signIns);
        }

        /// <summary>Picks the project in the Project drop-down once the list holds it.</summary>
        public void LinkProject(string projectId)
        {
            var selector = Get<ADXRibbonDropDown>("projectSelector");
            WaitFor(() => selector.Items.Any(x => x.Id == projectId));
            selector.PerformAction(projectId);
        }

        public string ConnectionLabel => Get<ADXRibbonLabel>("connectionStatus").Caption;

        public string StatusLabel => Get<ADXRibbonLabel>("statusLabel").Caption;

        /// <summary>The custom field of the active plan that carries this name (e.g. "Syvetia Plan Type"), or null.</summary>
        public PlanCustomField CustomField(string name)
        {
            return Project.CustomFields.Values.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>The add-in's data stored in the active plan (the "SyvetiaData" document property), or null.</summary>
        public DocumentData StoredData
        {
            get
            {
                var property = Project.Properties.Cast<DocumentProperty>().FirstOrDefault(x => x.Name == "SyvetiaData");
                return property == null ? null : JsonConvert.DeserializeObject<DocumentData>((string)property.Value);
            }
        }

        protected override string State => $" ({ConnectionLabel}, {StatusLabel}; dialogs: {string.Join(" | ", Messages)})";

        /// <summary>
        /// Fills and sends the sign-in form once (closing it after a refused sign-in); answers any other dialog. A dialog is
        /// left alone until it is shown: Mono ignores a click on a button that cannot be selected yet.
        /// </summary>
        private void AnswerDialogs()
        {
            foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
            {
                if (form is SyvetiaLoginForm login)
                {
                    if (!FieldOf<Button>(login, "loginButton").CanSelect)
                        continue;

                    if (_signIn != null)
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
                else if (form.Modal && form.Controls.OfType<Button>().All(x => x.CanSelect))
                {
                    var text = (form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) ?? form.Text).ToString();
                    Messages.Add(text);
                    var answer = Answer(text).ToString();
                    var button = form.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == answer);
                    if (button != null)
                        button.PerformClick();
                    else
                        form.Close();
                }
            }
        }

        public void Dispose()
        {
            // Lets work the last steps started (posted messages, requests under way) finish before the module goes.
            Pump(300);
            _dialogAnswerer.Dispose();
            Events.RaiseApplicationBeforeClose(null);
            Module.ShutDown();
            Module.Dispose();
        }
    }
}
