/*
 * Converts a LanguageIdentity to and from a JSON object holding an id string and a version string.
 * Read requires both properties and skips any others; Write takes the id from the identity's
 * Taxon.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  using Rhino.Runtime.Code.Languages;

  public class LanguageConverter : JsonConverter<LanguageIdentity>
  {
    public override LanguageIdentity Read(
      ref Utf8JsonReader reader,
      Type typeToConvert,
      JsonSerializerOptions options)
    {
      string id = null;
      Version version = null;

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
          case "id":
            id = JsonSerializer.Deserialize<string>(ref reader, options);
            break;
          case "version":
            // System.Version parses the string and throws for a malformed one or a single number
            // such as "3"; "3.9" is accepted.
            version = new Version(JsonSerializer.Deserialize<string>(ref reader, options));
            break;
          default:
            reader.Skip();
            break;
        }
      }

      // If either property is missing, or id is JSON null, no identity is built and a
      // JsonException is thrown instead.
      if (id != null && version != null)
        return new LanguageIdentity(id, version);

      throw new JsonException();
    }

    public override void Write(
      Utf8JsonWriter writer,
      LanguageIdentity langId,
      JsonSerializerOptions options)
    {
      var ver = langId.Version.Build >= 0
        ? $"{langId.Version.Major}.{langId.Version.Minor}.{langId.Version.Build}"
        : $"{langId.Version.Major}.{langId.Version.Minor}";

      writer.WriteStartObject();

      writer.WritePropertyName("id");
      writer.WriteStringValue(langId.Taxon.Id);
      writer.WritePropertyName("version");
      writer.WriteStringValue(ver);

      writer.WriteEndObject();
    }
  }
}
