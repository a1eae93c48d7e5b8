using UnityEngine;

/// <summary>
/// A language slot, as SelectableObjectsDisplayNames.GetLanguage reports it, and the texts of a
/// lesson object in that language.
/// </summary>
public class Language
{
    public const int English = 0;
    public const int Portuguese = 1;

    public string displayName;
    public string tagText;
    public string description;

    public Language() { }
}
