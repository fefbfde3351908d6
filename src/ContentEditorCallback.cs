/// <summary>
/// Callback that takes a single string, the content, and returns nothing.
/// </summary>
public delegate void ContentEditorCallback(string content);
