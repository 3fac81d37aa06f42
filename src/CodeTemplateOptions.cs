namespace Rhino.Runtime.Code
{
  /// <summary>
  /// Selects the parts of a code template that are written. A new instance includes the text,
  /// parameters and diagnostics, and leaves out the title, stage, storage and environment.
  /// </summary>
  public class CodeTemplateOptions
  {
    public bool IncludeTitle { get; set; }

    public bool IncludeText { get; set; } = true;

    public bool IncludeStage { get; set; }

    public bool IncludeStorage { get; set; }

    public bool IncludeEnviron { get; set; }

    public bool IncludeInputParams { get; set; } = true;

    public bool IncludeOutputParams { get; set; } = true;

    public bool IncludeDiagnostics { get; set; } = true;
  }
}
