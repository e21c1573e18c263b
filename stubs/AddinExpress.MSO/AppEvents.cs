// Stand-in for Add-in Express's application-event components (AddinExpress.MSO): ADXExcelAppEvents,
// ADXWordAppEvents and ADXProjectAppEvents forward Excel's, Word's and MS Project's application
// events to the add-in. Here the host program (or a test) raises each event with its Raise… method
// as the user acts. Only the events the add-ins handle.
using System;
using System.ComponentModel;

namespace AddinExpress.MSO
{
    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);

    public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);

    public delegate void ADXHostBeforeSave_EventHandler(object sender, ADXHostBeforeSaveEventArgs e);

    public delegate void ADXHostWindow_EventHandler(object sender, object hostObj, object window);

    public delegate void ADXExcelSheetRange_EventHandler(object sender, object sheet, object range);

    public delegate void ADXWordProtectedViewWindowOpen_EventHandler(object sender, object protectedViewWindow);

    public delegate void ADXProjectBeforeClose_EventHandler(object sender, object info);

    public delegate void ADXProjectPaneActivate_EventHandler(object sender);

    /// <summary>Before the host acts on HostObject (a workbook, document, project or task).</summary>
    public class ADXHostBeforeActionEventArgs : EventArgs
    {
        public ADXHostBeforeActionEventArgs(object hostObject)
        {
            HostObject = hostObject;
        }

        public object HostObject { get; }
    }

    /// <summary>Before the host saves HostObject (a workbook, document or project).</summary>
    public class ADXHostBeforeSaveEventArgs : EventArgs
    {
        public ADXHostBeforeSaveEventArgs(object hostObject)
        {
            HostObject = hostObject;
        }

        public object HostObject { get; }
    }

    /// <summary>Excel's application events.</summary>
    public class ADXExcelAppEvents : Component
    {
        public ADXExcelAppEvents(IContainer container)
        {
            container?.Add(this);
        }

        public event ADXExcelSheetRange_EventHandler SheetSelectionChange;

        public event ADXExcelSheetRange_EventHandler SheetChange;

        public event ADXHostActiveObject_EventHandler SheetActivate;

        public event ADXHostActiveObject_EventHandler WorkbookActivate;

        public event ADXHostBeforeAction_EventHandler WorkbookBeforeClose;

        public event ADXHostBeforeSave_EventHandler WorkbookBeforeSave;

        public void RaiseSheetSelectionChange(object sheet, object range) =>
            ADXAddinModule.RaiseInCurrent(() => SheetSelectionChange?.Invoke(this, sheet, range));

        public void RaiseSheetChange(object sheet, object range) =>
            ADXAddinModule.RaiseInCurrent(() => SheetChange?.Invoke(this, sheet, range));

        public void RaiseSheetActivate(object sheet) =>
            ADXAddinModule.RaiseInCurrent(() => SheetActivate?.Invoke(this, sheet));

        public void RaiseWorkbookActivate(object workbook) =>
            ADXAddinModule.RaiseInCurrent(() => WorkbookActivate?.Invoke(this, workbook));

        public void RaiseWorkbookBeforeClose(object workbook) =>
            ADXAddinModule.RaiseInCurrent(() => WorkbookBeforeClose?.Invoke(this, new ADXHostBeforeActionEventArgs(workbook)));

        public void RaiseWorkbookBeforeSave(object workbook) =>
            ADXAddinModule.RaiseInCurrent(() => WorkbookBeforeSave?.Invoke(this, new ADXHostBeforeSaveEventArgs(workbook)));
    }

    /// <summary>Word's application events.</summary>
    public class ADXWordAppEvents : Component
    {
        public ADXWordAppEvents(IContainer container)
        {
            container?.Add(this);
        }

        public event ADXHostBeforeAction_EventHandler DocumentBeforeClose;

        public event ADXHostBeforeSave_EventHandler DocumentBeforeSave;

        public event EventHandler DocumentChange;

        public event ADXHostActiveObject_EventHandler DocumentOpen;

        public event ADXHostActiveObject_EventHandler NewDocument;

        public event EventHandler Quit;

        public event ADXHostWindow_EventHandler WindowDeactivate;

        public event ADXHostActiveObject_EventHandler WindowSelectionChange;

        public event ADXHostWindow_EventHandler WindowSize;

        public event ADXWordProtectedViewWindowOpen_EventHandler ProtectedViewWindowOpen;

        public void RaiseDocumentBeforeClose(object document) =>
            ADXAddinModule.RaiseInCurrent(() => DocumentBeforeClose?.Invoke(this, new ADXHostBeforeActionEventArgs(document)));

        public void RaiseDocumentBeforeSave(object document) =>
            ADXAddinModule.RaiseInCurrent(() => DocumentBeforeSave?.Invoke(this, new ADXHostBeforeSaveEventArgs(document)));

        public void RaiseDocumentChange() =>
            ADXAddinModule.RaiseInCurrent(() => DocumentChange?.Invoke(this, EventArgs.Empty));

        public void RaiseDocumentOpen(object document) =>
            ADXAddinModule.RaiseInCurrent(() => DocumentOpen?.Invoke(this, document));

        public void RaiseNewDocument(object document) =>
            ADXAddinModule.RaiseInCurrent(() => NewDocument?.Invoke(this, document));

        public void RaiseQuit() =>
            ADXAddinModule.RaiseInCurrent(() => Quit?.Invoke(this, EventArgs.Empty));

        public void RaiseWindowDeactivate(object document, object window) =>
            ADXAddinModule.RaiseInCurrent(() => WindowDeactivate?.Invoke(this, document, window));

        public void RaiseWindowSelectionChange(object selection) =>
            ADXAddinModule.RaiseInCurrent(() => WindowSelectionChange?.Invoke(this, selection));

        public void RaiseWindowSize(object document, object window) =>
            ADXAddinModule.RaiseInCurrent(() => WindowSize?.Invoke(this, document, window));

        public void RaiseProtectedViewWindowOpen(object protectedViewWindow) =>
            ADXAddinModule.RaiseInCurrent(() => ProtectedViewWindowOpen?.Invoke(this, protectedViewWindow));
    }

    /// <summary>MS Project's application events.</summary>
    public class ADXProjectAppEvents : Component
    {
        public ADXProjectAppEvents(IContainer container)
        {
            container?.Add(this);
        }

        public event ADXHostActiveObject_EventHandler NewProject;

        public event ADXHostActiveObject_EventHandler WindowActivate;

        public event ADXHostBeforeAction_EventHandler ProjectBeforeTaskDelete;

        public event ADXHostBeforeAction_EventHandler ProjectBeforeClose;

        public event ADXHostBeforeSave_EventHandler ProjectBeforeSave;

        public event EventHandler ProjectAfterSave;

        public event ADXProjectBeforeClose_EventHandler ApplicationBeforeClose;

        public event ADXProjectPaneActivate_EventHandler PaneActivate;

        public void RaiseNewProject(object project) =>
            ADXAddinModule.RaiseInCurrent(() => NewProject?.Invoke(this, project));

        public void RaiseWindowActivate(object window) =>
            ADXAddinModule.RaiseInCurrent(() => WindowActivate?.Invoke(this, window));

        public void RaiseProjectBeforeTaskDelete(object task) =>
            ADXAddinModule.RaiseInCurrent(() => ProjectBeforeTaskDelete?.Invoke(this, new ADXHostBeforeActionEventArgs(task)));

        public void RaiseProjectBeforeClose(object project) =>
            ADXAddinModule.RaiseInCurrent(() => ProjectBeforeClose?.Invoke(this, new ADXHostBeforeActionEventArgs(project)));

        public void RaiseProjectBeforeSave(object project) =>
            ADXAddinModule.RaiseInCurrent(() => ProjectBeforeSave?.Invoke(this, new ADXHostBeforeSaveEventArgs(project)));

        public void RaiseProjectAfterSave() =>
            ADXAddinModule.RaiseInCurrent(() => ProjectAfterSave?.Invoke(this, EventArgs.Empty));

        public void RaiseApplicationBeforeClose(object info) =>
            ADXAddinModule.RaiseInCurrent(() => ApplicationBeforeClose?.Invoke(this, info));

        public void RaisePaneActivate() =>
            ADXAddinModule.RaiseInCurrent(() => PaneActivate?.Invoke(this));
    }
}
