namespace Rhino.Runtime.Code.Diagnostics
{
  /// <summary>
  /// A line and column in a piece of code.
  /// </summary>
  public struct DiagnosticLocation
  {
    public DiagnosticLocation(int lineNumber, int columnNumber)
    {
      LineNumber = lineNumber;
      ColumnNumber = columnNumber;
    }

    public int LineNumber { get; }

    public int ColumnNumber { get; }
  }
}
