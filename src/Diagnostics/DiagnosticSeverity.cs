namespace Rhino.Runtime.Code.Diagnostics
{
  /// <summary>
  /// How serious a diagnostic is, from the most severe to the least.
  /// </summary>
  public enum DiagnosticSeverity
  {
    Error,
    Warning,
    Info,
    Hint,
  }
}
