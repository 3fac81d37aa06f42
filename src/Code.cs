namespace Rhino.Runtime.Code
{
  /// <summary>
  /// A piece of code. It is written as JSON in the same shape as any template, and is not read back.
  /// </summary>
  public class Code : CodeTemplate
  {
  }
}
