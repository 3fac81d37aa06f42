namespace Rhino.Runtime.Code.Editing
{
  /// <summary>
  /// How a code editor diagnoses code. It has no settings yet.
  /// </summary>
  public struct EditorDiagnoseOptions
  {
  }
}
