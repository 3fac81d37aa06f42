namespace Rhino.Runtime.Code.Languages
{
  /// <summary>
  /// The name that a language is known by: its Id.
  /// </summary>
  public class Taxon
  {
    public string Id { get; init; }
  }
}
