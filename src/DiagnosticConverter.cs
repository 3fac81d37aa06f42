/*
 * Converts a Diagnostic to and from a JSON object with id, severity, message and target
 * properties. Severity and target pass through the serializer, so their own converters decide how
 * they look inside this object.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Diagnostics;

  public class DiagnosticConverter : JsonConverter<Diagnostic>
  {
    public override Diagnostic Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options)
    {
      // Properties missing from the JSON leave these at null or their type's default when the
      // constructor gets them.
      string id = null;
      var severity = default(DiagnosticSeverity);
      string message = null;
      var target = default(DiagnosticTarget);

      if (reader.TokenType != JsonTokenType.StartObject)
        throw new JsonException();

      while (reader.Read())
      {
        if (reader.TokenType == JsonTokenType.EndObject)
          break;

        if (reader.TokenType != JsonTokenType.PropertyName)
          throw new JsonException();

        // Names are matched case-sensitively, so "Message" does not fill message.
        var propertyName = reader.GetString();
        switch (propertyName)
        {
          case "id":
            id = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "severity":
            severity = JsonSerializer.Deserialize<DiagnosticSeverity>(ref reader, options);
            break;
          case "message":
            message = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "target":
            target = JsonSerializer.Deserialize<DiagnosticTarget>(ref reader, options);
            break;
        }
      }

      // JSON property order does not matter, since each value is held until the object closes and
      // only then passed to the constructor.
      return new Diagnostic(
        id: id,
        severity: severity,
        message: message,
        target: target);
    }

    public override void Write(
      Utf8JsonWriter writer,
      Diagnostic diag,
      JsonSerializerOptions options)
    {
      // All four properties are always written; a null id or message becomes a JSON null rather
      // than being left out, whatever the ignore condition.
      writer.WriteStartObject();

      writer.WritePropertyName("id");
      writer.WriteStringValue(diag.Id);
      writer.WritePropertyName("severity");
      JsonSerializer.Serialize(writer, diag.Severity, options);
      writer.WritePropertyName("message");
      writer.WriteStringValue(diag.Message);
      writer.WritePropertyName("target");
      JsonSerializer.Serialize(writer, diag.Target, options);

      writer.WriteEndObject();
    }
  }
}
