namespace Rhino.Runtime.Code.Diagnostics
{
  /// <summary>
  /// The place a diagnostic points at: a path and a location in it.
  /// </summary>
  public class DiagnosticTarget
  {
    public DiagnosticTarget(string path, DiagnosticLocation location)
    {
      Path = path;
      Location = location;
    }

    public string Path { get; }

    public DiagnosticLocation Location { get; }
  }
}
