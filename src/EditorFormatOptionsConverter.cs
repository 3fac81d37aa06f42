/*
 * Converts EditorFormatOptions to and from a JSON object in which each setting is optional.
 * Several JSON names differ from the property names: insertSpaces holds IndentWithSpaces,
 * trimTrailingWhitespace holds TrailingWhitespace and trimFinalNewlines holds TrimFinalNewline.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Editing;

  public class EditorFormatOptionsConverter : JsonConverter<EditorFormatOptions>
  {
    public override EditorFormatOptions Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options)
    {
      // Starts from the default value, so any setting absent from the JSON stays unset.
      var formatOptions = default(EditorFormatOptions);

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
          case "tabSize":
            // Tab size is read as an unsigned integer, so a negative or fractional value makes
            // Deserialize throw.
            formatOptions.TabSize = JsonSerializer.Deserialize<uint>(ref reader, options);
            break;
          case "insertSpaces":
            formatOptions.IndentWithSpaces = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
          case "trimTrailingWhitespace":
            formatOptions.TrailingWhitespace = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
          case "insertFinalNewline":
            formatOptions.InsertFinalNewline = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
          case "trimFinalNewlines":
            formatOptions.TrimFinalNewline = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
        }
      }

      return formatOptions;
    }

    public override void Write(
      Utf8JsonWriter writer,
      EditorFormatOptions formatOptions,
      JsonSerializerOptions options)
    {
      // Only settings that hold a value are written; for example, a tab size of 4 with everything
      // else unset writes {"tabSize": 4}, and reading that back leaves the other settings unset
      // too.
      writer.WriteStartObject();

      if (formatOptions.TabSize is { } tabSize)
      {
        writer.WritePropertyName("tabSize");
        writer.WriteNumberValue(tabSize);
      }

      // A setting holding false is still written, since only an absent value is skipped.
      if (formatOptions.IndentWithSpaces is { } indentWithSpaces)
      {
        writer.WritePropertyName("insertSpaces");
        writer.WriteBooleanValue(indentWithSpaces);
      }

      if (formatOptions.TrailingWhitespace is { } trailingWhitespace)
      {
        writer.WritePropertyName("trimTrailingWhitespace");
        writer.WriteBooleanValue(trailingWhitespace);
      }

      if (formatOptions.InsertFinalNewline is { } insertFinalNewline)
      {
        writer.WritePropertyName("insertFinalNewline");
        writer.WriteBooleanValue(insertFinalNewline);
      }

      if (formatOptions.TrimFinalNewline is { } trimFinalNewline)
      {
        writer.WritePropertyName("trimFinalNewlines");
        writer.WriteBooleanValue(trimFinalNewline);
      }

      writer.WriteEndObject();
    }
  }
}
