namespace Rhino.Runtime.Code.Editing
{
  /// <summary>
  /// How a code editor formats code. A member without a value is unset.
  /// </summary>
  public struct EditorFormatOptions
  {
    public uint? TabSize { get; set; }

    public bool? IndentWithSpaces { get; set; }

    public bool? TrailingWhitespace { get; set; }

    public bool? InsertFinalNewline { get; set; }

    public bool? TrimFinalNewline { get; set; }
  }
}
