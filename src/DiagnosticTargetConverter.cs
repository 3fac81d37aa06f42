/*
 * Converts a DiagnosticTarget to and from a JSON object with a path string and a nested location,
 * which passes through the serializer so the DiagnosticLocation converter in the options shapes
 * it.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Diagnostics;

  public class DiagnosticTargetConverter : JsonConverter<DiagnosticTarget>
  {
    public override DiagnosticTarget Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options)
    {
      // A missing path stays null and a missing location stays at its default, and both go to the
      // constructor as they are.
      string path = null;
      var location = default(DiagnosticLocation);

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
          case "path":
            path = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "location":
            location = JsonSerializer.Deserialize<DiagnosticLocation>(ref reader, options);
            break;
        }
      }

      return new DiagnosticTarget(path: path, location: location);
    }

    public override void Write(
      Utf8JsonWriter writer,
      DiagnosticTarget target,
      JsonSerializerOptions options)
    {
      // Both properties are always written, with a null path written as JSON null.
      writer.WriteStartObject();

      writer.WritePropertyName("path");
      writer.WriteStringValue(target.Path);
      writer.WritePropertyName("location");
      JsonSerializer.Serialize(writer, target.Location, options);

      writer.WriteEndObject();
    }
  }
}
