/*
 * Checks that EditorOptions come back from JSON equal to what was written, with nested font and
 * format options included. Members left unset must stay unset, and an unknown theme name must read
 * as Light.
 */
namespace Rhino.Runtime.Code.Tests
{
  using Rhino.Runtime.Code.Editing;
  using Rhino.Runtime.Code.Serialization.Json;

  using Xunit;

  /// <summary>
  /// Writing editor options as JSON and reading them back.
  /// </summary>
  public class EditorOptionsTests
  {
    [Fact]
    public void EditorOptionsAreReadBackAsWrittenAndUnsetMembersStayUnset()
    {
      // Completion and FormatOptions.InsertFinalNewline are left null on purpose, and the round
      // trip must keep them null.
      var options = new EditorOptions
      {
        Theme = EditorTheme.Dark,
        Font = new EditorFont { Family = "Consolas", Size = 12.5f },
        WhiteSpaces = true,
        MiniMap = false,
        Diagnostics = true,
        Formatting = false,
        Hover = true,
        DiagnoseOptions = new EditorDiagnoseOptions(),
        FormatOptions = new EditorFormatOptions { TabSize = 4, IndentWithSpaces = true, TrailingWhitespace = true, TrimFinalNewline = false },
      };
      var json = RhinoCodeJson.Serialize(options);
      // Unset nullable members are expected to be left out entirely, not written as null.
      Assert.DoesNotContain("completion", json);
      Assert.DoesNotContain("insertFinalNewline", json);

      // Value equality of the struct covers every nested nullable struct, so any member lost or
      // changed on the way back fails this test.
      Assert.Equal(options, RhinoCodeJson.Deserialize<EditorOptions>(json));
    }

    [Fact]
    public void UnknownThemeReadsAsLight()
    {
      // "blue" is not a theme name, and it is expected to read as Light, the first member.
      Assert.Equal(EditorTheme.Light, RhinoCodeJson.Deserialize<EditorOptions>("{\"theme\": \"blue\"}").Theme);
    }
  }
}
