/*
 * Reads an EditorDiagnoseOptions object by consuming and discarding every property and returning
 * the type's default value, and writes it as an empty object, so none of its contents survive a
 * round trip.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Editing;

  public class EditorDiagnoseOptionsConverter : JsonConverter<EditorDiagnoseOptions>
  {
    public override EditorDiagnoseOptions Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options)
    {
      var diagnoseOptions = default(EditorDiagnoseOptions);

      if (reader.TokenType != JsonTokenType.StartObject)
        throw new JsonException();

      while (reader.Read())
      {
        if (reader.TokenType == JsonTokenType.EndObject)
          break;

        if (reader.TokenType != JsonTokenType.PropertyName)
          throw new JsonException();

        // Skip from a property name moves past the whole value, nested objects included, leaving
        // the reader ready for the next name.
        reader.Skip();
      }

      return diagnoseOptions;
    }

    public override void Write(
      Utf8JsonWriter writer,
      EditorDiagnoseOptions diagnoseOptions,
      JsonSerializerOptions options)
    {
      writer.WriteStartObject();

      writer.WriteEndObject();
    }
  }
}
