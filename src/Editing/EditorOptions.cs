namespace Rhino.Runtime.Code.Editing
{
  /// <summary>
  /// The settings of a code editor. A member without a value is unset.
  /// </summary>
  public struct EditorOptions
  {
    public EditorTheme? Theme { get; set; }

    public EditorFont? Font { get; set; }

    public bool? WhiteSpaces { get; set; }

    public bool? MiniMap { get; set; }

    public bool? Diagnostics { get; set; }

    public bool? Formatting { get; set; }

    public bool? Hover { get; set; }

    public bool? Completion { get; set; }

    public EditorDiagnoseOptions? DiagnoseOptions { get; set; }

    public EditorFormatOptions? FormatOptions { get; set; }
  }
}
