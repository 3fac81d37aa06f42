namespace Rhino.Runtime.Code.Editing
{
  /// <summary>
  /// The colour theme of a code editor.
  /// </summary>
  public enum EditorTheme
  {
    Light,
    Dark,
  }
}
