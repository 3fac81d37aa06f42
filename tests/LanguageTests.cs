/*
 * Checks that a LanguageIdentity's id and version survive a JSON round trip with the version's
 * component count kept. It also checks that JSON missing either the id or the version is refused.
 */
namespace Rhino.Runtime.Code.Tests
{
  using System;
  using System.Text.Json;

  using Rhino.Runtime.Code.Languages;
  using Rhino.Runtime.Code.Serialization.Json;

  using Xunit;

  /// <summary>
  /// Writing language identities as JSON and reading them back.
  /// </summary>
  public class LanguageTests
  {
    [Theory]
    [InlineData("3.9")]
    [InlineData("3.9.10")]
    public void LanguageIsReadBackAsWritten(string version)
    {
      var json = RhinoCodeJson.Serialize(new LanguageIdentity("python", Version.Parse(version)));
      // The version is written as a string with as many parts as were given, so "3.9" is not
      // padded to "3.9.0".
      Assert.Contains($"\"version\": \"{version}\"", json);

      var language = RhinoCodeJson.Deserialize<LanguageIdentity>(json);

      Assert.Equal("python", language.Taxon.Id);
      // Version equality compares every component, so 3.9 and 3.9.10 count as different values.
      Assert.Equal(Version.Parse(version), language.Version);
    }

    [Theory]
    [InlineData("{\"version\": \"3.9\"}")]
    [InlineData("{\"id\": \"python\"}")]
    public void LanguageWithoutIdOrVersionDoesNotRead(string json)
    {
      // Throws requires exactly JsonException, not a subclass of it.
      Assert.Throws<JsonException>(() => RhinoCodeJson.Deserialize<LanguageIdentity>(json));
    }
  }
}
