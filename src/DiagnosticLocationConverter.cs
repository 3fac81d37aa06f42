/*
 * Converts a DiagnosticLocation to and from a JSON object holding a line and a column number.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Diagnostics;

  public class DiagnosticLocationConverter : JsonConverter<DiagnosticLocation>
  {
    public override DiagnosticLocation Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options)
    {
      int line = 0;
      int column = 0;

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
          case "line":
            // Deserialize<int> throws for a non-numeric value or one outside the int range, such
            // as 3000000000.
            line = JsonSerializer.Deserialize<int>(ref reader, options);
            break;
          case "column":
            column = JsonSerializer.Deserialize<int>(ref reader, options);
            break;
        }
      }

      return new DiagnosticLocation(lineNumber: line, columnNumber: column);
    }

    public override void Write(
      Utf8JsonWriter writer,
      DiagnosticLocation location,
      JsonSerializerOptions options)
    {
      // Both numbers are always written, so the reader gets back the same pair, zeros included.
      writer.WriteStartObject();

      writer.WritePropertyName("line");
      writer.WriteNumberValue(location.LineNumber);
      writer.WritePropertyName("column");
      writer.WriteNumberValue(location.ColumnNumber);

      writer.WriteEndObject();
    }
  }
}
