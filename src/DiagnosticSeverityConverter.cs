/*
 * Maps DiagnosticSeverity to and from a lowercase JSON string.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Diagnostics;

  public class DiagnosticSeverityConverter : JsonConverter<DiagnosticSeverity>
  {
    public override DiagnosticSeverity Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options)
    {
      if (reader.TokenType != JsonTokenType.String)
        throw new JsonException();

      // Matching is exact and case-sensitive, and any other string falls back to Error, so
      // "Warning" and "fatal" both read as Error.
      return reader.GetString() switch
      {
        "error" => DiagnosticSeverity.Error,
        "warning" => DiagnosticSeverity.Warning,
        "info" => DiagnosticSeverity.Info,
        "hint" => DiagnosticSeverity.Hint,
        _ => DiagnosticSeverity.Error,
      };
    }

    public override void Write(
      Utf8JsonWriter writer,
      DiagnosticSeverity severity,
      JsonSerializerOptions options)
    {
      // The lowercased member name, such as Warning to "warning", is the form Read matches.
      writer.WriteStringValue(severity.ToString().ToLowerInvariant());
    }
  }
}
