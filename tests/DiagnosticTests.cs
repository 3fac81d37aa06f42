/*
 * Checks that a Diagnostic, with its severity, message, path and line and column, comes back from
 * JSON unchanged. It also checks that an unknown severity name falls back to Error.
 */
namespace Rhino.Runtime.Code.Tests
{
  using Rhino.Runtime.Code.Diagnostics;
  using Rhino.Runtime.Code.Serialization.Json;

  using Xunit;

  /// <summary>
  /// Writing diagnostics as JSON and reading them back.
  /// </summary>
  public class DiagnosticTests
  {
    [Fact]
    public void DiagnosticIsReadBackAsWritten()
    {
      var location = new DiagnosticLocation(lineNumber: 2, columnNumber: 5);
      var json = RhinoCodeJson.Serialize(
        new Diagnostic("W1", DiagnosticSeverity.Hint, "c is not used", new DiagnosticTarget("subtract.py", location)));
      // Severity is expected as the lower-case name "hint", in indented output with a space after
      // the colon.
      Assert.Contains("\"severity\": \"hint\"", json);

      var diagnostic = RhinoCodeJson.Deserialize<Diagnostic>(json);

      Assert.Equal("W1", diagnostic.Id);
      Assert.Equal(DiagnosticSeverity.Hint, diagnostic.Severity);
      Assert.Equal("c is not used", diagnostic.Message);
      Assert.Equal("subtract.py", diagnostic.Target.Path);
      // DiagnosticLocation is a struct, so equality compares both the line (2) and the column (5).
      Assert.Equal(location, diagnostic.Target.Location);
    }

    [Fact]
    public void UnknownSeverityReadsAsError()
    {
      // The unknown name "fatal" is expected to read as Error, the first member and the enum's
      // default value.
      Assert.Equal(DiagnosticSeverity.Error, RhinoCodeJson.Deserialize<DiagnosticSeverity>("\"fatal\""));
    }
  }
}
