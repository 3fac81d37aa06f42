/*
 * Converts an EditorFont to and from a JSON object with a family string and a numeric size.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Editing;

  public class EditorFontConverter : JsonConverter<EditorFont>
  {
    public override EditorFont Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
      // Starts from the default value, so a missing family or size keeps its default.
      var editorFont = default(EditorFont);

      if (reader.TokenType != JsonTokenType.StartObject)
        throw new JsonException();

      while (reader.Read())
      {
        if (reader.TokenType == JsonTokenType.EndObject)
          break;

        if (reader.TokenType != JsonTokenType.PropertyName)
          throw new JsonException();

        var propertyName = reader.GetString();
        switch (propertyName)
        {
          case "family":
            editorFont.Family = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "size":
            // Size is read as a float, so 12 and 12.5 are both accepted, while a quoted "12" makes
            // Deserialize throw under default number handling.
            editorFont.Size = JsonSerializer.Deserialize<float>(ref reader, options);
            break;
        }
      }

      return editorFont;
    }

    public override void Write(
      Utf8JsonWriter writer,
      EditorFont editorFont,
      JsonSerializerOptions options)
    {
      // Both properties are always written, even when family is null or size is zero.
      writer.WriteStartObject();

      writer.WritePropertyName("family");
      writer.WriteStringValue(editorFont.Family);
      writer.WritePropertyName("size");
      writer.WriteNumberValue(editorFont.Size);

      writer.WriteEndObject();
    }
  }
}
