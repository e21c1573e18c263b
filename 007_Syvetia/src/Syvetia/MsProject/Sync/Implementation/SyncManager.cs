/*
 * Turns the active Microsoft Project plan into a TaskSyncModel and uploads it through the Syvetia
 * API client, reporting progress in a modal dialog. Sync opens the modal and sets the busy cursor.
 * PerformSync then walks the outline recursively through BuildTaskListToSync, which also widens a
 * shared start and finish date range by ref; that range decides which days are scanned for
 * calendar non-working dates. Each wrapped task becomes a TaskItem, with slack, duration and
 * variance converted from minutes to 8-hour days and its baselines attached, and previously
 * deleted tasks are appended as deletions. The modal field is created in Sync, used by SetProgress
 * and cleared by TidyUp, so progress can only be reported during a Sync call.
 */
using Syvetia.MsProject.Data;
using Syvetia.MsProject.API;
using Syvetia.MsProject.Enums;
using Syvetia.MsProject.Extensions;
using Syvetia.MsProject.Models;
using Syvetia.MsProject.Models.API;
using Microsoft.Office.Interop.MSProject;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Unity;
using Task = Microsoft.Office.Interop.MSProject.Task;
using Syvetia.Office.Common.API;
using System.Net;

namespace Syvetia.MsProject.Sync.Implementation
{
    /// <summary>
    /// Uploads the open plan's tasks, calendars and baselines to the Syvetia service while showing
    /// a progress modal. Unity fills the dependency properties, so they are set only when the
    /// instance comes from the container.
    /// </summary>
    public class SyncManager : ISyncManager
    {
        /// <summary>
        /// The modal for the sync in progress: set by Sync and nulled by TidyUp, so it is null
        /// outside a Sync call and SetProgress would throw then.
        /// </summary>
        private SyncProgressModal _syncProgressModal;

        /// <summary>
        /// Supplies VersionNumber, which is sent as AddinVersion in the upload model.
        /// </summary>
        [Dependency]
        public ISyvetiaDataManager SyvetiaDataManager { get; set; }

        /// <summary>
        /// Gives the active document's data, whose ProjectId and ProgramType identify the plan to
        /// the service; ProjectId is cast to int, so it has to hold a value by upload time.
        /// </summary>
        [Dependency]
        public IDocumentDataManager DocumentDataManager { get; set; }

        /// <summary>
        /// Performs the upload; its result decides between throwing, showing validation errors, or
        /// finishing normally.
        /// </summary>
        [Dependency]
        public ISyvetiaApiClient SyvetiaApiClient { get; set; }

        /// <summary>
        /// Returns PerformSync's result: false when validation fails, reading fails or there are no
        /// tasks, and true after an upload. An ApiException from a failed upload reaches the caller
        /// after the finally block restores the cursor.
        /// </summary>
        public async Task<bool> Sync(Project project, HashSet<TaskItem> deletedTasks, SupportingDataModel supportingData, bool isOriginalProgramSnapshot)
        {
            //Show the progress modal
            _syncProgressModal = new SyncProgressModal();
            // The modal is owned by the host application's main window, when the process has one,
            // so it stays above the plan while the sync runs.
            _syncProgressModal.Show(Process.GetCurrentProcess().MainWindowHandle == IntPtr.Zero ? null : new Window(Process.GetCurrentProcess().MainWindowHandle));

            //Set the cursor to the busy one
            Cursor prevCursor = Cursor.Current;

            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                return await PerformSync(project, deletedTasks, supportingData, isOriginalProgramSnapshot);
            }
            finally
            {
                //Set the cursor back to the previous one
                Cursor.Current = prevCursor;
                // Runs on every exit path, an exception included, so closing the modal is always
                // scheduled.
                TidyUp();
            }
        }

        /// <summary>
        /// Called with 10, 20, 40, 75 and 100 as the sync advances; a WinForms ProgressBar throws
        /// ArgumentOutOfRangeException for a Value outside its Minimum to Maximum range.
        /// </summary>
        private void SetProgress(int percentage)
        {
            _syncProgressModal.syncProgressBar.Value = percentage;
        }

