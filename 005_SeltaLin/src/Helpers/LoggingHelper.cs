/*
 * Keeps controller events in memory: each Log call appends a ControllerError with the current date
 * and time to a list, and ErrorEventList exposes that same list directly.
 */
using SeltaLin.Models;

using System;
using System.Collections.Generic;

namespace SeltaLin.Helpers
{
  public class LoggingHelper
  {
    private List<ControllerError> _eventErrorList;

    public LoggingHelper() => this._eventErrorList = new List<ControllerError>();

    public List<ControllerError> ErrorEventList => this._eventErrorList;

    public void Log(string action, string controller, string comment, string errorMessage = null)
    {
      this._eventErrorList.Add(new ControllerError()
      {
        EventDate = DateTime.Today,
        EventTime = DateTime.Now,
        Controller = controller,
        Action = action,
        Comment = comment,
        ErrorMessage = errorMessage
      });
    }
  }
}
