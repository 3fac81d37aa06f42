/*
 * Builds a Code for a small Python subtraction with two inputs, one output, a storage URI and two
 * diagnostics, then writes it as JSON with Serialize and prints that text. It then reads the text
 * back with RhinoCodeJson.Deserialize and prints the title, the language and one line per
 * diagnostic. StageStorage and Environ are never set, so they stay null.
 */
namespace Rhino.Runtime.Code.Example
{
  using System;
  using System.Collections.Generic;

  using Rhino.Runtime.Code.Diagnostics;
  using Rhino.Runtime.Code.Languages;
  using Rhino.Runtime.Code.Parameters;
  using Rhino.Runtime.Code.Serialization.Json;
  using Rhino.Runtime.Code.Storage;

  /// <summary>
  /// Writes a piece of code as JSON, prints it, reads it back and prints what came back.
  /// </summary>
  public static class Program
  {
    public static void Main()
    {
      var code = new Code
      {
        LanguageId = new LanguageIdentity("python", new Version(3, 9, 10)),
        Title = "Subtract",
        Text = "c = a - b",
        Storage = new StorageTemplate { Uri = "file:///scripts/subtract.py" },
        Inputs = new ParamsTemplate { new ParamTemplate { Name = "a" }, new ParamTemplate { Name = "b" } },
        Outputs = new ParamsTemplate { new ParamTemplate { Name = "c" } },
        Diagnostics = new List<Diagnostic>
        {
          new Diagnostic("E0602", DiagnosticSeverity.Error, "name d is not defined", new DiagnosticTarget("subtract.py", new DiagnosticLocation(1, 9))),
          new Diagnostic("W0612", DiagnosticSeverity.Warning, "variable c is not used", new DiagnosticTarget("subtract.py", new DiagnosticLocation(1, 1))),
        },
      };

      string json = code.Serialize();
      Console.WriteLine(json);

      // The text is read into CodeTemplate rather than Code because CodeTests expects reading Code
      // to throw NotSupportedException.
      var template = RhinoCodeJson.Deserialize<CodeTemplate>(json);
      Console.WriteLine($"Title: {template.Title}");
      // Prints the language id and the Version it was read back as, for example "Language: python
      // 3.9.10".
      Console.WriteLine($"Language: {template.LanguageId.Taxon.Id} {template.LanguageId.Version}");
      foreach (var diagnostic in template.Diagnostics)
      {
        var location = diagnostic.Target.Location;
        // For the first diagnostic this prints "Error E0602 at subtract.py:1:9: name d is not
        // defined", with the severity shown by its enum name.
        Console.WriteLine($"{diagnostic.Severity} {diagnostic.Id} at {diagnostic.Target.Path}:{location.LineNumber}:{location.ColumnNumber}: {diagnostic.Message}");
      }
    }
  }
}