        private async Task<bool> PerformSync(Project project, ICollection<TaskItem> deletedTasks, SupportingDataModel supportingData, bool isOriginalProgramSnapshot)
        {
            // A null model is replaced by an empty one, so later code can read its members without
            // checking the model itself for null.
            if (supportingData == null)
            {
                supportingData = new SupportingDataModel();
            }

            // Read before the try so its ProjectId and ProgramType are available when the upload
            // model is built.
            var document = DocumentDataManager.GetActiveDocumentData();
            List<TaskItem> syncTasks = new List<TaskItem>();
            var calendarListToSync = new Dictionary<string, CalendarPendingImport>();

            // Any exception while reading the plan is caught below, shown and turned into a false
            // result. That includes a task Guid that isn't a GUID and a repeated base calendar
            // name.
            try
            {
                // Seeded from the project start and finish, then widened by every task's dates and
                // baselines; the final range bounds the non-working-date scan.
                DateTime? earliestStartDate = null;
                DateTime? latestFinishDate = null;

                var baseCalendars = project.BaseCalendars;

                if (project.ProjectStart != null)
                {
                    // Going through ToString and TryParse lets a COM value that isn't a date leave
                    // the bound null instead of throwing.
                    if (DateTime.TryParse(project.ProjectStart.ToString(), out DateTime projectStartDate))
                    {
                        earliestStartDate = projectStartDate;
                    }
                }

                if (project.ProjectFinish != null)
                {
                    if (DateTime.TryParse(project.ProjectFinish.ToString(), out DateTime projectFinishDate))
                    {
                        latestFinishDate = projectFinishDate;
                    }
                }

                // Recurses the whole outline and updates both bounds through ref.
                var taskWrapperList = BuildTaskListToSync(project, supportingData, ref earliestStartDate, ref latestFinishDate);

                // Blank tracker names are ignored, and only the first name used more than once is
                // reported. Example: a tracker set on three tasks gives Count 3, and the sync
                // stops before anything is uploaded.
                var duplicateStatusTrackers = taskWrapperList
                    .GroupBy(x => x.StatusTrackerTypeName)
                    .Where(g => !string.IsNullOrWhiteSpace(g.Key) && g.Count() > 1)
                    .Select(g => new { TrackerName = g.Key, Count = g.Count() })
                    .FirstOrDefault();

                if(duplicateStatusTrackers != null)
                {
                    MessageBox.Show($"A Status Tracker can only be applied to a single Task. " +
                        $"{duplicateStatusTrackers.TrackerName} is currently applied to {duplicateStatusTrackers.Count} Tasks. " +
                        $"Please resolve before syncing Program with Syvetia.", "Invalid Request - Data not synced with Syvetia");

                    return false;
                }

                SetProgress(10);

                //convert calendar data
                foreach (Calendar calendar in baseCalendars)
                {
                    var calendarToSync = new CalendarPendingImport { Name = calendar.Name };
                    
                    // Keyed by calendar name; Dictionary.Add throws on a repeated name, and the
                    // catch below reports it.
                    calendarListToSync.Add(calendarToSync.Name, calendarToSync);
                }

                // The project calendar is flagged so it is kept even when no task names it.
                calendarListToSync[project.Calendar.Name].IsProjectCalendar = true;

                // Non-working days are collected only when both bounds are known.
                if (earliestStartDate != null && latestFinishDate != null)
                {
                    foreach (Calendar calendar in baseCalendars)
                    {
                        // Scans every base calendar day by day, from 90 days before the earliest
                        // date to 90 days after the latest. Example: if the finish is 99 days
                        // after the start, 280 days are checked per calendar.
                        for (var date = earliestStartDate.Value.AddDays(-90); date <= latestFinishDate.Value.AddDays(90); date = date.AddDays(1))
                        {
                            if (!calendar.Period(date).Working)
                            {
                                calendarListToSync[calendar.Name].NonWorkingDates.Add(new ProjectNonWorkingDatePendingImport { NonWorkingDate = date });
                            }
                        }
                    }
                }

                SetProgress(20);
                
                foreach (var taskWrapper in taskWrapperList)
                {
                    //convert tasks using taskWrapper import items
                    var task = taskWrapper.Task;
                    // This may be a plan type inherited from an ancestor rather than one set on
                    // the task itself.
                    var planType = taskWrapper.PlanTypeName;
                    var delayType = taskWrapper.DelayTypeName;
                    var statusTrackerType = taskWrapper.StatusTrackerTypeName;
                    var customFields = taskWrapper.CustomFields;


                    // Slack and variance come from Project in minutes and are divided by 8 hours
                    // of 60 minutes to give working days, so 960 minutes becomes 2. Tasks whose
                    // plan type equals NotImported are sent as deletions; every other task is sent
                    // as an addition, including one with no plan type.
                    var taskItem = new TaskItem
                    {
                        CalendarName = task.Calendar,
                        Critical = (bool)task.Critical,
                        ExternalTaskId = task.UniqueID,
                        UniqueId = Guid.Parse(task.Guid),
                        DisplayId = task.ID,
                        ParentId = taskWrapper.ParentId,
                        Level = task.OutlineLevel,
                        PlanType = planType,
                        CustomFields = customFields,
                        DelayTypeId = GetReferenceTypeId(supportingData.DelayTypes, delayType),
                        StatusTrackerTypeId = GetReferenceTypeId(supportingData.StatusTrackerTypes, statusTrackerType),
                        Operation = planType == SyvetiaConstants.NotImported ? TaskItemOperation.Delete : TaskItemOperation.Add,
                        TaskName = task.Name,
                        LongDescription = taskWrapper.LongDescription,
                        Notes = task.Notes,
                        FinishSlack = (decimal)((int)task.FinishSlack / 8d / 60d),
                        StartSlack = (decimal)((int)task.StartSlack / 8d / 60d),
                        TotalSlack = (decimal)((int)task.TotalSlack / 8d / 60d),
                        FreeSlack = (decimal)((int)task.FreeSlack / 8d / 60d),
                        FinishVariance = (decimal)((int)task.FinishVariance / 8d / 60d),
                        IsSummary = task.HasChildren(),
                        IsMilestone = task.Milestone
                    };

                    // Duration is also in minutes, so 2400 gives 5 days; if the text doesn't parse
                    // as a decimal, Duration keeps its default.
                    if (decimal.TryParse(task.Duration.ToString(), out Decimal taskDuration))
                    {
                        taskItem.Duration = taskDuration / 8 / 60; //convert to days
                    }

                    // One entry for each baseline slot whose start and finish both parse.
                    taskItem.Baselines = GetBaselineIdAndStartAndFinishForTask(task);

                    // Each date below is set only when its value parses, so an unparsed date stays
                    // at the TaskItem default.
                    var taskStart = task.Start;

                    if (taskStart != null)
                    {
                        if (DateTime.TryParse(taskStart.ToString(), out DateTime taskStartDate))
                        {
                            taskItem.StartDate = taskStartDate;
                        }
                    }

                    var taskFinish = task.Finish;

                    if (taskFinish != null)
                    {
                        if (DateTime.TryParse(taskFinish.ToString(), out DateTime taskFinishDate))
                        {
                            taskItem.EndDate = taskFinishDate;
                        }
                    }

                    var taskActualStart = task.ActualStart;

                    if (taskActualStart != null)
                    {
                        if (DateTime.TryParse(taskActualStart.ToString(), out DateTime taskActualStartDate))
                        {
                            taskItem.ActualStartDate = taskActualStartDate;
                        }
                    }

                    var taskActualFinish = task.ActualFinish;

                    if (taskActualFinish != null)
                    {
                        if (DateTime.TryParse(taskActualFinish.ToString(), out DateTime taskActualFinishDate))
                        {
                            taskItem.ActualFinishDate = taskActualFinishDate;
                        }
                    }

                    // PercentComplete is assigned only when the value parses as an integer.
                    int percentComplete = 0;

                    if (task.PercentComplete != null)
                    {
                        if (Int32.TryParse(task.PercentComplete.ToString(), out percentComplete))
                        {
                            taskItem.PercentComplete = percentComplete;
                        }
                    }
                    
                    taskItem.OutlineNumber = task.OutlineNumber;
                    // Predecessors are sent by UniqueID, the same value sent as ExternalTaskId, so
                    // links refer to the uploaded tasks.
                    taskItem.PredecessorIds = GetPredecessors(task);

                    syncTasks.Add(taskItem);
                }

                // Previously deleted tasks that don't equal any current task are appended as
                // deletions. Ones that are still present are sent as read from the plan.
                var deletedTasksNotPresentInProject = deletedTasks
                    .Except(syncTasks)
                    .ToList();

                deletedTasksNotPresentInProject.ForEach(x => x.Operation = TaskItemOperation.Delete);

                syncTasks.AddRange(deletedTasksNotPresentInProject);
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was a problem reading the tasks from the project file. Please contact your administrator." + ex.ToString());
                return false;
            }

            // With no tasks, nothing is uploaded and deletedTasks is kept; the method still shows
            // completion and returns false.
            if (syncTasks.Any())
            {
                SetProgress(40);

                // Unused calendars are collected first and removed afterwards, because removing
                // from a dictionary while enumerating it throws. A calendar is kept if it is the
                // project calendar or if any sync task, deletions included, names it exactly.
                var calendarsNotPresentInData = new List<CalendarPendingImport>();

                foreach (var syvetiaCalendar in calendarListToSync)
                {
                    if (!syvetiaCalendar.Value.IsProjectCalendar && !syncTasks.Any(x => x.CalendarName != null && x.CalendarName.Equals(syvetiaCalendar.Value.Name)))
                    {
                        calendarsNotPresentInData.Add(syvetiaCalendar.Value);
                    }
                }

                if (calendarsNotPresentInData.Any())
                {
                    foreach (var calendarNotPresentInData in calendarsNotPresentInData)
                    {
                        calendarListToSync.Remove(calendarNotPresentInData.Name);
                    }
                }

                //Get overall finish variance
                Task summary = project.ProjectSummaryTask;
                // Comes back as an untyped COM value; it is treated as minutes and converted to
                // days in the same way as the task slacks.
                dynamic overallFinishVariance = summary.FinishVariance;

                // The plan's earned value baseline number is sent as the baseline for the overall
                // finish variance.
                var syncModel = new TaskSyncModel
                {
                    Tasks = syncTasks,
                    Calendars = calendarListToSync.Values.ToList(),
                    ProgramName = Path.GetFileNameWithoutExtension(project.Name),
                    AddinVersion = SyvetiaDataManager.VersionNumber,
                    ProjectId = (int)document.ProjectId,
                    ProgramType = document.ProgramType,
                    FilePath = project.FullName,
                    OverallFinishVariance = (decimal)overallFinishVariance / 60 / 8,
                    BaselineIdForFinishVariance = (int)project.EarnedValueBaseline,
                    IsOriginalProgramSnapshot = isOriginalProgramSnapshot
                };

                if (project.StatusDate != null)
                {
                    if (DateTime.TryParse(project.StatusDate.ToString(), out DateTime statusDate))
                    {
                        syncModel.StatusDate = statusDate;
                    }
                }

                var result = await SyvetiaApiClient.UploadTasks(syncModel);

                SetProgress(75);

                // An authorisation failure passes the server's messages to the caller as a 401.
                // Every other failure becomes a generic 500 message. Both paths leave deletedTasks
                // unchanged.
                if (result.Success == false)
                {
                    string errorMessage;
                    if (result.Result == Office.Common.API.Enums.ApiResult.ErrorAuthorisation)
                    {
                        errorMessage = "There was a problem syncing with Syvetia:" + System.Environment.NewLine + System.Environment.NewLine + string.Join(System.Environment.NewLine, result.ErrorMessages);
                        throw new ApiException(HttpStatusCode.Unauthorized, errorMessage);
                    }
                    
                    errorMessage = "Something has gone wrong trying to sync with Syvetia. Please contact support if problems persist.";
                    throw new ApiException(HttpStatusCode.InternalServerError, errorMessage);
                }

                // An upload can succeed and still report validation errors for tasks; they are
                // shown, but the sync goes on.
                if (result.ErrorMessages != null && result.ErrorMessages.Any())
                {
                    var errorString = string.Join(System.Environment.NewLine, result.ErrorMessages);
                    MessageBox.Show("Your data was sent to Syvetia successfully however one or more tasks had validation errors: " + System.Environment.NewLine + errorString, "Syvetia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Clears the caller's set only after a successful upload, so if anything earlier
                // fails, the deletions are sent again on the next sync.
                deletedTasks.Clear();
            }

            SetProgress(100);
            _syncProgressModal.completeLabel.Visible = true;
            // True only when there were tasks, which at this point means the upload succeeded.
            return syncTasks.Any();
        }

        /// <summary>
        /// Starts the recursion at each top-level outline task, with no parent and no inherited
        /// plan type.
        /// </summary>
        private List<TaskWrapper> BuildTaskListToSync(Project project, SupportingDataModel supportingData, ref DateTime? earliestStartDate, ref DateTime? latestFinishDate)
        {
            var taskList = new List<TaskWrapper>();

            foreach (Task summaryTask in project.OutlineChildren)
            {
                BuildTaskListToSync(taskList, summaryTask, null, ref earliestStartDate, ref latestFinishDate, null, supportingData);
            }

            return taskList;
        }

        /// <summary>
        /// Visits a task before its children, so the list is in outline order with each parent
        /// ahead of its children. planType holds the nearest ancestor's plan type and is replaced
        /// when this task has its own. Example: a parent set to one type with a child that has none
        /// sends the parent's type for both.
        /// </summary>
        private void BuildTaskListToSync(List<TaskWrapper> taskList, Task task, TaskWrapper parentTask, ref DateTime? earliestStartDate, ref DateTime? latestFinishDate, string planType, SupportingDataModel supportingData)
        {
            // A null task is skipped along with anything below it.
            if (task == null)
            {
                return;
            }

            DateTime taskStart;

            // A parsed start or finish widens the shared range; an unparsed one leaves the range
            // as it is.
            if (task.Start != null)
            {
                if (DateTime.TryParse(task.Start.ToString(), out taskStart))
                {
                    if (!earliestStartDate.HasValue)
                    {
                        earliestStartDate = taskStart;
                    }
                    else if (taskStart < earliestStartDate)
                    {
                        earliestStartDate = taskStart;
                    }
                }
            }

            DateTime taskFinish;

            if (task.Finish != null)
            {
                if (DateTime.TryParse(task.Finish.ToString(), out taskFinish))
                {
                    if (!latestFinishDate.HasValue)
                    {
                        latestFinishDate = taskFinish;
                    }
                    else if (taskFinish > latestFinishDate)
                    {
                        latestFinishDate = taskFinish;
                    }
                }
            }

            var baselineData = GetBaselineDateRange(task);

            // Baselines only widen a bound that already holds a value: a comparison with a null
            // bound is false, so a null bound is never set from here.
            if(baselineData.Item1 != null)
            {
                if(baselineData.Item1 < earliestStartDate)
                {
                    earliestStartDate = baselineData.Item1.Value;
                }
            }

            if (baselineData.Item2 != null)
            {
                if (baselineData.Item2 > latestFinishDate)
                {
                    latestFinishDate = baselineData.Item2.Value;
                }
            }

            //Project doesn't allow Plan Type to be null/inherited
            //Only override if set
            string inheritedPlanType = task.GetSyvetiaPlanType();
            string delayType = task.GetSyvetiaDelayType();
            string statusTrackerType = task.GetSyvetiaStatusTrackerType();
            // Built from the ancestors' names, top down, joined by " - ". Example: in the outline
            // A > B > C, B gets "A" and C gets "A - B"; top-level tasks get null.
            string longDescription = null;

            var taskCustomFields = task.GetCustomFields(supportingData.CustomFields);

            if (parentTask != null)
            {
                if(!string.IsNullOrWhiteSpace(parentTask.LongDescription))
                {
                    longDescription = parentTask.LongDescription + " - " + parentTask.Task.Name;
                } 
                else
                {
                    longDescription = parentTask.Task.Name;
                }
            }

            if (!string.IsNullOrWhiteSpace(inheritedPlanType))
            {
                planType = inheritedPlanType;
            }

            // ParentId is the parent's UniqueID, or null for a top-level task.
            var taskWrapper = new TaskWrapper
            {
                Task = task,
                PlanTypeName = planType,
                DelayTypeName = delayType,
                StatusTrackerTypeName = statusTrackerType,
                CustomFields = taskCustomFields, 
                ParentId = parentTask?.Task.UniqueID,
                LongDescription = longDescription
            };

            // Tasks with a blank name or UniqueID 0 are not sent, but their children are still
            // visited with this wrapper as parent. Its name therefore still appears in their long
            // descriptions, and its UniqueID is their ParentId.
            if (!(string.IsNullOrWhiteSpace(task.Name) || task.UniqueID == 0)) {
                taskList.Add(taskWrapper);
            }

            foreach (Task subTask in task.OutlineChildren)
            {
                BuildTaskListToSync(taskList, subTask, taskWrapper, ref earliestStartDate, ref latestFinishDate, planType, supportingData);
            }
        }

        private List<int> GetPredecessors(Task task)
        {
            var predecessors = new List<int>();

            // A task without predecessors gives an empty list, never null.
            if (task.PredecessorTasks.Count == 0)
            {
                return predecessors; //no predecessors
            }

            foreach (Task predecessorTask in task.PredecessorTasks)
            {
                predecessors.Add(predecessorTask.UniqueID);
            }
            return predecessors;
        }

        /// <summary>
        /// Matches names exactly and case-sensitively. A blank name or no match gives null, and
        /// when names repeat, the first match wins.
        /// </summary>
        private int? GetReferenceTypeId(IEnumerable<BasicReferenceModel<int>> referenceTypes, string lookupName)
        {
            if(string.IsNullOrWhiteSpace(lookupName))
            {
                return null;
            }

            return referenceTypes.FirstOrDefault(x => x.Name == lookupName)?.Id;
        }

        private void TidyUp()
        {
            // Closing is handed to the modal's CloseAfterDelay, and the field is then cleared.
            _syncProgressModal.CloseAfterDelay();
            _syncProgressModal = null;
        }

        /// <summary>
        /// Returns the earliest start and latest finish across the unnumbered baseline and
        /// baselines 1 to 10; each is null when no slot has a parsable date.
        /// </summary>
        private Tuple<DateTime?, DateTime?> GetBaselineDateRange(Task task)
        {
            DateTime? earliestStartDate = null;
            DateTime? latestFinishDate = null;

            for (var i = 0; i <= 10; i++)
            {
                var dateStart = DateTime.MinValue;
                var dateFinish = DateTime.MinValue;
                string taskBaselineStart;
                string taskBaselineFinish;

                // Slot 0 is the unnumbered baseline, whose field names carry no digit; slots 1 to
                // 10 use numbered names.
                if (i > 0)
                {
                    taskBaselineStart = $"pjTaskBaseline{i}Start";
                    taskBaselineFinish = $"pjTaskBaseline{i}Finish";
                }
                else
                {
                    taskBaselineStart = "pjTaskBaselineStart";
                    taskBaselineFinish = "pjTaskBaselineFinish";
                }

                // Field names are resolved with Enum.Parse, which throws ArgumentException for a
                // name that isn't a PjField member.
                PjField fieldStart = (PjField)Enum.Parse(typeof(PjField), taskBaselineStart);
                PjField fieldFinish = (PjField)Enum.Parse(typeof(PjField), taskBaselineFinish);

                string baselineDateText = task.GetField(fieldStart);

                // "NA" marks an empty baseline field. A failed TryParse leaves MinValue, and the
                // check below turns that into null.
                if (baselineDateText != null && baselineDateText != "NA")
                {
                    DateTime.TryParse(baselineDateText, out dateStart);
                }

                baselineDateText = task.GetField(fieldFinish);

                if (baselineDateText != null && baselineDateText != "NA")
                {
                    DateTime.TryParse(baselineDateText, out dateFinish);
                }

                DateTime? baselineStartDate = dateStart <= DateTime.MinValue ? null : (DateTime?)dateStart;
                DateTime? baselineFinishDate = dateFinish <= DateTime.MinValue ? null : (DateTime?)dateFinish;

                if(earliestStartDate == null && baselineStartDate != null)
                {
                    earliestStartDate = baselineStartDate.Value;
                }
                else if (baselineStartDate != null)
                {
                    if(baselineStartDate < earliestStartDate)
                    {
                        earliestStartDate = baselineStartDate.Value;
                    }
                }

                if (latestFinishDate == null && baselineFinishDate != null)
                {
                    latestFinishDate = baselineFinishDate.Value;
                }
                else if (baselineFinishDate != null)
                {
                    if (baselineFinishDate > latestFinishDate)
                    {
                        latestFinishDate = baselineFinishDate.Value;
                    }
                }
            }

            return new Tuple<DateTime?, DateTime?>(earliestStartDate, latestFinishDate);
        }

        /// <summary>
        /// Unlike GetBaselineDateRange, a slot is added only when both its start and its finish
        /// parse; its duration text is read as working days.
        /// </summary>
        private List<TempTaskBaseline> GetBaselineIdAndStartAndFinishForTask(Task task)
        {
            var baselineData = new List<TempTaskBaseline>();

            for (var i = 0; i <= 10; i++)
            {
                var dateStart = DateTime.MinValue;
                var dateFinish = DateTime.MinValue;
                var duration = decimal.Zero;
                string taskBaselineStart;
                string taskBaselineFinish;
                string taskBaselineDuration;

                if (i > 0)
                {
                    taskBaselineStart = $"pjTaskBaseline{i}Start";
                    taskBaselineFinish = $"pjTaskBaseline{i}Finish";
                    taskBaselineDuration = $"pjTaskBaseline{i}Duration";
                }
                else
                {
                    taskBaselineStart = "pjTaskBaselineStart";
                    taskBaselineFinish = "pjTaskBaselineFinish";
                    taskBaselineDuration = "pjTaskBaselineDuration";
                }
                
                PjField fieldStart = (PjField)Enum.Parse(typeof(PjField), taskBaselineStart);
                PjField fieldFinish = (PjField)Enum.Parse(typeof(PjField), taskBaselineFinish);
                PjField fieldDuration = (PjField)Enum.Parse(typeof(PjField), taskBaselineDuration);

                string baselineDateText = task.GetField(fieldStart);

                if (baselineDateText != null && baselineDateText != "NA")
                {
                    DateTime.TryParse(baselineDateText, out dateStart);
                }

                baselineDateText = task.GetField(fieldFinish);

                if (baselineDateText != null && baselineDateText != "NA")
                {
                    DateTime.TryParse(baselineDateText, out dateFinish);
                }

                var taskDuration = task.GetField(fieldDuration);

                if (taskDuration != null && taskDuration != "NA")
                {
                    // Keeps the text before the first space, so "5 days" parses as 5. Math.Round
                    // then rounds halves to even, so 2.5 gives 2.
                    var truncatedDuration = TrimCharsAfterSpace(taskDuration);
                    decimal.TryParse(truncatedDuration, out duration);
                }

                DateTime? baselineStartDate = dateStart <= DateTime.MinValue ? null : (DateTime?)dateStart;
                DateTime? baselineFinishDate = dateFinish <= DateTime.MinValue ? null : (DateTime?)dateFinish;
                
                if (baselineStartDate != null && baselineFinishDate != null)
                {
                    // Created and modified stamps both use the current UTC time.
                    baselineData.Add(new TempTaskBaseline { BaselineId = i, StartDate = baselineStartDate.Value, FinishDate = baselineFinishDate.Value, CreatedDate = DateTime.UtcNow, ModifiedDate = DateTime.UtcNow, WorkingDays = (int)Math.Round(duration) });
                }
            }

            return baselineData;
        }

        private string TrimCharsAfterSpace(string input)
        {
            // A string without a space is returned whole.
            return input.Split(' ')[0];
        }

        /// <summary>
        /// Wraps a raw window handle so it can be passed to WinForms as an owner window.
        /// </summary>
        private class Window : IWin32Window
        {
            public IntPtr Handle { get; }
            public Window(IntPtr handle) => Handle = handle;
        }
    }
}
