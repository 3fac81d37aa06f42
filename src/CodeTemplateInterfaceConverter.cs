/*
 * Writes any ICodeTemplate as one JSON object whose parts are chosen by the Options flags, with
 * the language always first. Each optional part also follows the serializer's
 * DefaultIgnoreCondition: under WhenWritingNull a null value is left out, and under any other
 * setting it is written as null. Stage, storage and environment are flattened to the single string
 * each wrapper holds. Reading throws NotSupportedException.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  public class CodeTemplateInterfaceConverter : JsonConverter<ICodeTemplate>
  {
    /// <summary>
    /// When created by CodeConverterFactory, this holds the factory's Options object instead of the
    /// fresh default.
    /// </summary>
    public CodeTemplateOptions Options { get; set; } = new CodeTemplateOptions();

    public override ICodeTemplate Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options) => throw new NotSupportedException();

    public override void Write(
      Utf8JsonWriter writer,
      ICodeTemplate codeTemplate,
      JsonSerializerOptions options)
    {
      writer.WriteStartObject();
      // Write language, no matter what options are here.
      writer.WritePropertyName("language");
      JsonSerializer.Serialize(writer, codeTemplate.LanguageId, options);

      // Write title.
      if (Options.IncludeTitle && (options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingNull || codeTemplate.Title != null))
      {
        writer.WritePropertyName("title");
        JsonSerializer.Serialize(writer, codeTemplate.Title, options);
      }

      // Write text.
      if (Options.IncludeText && (options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingNull || codeTemplate.Text != null))
      {
        writer.WritePropertyName("text");
        JsonSerializer.Serialize(writer, codeTemplate.Text, options);
      }

      // Write stage.
      if (Options.IncludeStage)
      {
        // Unlike title and text, a null StageStorage wrapper is skipped under every ignore
        // condition; only a present wrapper with a null Uri can produce a JSON null.
        if (codeTemplate.StageStorage is { } storageTemplate &&
          (options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingNull ||
          storageTemplate.Uri != null))
        {
          writer.WritePropertyName("stagePath");
          writer.WriteStringValue(storageTemplate.Uri);
        }
      }

      // Write storage.
      if (Options.IncludeStorage)
      {
        if (codeTemplate.Storage is { } storageTemplate &&
          (options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingNull ||
          storageTemplate.Uri != null))
        {
          writer.WritePropertyName("storageUri");
          writer.WriteStringValue(storageTemplate.Uri);
        }
      }

      // Write environment.
      if (Options.IncludeEnviron)
      {
        if (codeTemplate.Environ is { } environTemplate &&
          (options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingNull ||
          environTemplate.Id != null))
        {
          writer.WritePropertyName("environId");
          writer.WriteStringValue(environTemplate.Id);
        }
      }

      // Write input parameters.
      if (Options.IncludeInputParams &&
        (options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingNull ||
        codeTemplate.Inputs != null))
      {
        writer.WritePropertyName("inputs");
        // Parameters and diagnostics go back through the serializer, so the converters registered
        // for their types shape them inside this object.
        JsonSerializer.Serialize(writer, codeTemplate.Inputs, options);
      }

      // Write output parameters.
      if (Options.IncludeOutputParams &&
        (options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingNull ||
        codeTemplate.Outputs != null))
      {
        writer.WritePropertyName("outputs");
        JsonSerializer.Serialize(writer, codeTemplate.Outputs, options);
      }

      // Write diagnostics.
      if (Options.IncludeDiagnostics &&
        (options.DefaultIgnoreCondition != JsonIgnoreCondition.WhenWritingNull ||
        codeTemplate.Diagnostics != null))
      {
        writer.WritePropertyName("diagnostics");
        JsonSerializer.Serialize(writer, codeTemplate.Diagnostics, options);
      }

      writer.WriteEndObject();
    }
  }
}
