/// <summary>
/// Serializable pair of an intro text and whether that step shows characters.
/// </summary>
[System.Serializable]
public class IntroEntry {
    public string Text;
    public bool ShowsCharacters;
}
