/*
 * Maps EditorTheme to and from a lowercase JSON string.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Editing;

  public class EditorThemeConverter : JsonConverter<EditorTheme>
  {
    public override EditorTheme Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options)
    {
      if (reader.TokenType != JsonTokenType.String)
        throw new JsonException();

      // Matching is case-sensitive, and any other string, such as "Dark" or "blue", falls back to
      // Light.
      return reader.GetString() switch
      {
        "light" => EditorTheme.Light,
        "dark" => EditorTheme.Dark,
        _ => EditorTheme.Light,
      };
    }

    public override void Write(
      Utf8JsonWriter writer,
      EditorTheme editorTheme,
      JsonSerializerOptions options)
    {
      // Writes the lowercased member name, so Dark becomes "dark", the form Read matches.
      writer.WriteStringValue(editorTheme.ToString().ToLower());
    }
  }
}
