/*
 * Converts EditorOptions to and from a JSON object in which every setting is optional. Theme, font
 * and the diagnose and format option groups are nested values passed through the serializer, so
 * the converters in the options shape them; the remaining settings are plain booleans. Write
 * leaves out each unset setting, so a partial object round-trips as partial.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Editing;

  public class EditorOptionsConverter : JsonConverter<EditorOptions>
  {
    public override EditorOptions Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
      // Starts from the default value; any setting the JSON does not name is left unset.
      var editorOptions = default(EditorOptions);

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
          case "theme":
            // Theme goes through the serializer, so with EditorThemeConverter registered "dark"
            // reads as Dark and an unknown string as Light.
            editorOptions.Theme = JsonSerializer.Deserialize<EditorTheme>(ref reader, options);
            break;
          case "font":
            editorOptions.Font = JsonSerializer.Deserialize<EditorFont>(ref reader, options);
            break;
          case "whitespaces":
            editorOptions.WhiteSpaces = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
          case "minimap":
            editorOptions.MiniMap = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
          case "diagnostics":
            // This boolean "diagnostics" switch is separate from the "diagnoseOptions" object read
            // below, and each has its own property name.
            editorOptions.Diagnostics = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
          case "formatting":
            editorOptions.Formatting = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
          case "hover":
            editorOptions.Hover = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
          case "completion":
            editorOptions.Completion = JsonSerializer.Deserialize<bool>(ref reader, options);
            break;
          case "diagnoseOptions":
            editorOptions.DiagnoseOptions = JsonSerializer.Deserialize<EditorDiagnoseOptions>(ref reader, options);
            break;
          case "formatOptions":
            editorOptions.FormatOptions = JsonSerializer.Deserialize<EditorFormatOptions>(ref reader, options);
            break;
        }
      }

      return editorOptions;
    }

    public override void Write(
      Utf8JsonWriter writer,
      EditorOptions editorOptions,
      JsonSerializerOptions options)
    {
      writer.WriteStartObject();

      // Example: with only Theme set to Dark and MiniMap false, and EditorThemeConverter
      // registered, the output is {"theme": "dark", "minimap": false}; false is written because
      // only a missing value is skipped.
      if (editorOptions.Theme.HasValue)
      {
        writer.WritePropertyName("theme");
        // The nullable theme is passed whole; the serializer writes its value through the
        // converter for EditorTheme.
        JsonSerializer.Serialize(writer, editorOptions.Theme, options);
      }

      if (editorOptions.Font.HasValue)
      {
        writer.WritePropertyName("font");
        JsonSerializer.Serialize(writer, editorOptions.Font, options);
      }

      if (editorOptions.WhiteSpaces.HasValue)
      {
        writer.WritePropertyName("whitespaces");
        writer.WriteBooleanValue(editorOptions.WhiteSpaces.Value);
      }

      if (editorOptions.MiniMap.HasValue)
      {
        writer.WritePropertyName("minimap");
        writer.WriteBooleanValue(editorOptions.MiniMap.Value);
      }

      if (editorOptions.Diagnostics.HasValue)
      {
        writer.WritePropertyName("diagnostics");
        writer.WriteBooleanValue(editorOptions.Diagnostics.Value);
      }

      if (editorOptions.Formatting.HasValue)
      {
        writer.WritePropertyName("formatting");
        writer.WriteBooleanValue(editorOptions.Formatting.Value);
      }

      if (editorOptions.Hover.HasValue)
      {
        writer.WritePropertyName("hover");
        writer.WriteBooleanValue(editorOptions.Hover.Value);
      }

      if (editorOptions.Completion.HasValue)
      {
        writer.WritePropertyName("completion");
        writer.WriteBooleanValue(editorOptions.Completion.Value);
      }

      // The option groups are written only when present, each as a nested object produced by its
      // own converter.
      if (editorOptions.DiagnoseOptions is { } diagnoseOptions)
      {
        writer.WritePropertyName("diagnoseOptions");
        JsonSerializer.Serialize(writer, diagnoseOptions, options);
      }

      if (editorOptions.FormatOptions is { } formatOptions)
      {
        writer.WritePropertyName("formatOptions");
        JsonSerializer.Serialize(writer, formatOptions, options);
      }

      writer.WriteEndObject();
    }
  }
}
