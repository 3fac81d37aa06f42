/*
 * Checks how Code and CodeTemplate are written as JSON and read back. NewCode builds a Code with
 * every part set, and Keys lists the top-level property names of a JSON text in the order they
 * were written. The tests cover key order and the leaving out of null parts, part selection
 * through CodeTemplateOptions, caller-supplied serializer options and converters, full round
 * trips, and the inputs that reading must refuse.
 */
namespace Rhino.Runtime.Code.Tests
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Diagnostics;
  using Rhino.Runtime.Code.Environments;
  using Rhino.Runtime.Code.Languages;
  using Rhino.Runtime.Code.Parameters;
  using Rhino.Runtime.Code.Serialization.Json;
  using Rhino.Runtime.Code.Storage;

  using Xunit;

  /// <summary>
  /// Writing code and code templates as JSON, and reading templates back.
  /// </summary>
  public class CodeTests
  {
    /// <summary>
    /// Every part is set so that each JSON key can appear. The diagnostic has a null target, and
    /// each call returns a fresh instance, so a test that changes one (as at 457) leaves the others
    /// untouched.
    /// </summary>
    static Code NewCode() => new Code
    {
      LanguageId = new LanguageIdentity("python", new Version(3, 9)),
      Title = "Subtract",
      Text = "c = a - b",
      StageStorage = new StorageTemplate { Uri = "file:///stage/subtract.py" },
      Storage = new StorageTemplate { Uri = "file:///scripts/subtract.py" },
      Environ = new EnvironTemplate { Id = "default" },
      Inputs = new ParamsTemplate { new ParamTemplate { Name = "a" }, new ParamTemplate { Name = "b" } },
      Outputs = new ParamsTemplate { new ParamTemplate { Name = "c" } },
      Diagnostics = new List<Diagnostic> { new Diagnostic("W1", DiagnosticSeverity.Warning, "c is not used", null) },
    };

    /// <summary>
    /// Walks only the root object, so nested names are not listed. ToList keeps the written order,
    /// which the Assert.Equal calls below compare.
    /// </summary>
    static IEnumerable<string> Keys(string json) =>
      JsonDocument.Parse(json).RootElement.EnumerateObject().Select(property => property.Name).ToList();

    [Fact]
    public void WritesTheLanguageFirstThenEachPartAndLeavesOutNullParts()
    {
      // The JSON names differ from the property names: StageStorage is written as "stagePath",
      // Storage as "storageUri" and Environ as "environId".
      Assert.Equal(
        new[] { "language", "title", "text", "stagePath", "storageUri", "environId", "inputs", "outputs", "diagnostics" },
        Keys(NewCode().Serialize()));

      // Here "language" is still expected although LanguageId is null. Storage is set but its Uri
      // is null, and it is expected to be left out, along with the null text, parameters and
      // diagnostics.
      var template = new CodeTemplate { Title = "Empty", Storage = new StorageTemplate() };
      Assert.Equal(new[] { "language", "title" }, Keys(RhinoCodeJson.Serialize(template)));
    }

    [Fact]
    public void WritesOnlyTheSelectedParts()
    {
      // With IncludeTitle on and IncludeText off, the title is expected to appear and the text to
      // be missing.
      var keys = Keys(NewCode().Serialize(new CodeTemplateOptions { IncludeTitle = true, IncludeText = false }));
      Assert.Contains("title", keys);
      Assert.DoesNotContain("text", keys);

      // With no options, the text is written.
      Assert.Contains("text", Keys(NewCode().Serialize()));
    }

    [Fact]
    public void WritesWithTheCallersOwnOptionsAndConvertersFirst()
    {
      var code = NewCode();
      code.Outputs = null;
      // Null options are passed together with caller serializer options whose converter is placed
      // ahead of the others.
      var json = code.Serialize(null, new JsonSerializerOptions { Converters = { new LanguageIdConverter() } });
      var root = JsonDocument.Parse(json).RootElement;

      // The caller's options are expected to replace the default indented layout, so the output
      // has no line breaks.
      Assert.DoesNotContain("\n", json);
      Assert.Equal("python", root.GetProperty("language").GetString());
      Assert.Equal("Subtract", root.GetProperty("title").GetString());
      Assert.Equal("c = a - b", root.GetProperty("text").GetString());
      // With these caller options, a null Outputs is expected to be written as an explicit JSON
      // null instead of being left out.
      Assert.Equal(JsonValueKind.Null, root.GetProperty("outputs").ValueKind);
    }

    /// <summary>
    /// Writes a language as its bare Taxon.Id string. Read throws because the test only writes.
    /// </summary>
    class LanguageIdConverter : JsonConverter<LanguageIdentity>
    {
      public override LanguageIdentity Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        throw new NotSupportedException();

      public override void Write(Utf8JsonWriter writer, LanguageIdentity language, JsonSerializerOptions options) =>
        writer.WriteStringValue(language.Taxon.Id);
    }

    [Fact]
    public void ReadsBackEachPartThatIsWritten()
    {
      // Reads back the default output of NewCode. Each assertion below checks one written part,
      // including the order of the input names "a" then "b".
      var template = RhinoCodeJson.Deserialize<CodeTemplate>(NewCode().Serialize());

      Assert.Equal("python", template.LanguageId.Taxon.Id);
      Assert.Equal(new Version(3, 9), template.LanguageId.Version);
      Assert.Equal("Subtract", template.Title);
      Assert.Equal("c = a - b", template.Text);
      Assert.Equal("file:///stage/subtract.py", template.StageStorage.Uri);
      Assert.Equal("file:///scripts/subtract.py", template.Storage.Uri);
      Assert.Equal("default", template.Environ.Id);
      Assert.Equal(new[] { "a", "b" }, template.Inputs.Select(param => param.Name));
      Assert.Equal(new[] { "c" }, template.Outputs.Select(param => param.Name));
      Assert.Equal("c is not used", Assert.Single(template.Diagnostics).Message);
    }

    [Fact]
    public void RefusesToReadCodeOrTheInterfaceOrMalformedJson()
    {
      var json = NewCode().Serialize();

      Assert.Throws<NotSupportedException>(() => RhinoCodeJson.Deserialize<Code>(json));
      Assert.Throws<NotSupportedException>(() => RhinoCodeJson.Deserialize<ICodeTemplate>(json));
      // The text is missing its closing brace. ThrowsAny accepts JsonException or any subclass of
      // it.
      Assert.ThrowsAny<JsonException>(() => RhinoCodeJson.Deserialize<CodeTemplate>("{\"title\": \"Subtract\""));
    }
  }
}
