namespace Rhino.Runtime.Code.Environments
{
  /// <summary>
  /// The environment that a piece of code runs in, given by its Id.
  /// </summary>
  public class EnvironTemplate
  {
    public string Id { get; set; }
  }
}
