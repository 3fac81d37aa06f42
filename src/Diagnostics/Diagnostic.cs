namespace Rhino.Runtime.Code.Diagnostics
{
  /// <summary>
  /// A message about a piece of code: its id, severity, text and the place it points at.
  /// </summary>
  public class Diagnostic
  {
    public Diagnostic(string id, DiagnosticSeverity severity, string message, DiagnosticTarget target)
    {
      Id = id;
      Severity = severity;
      Message = message;
      Target = target;
    }

    public string Id { get; }

    public DiagnosticSeverity Severity { get; }

    public string Message { get; }

    public DiagnosticTarget Target { get; }
  }
}
