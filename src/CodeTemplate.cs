namespace Rhino.Runtime.Code
{
  using System.Collections.Generic;

  using Rhino.Runtime.Code.Diagnostics;
  using Rhino.Runtime.Code.Environments;
  using Rhino.Runtime.Code.Languages;
  using Rhino.Runtime.Code.Parameters;
  using Rhino.Runtime.Code.Storage;

  /// <summary>
  /// A code template whose parts can be set, and the type that a template is read back into.
  /// </summary>
  public class CodeTemplate : ICodeTemplate
  {
    public LanguageIdentity LanguageId { get; set; }

    public string Title { get; set; }

    public string Text { get; set; }

    public StorageTemplate StageStorage { get; set; }

    public StorageTemplate Storage { get; set; }

    public EnvironTemplate Environ { get; set; }

    public ParamsTemplate Inputs { get; set; }

    public ParamsTemplate Outputs { get; set; }

    public List<Diagnostic> Diagnostics { get; set; }
  }
}
