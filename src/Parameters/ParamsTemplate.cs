namespace Rhino.Runtime.Code.Parameters
{
  using System.Collections.Generic;

  /// <summary>
  /// The input or output parameters of a code template, in order.
  /// </summary>
  public class ParamsTemplate : List<ParamTemplate>
  {
  }
}
