namespace Rhino.Runtime.Code.Languages
{
  using System;

  /// <summary>
  /// Names a language by its id, held in its Taxon, and its version.
  /// </summary>
  public class LanguageIdentity
  {
    public LanguageIdentity(string id, Version version)
    {
      Taxon = new Taxon { Id = id };
      Version = version;
    }

    public Taxon Taxon { get; }

    public Version Version { get; }
  }
}
