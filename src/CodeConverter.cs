/*
 * Writes a Code object by serializing it as an ICodeTemplate, so the converter the options hold
 * for that interface shapes the JSON; reading throws NotSupportedException.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  public class CodeConverter : JsonConverter<Code>
  {
    public override Code Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options) => throw new NotSupportedException();

    public override void Write(
      Utf8JsonWriter writer,
      Code code,
      JsonSerializerOptions options)
    {
      JsonSerializer.Serialize<ICodeTemplate>(writer, code, options);
    }
  }
}
