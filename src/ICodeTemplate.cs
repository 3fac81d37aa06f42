namespace Rhino.Runtime.Code
{
  using System.Collections.Generic;

  using Rhino.Runtime.Code.Diagnostics;
  using Rhino.Runtime.Code.Environments;
  using Rhino.Runtime.Code.Languages;
  using Rhino.Runtime.Code.Parameters;
  using Rhino.Runtime.Code.Storage;

  /// <summary>
  /// The parts of a piece of code: its language, title, text, stage and storage, environment,
  /// input and output parameters, and diagnostics.
  /// </summary>
  public interface ICodeTemplate
  {
    LanguageIdentity LanguageId { get; }

    string Title { get; }

    string Text { get; }

    StorageTemplate StageStorage { get; }

    StorageTemplate Storage { get; }

    EnvironTemplate Environ { get; }

    ParamsTemplate Inputs { get; }

    ParamsTemplate Outputs { get; }

    List<Diagnostic> Diagnostics { get; }
  }
}
