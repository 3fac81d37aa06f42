namespace Rhino.Runtime.Code.Parameters
{
  /// <summary>
  /// One parameter of a code template, given by its Name.
  /// </summary>
  public class ParamTemplate
  {
    public string Name { get; set; }
  }
}
