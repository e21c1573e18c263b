/*
 * Extension methods on the MS Project application that fetch the active project, pass it to a
 * caller-supplied delegate and release its COM reference in a finally block, whether the delegate
 * returns or throws. The variants cover plain actions, async delegates and functions that return a
 * value.
 */
using Microsoft.Office.Interop.MSProject;

using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace SeltaLin
{
  internal static class MsProjectExtension
  {
    public static void DoStuff(this _MSProject pr, Action<Project> func)
    {
      Project project = pr.ActiveProject;
      try
      {
        func(project);
      }
      finally
      {
        if (project != null)
          if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
      }
    }

    public static async Task DoStuffAsync(this _MSProject pr, Func<Project, Task> func)
    {
      Project activeProject = pr.ActiveProject;
      try
      {
        // The release runs only after the awaited task completes, so the project reference stays
        // valid for the whole async operation.
        await func(activeProject);
      }
      finally
      {
        if (activeProject != null)
          if (Marshal.IsComObject(activeProject)) Marshal.ReleaseComObject(activeProject);
      }
    }

    public static T DoStuff<T>(this _MSProject pr, Func<Project, T> func)
    {
      Project project = pr.ActiveProject;
      try
      {
        return func(project);
      }
      finally
      {
        if (project != null)
          if (Marshal.IsComObject(project)) Marshal.ReleaseComObject(project);
      }
    }
  }
}
