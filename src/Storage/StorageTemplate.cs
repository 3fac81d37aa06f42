namespace Rhino.Runtime.Code.Storage
{
  /// <summary>
  /// Where a piece of code is kept, given by its Uri.
  /// </summary>
  public class StorageTemplate
  {
    public string Uri { get; set; }
  }
}
