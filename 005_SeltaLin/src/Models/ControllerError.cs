using System;

namespace SeltaLin.Models
{
  /// <summary>
  /// One entry of the in-memory event log that View Log lists.
  /// </summary>
  public class ControllerError
  {
    public DateTime EventDate { get; set; }
    public DateTime EventTime { get; set; }
    public string Controller { get; set; }
    public string Action { get; set; }
    public string Comment { get; set; }
    public string ErrorMessage { get; set; }
  }
}
