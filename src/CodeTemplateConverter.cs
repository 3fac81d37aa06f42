/*
 * Reads a JSON object into a CodeTemplate field by field, and writes one back by handing it to
 * whatever converter the options hold for ICodeTemplate. The property names read here are the ones
 * CodeTemplateInterfaceConverter writes, so a template written with every part included reads back
 * into the same fields.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Collections.Generic;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Diagnostics;
  using Rhino.Runtime.Code.Environments;
  using Rhino.Runtime.Code.Languages;
  using Rhino.Runtime.Code.Parameters;
  using Rhino.Runtime.Code.Storage;

  public class CodeTemplateConverter : JsonConverter<CodeTemplate>
  {
    public override CodeTemplate Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options)
    {
      // Every field starts empty, so a property missing from the JSON leaves its field null or
      // default.
      var languageId = default(LanguageIdentity);
      string title = null;
      string text = null;
      string stagePath = null;
      string storageUri = null;
      string environId = null;
      var inputParams = default(ParamsTemplate);
      var outputParams = default(ParamsTemplate);
      List<Diagnostic> diagnostics = null;

      // The reader must sit on the opening brace when Read is called; any other token is rejected.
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
          // Deserialize, called while the reader is on a property name, reads that property's
          // value and leaves the reader on the value's last token, so the next Read reaches the
          // next name or the closing brace.
          case "language":
            languageId = JsonSerializer.Deserialize<LanguageIdentity>(ref reader, options);
            break;
          case "title":
            title = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "text":
            text = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "stagePath":
            stagePath = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "storageUri":
            storageUri = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "environId":
            environId = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "inputs":
            inputParams = JsonSerializer.Deserialize<ParamsTemplate>(ref reader, options);
            break;
          case "outputs":
            outputParams = JsonSerializer.Deserialize<ParamsTemplate>(ref reader, options);
            break;
          case "diagnostics":
            diagnostics = JsonSerializer.Deserialize<List<Diagnostic>>(ref reader, options);
            break;
        }
      }

      // Stage, storage and environment wrappers are always created, even when their property was
      // absent, in which case they carry a null Uri or Id; inputs, outputs and diagnostics stay
      // null instead.
      return new CodeTemplate
      {
        LanguageId = languageId,
        Title = title,
        Text = text,
        StageStorage = new StorageTemplate { Uri = stagePath },
        Storage = new StorageTemplate { Uri = storageUri },
        Environ = new EnvironTemplate { Id = environId },
        Inputs = inputParams,
        Outputs = outputParams,
        Diagnostics = diagnostics,
      };
    }

    public override void Write(
      Utf8JsonWriter writer,
      CodeTemplate codeTemplate,
      JsonSerializerOptions options)
    {
      JsonSerializer.Serialize<ICodeTemplate>(writer, codeTemplate, options);
    }
  }
}
