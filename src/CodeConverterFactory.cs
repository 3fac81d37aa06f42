/*
 * Picks the converter System.Text.Json uses for each ICodeTemplate type: Code, CodeTemplate and
 * other implementations of the interface each get their own converter.
 */
namespace Rhino.Runtime.Code.Serialization.Json
{
  using System;
  using System.Text.Json;
  using System.Text.Json.Serialization;

  public class CodeConverterFactory : JsonConverterFactory
  {
    public CodeTemplateOptions Options { get; set; } = new CodeTemplateOptions();

    public override bool CanConvert(Type typeToConvert)
    {
      if (typeof(ICodeTemplate).IsAssignableFrom(typeToConvert))
        return true;

      return false;
    }

    public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
    {
      // Checks run in this order and the first assignable match wins, so a type that is both Code
      // and CodeTemplate gets CodeConverter.
      if (typeof(Code).IsAssignableFrom(typeToConvert))
        return new CodeConverter();

      if (typeof(CodeTemplate).IsAssignableFrom(typeToConvert))
        return new CodeTemplateConverter();

      // The interface converter takes its part selection from this factory's Options property.
      if (typeof(ICodeTemplate).IsAssignableFrom(typeToConvert))
        return new CodeTemplateInterfaceConverter() { Options = Options };

      // CanConvert accepts only ICodeTemplate types and the check above catches all of them, so
      // this throw is reached only for a type CanConvert rejected.
      throw new Exception("Incompatible code type \"" + typeToConvert.Name + "\"");
    }
  }
}
