namespace Rhino.Runtime.Code.Editing
{
  /// <summary>
  /// The font of a code editor: its family and size.
  /// </summary>
  public struct EditorFont
  {
    public string Family { get; set; }

    public float Size { get; set; }
  }
}
