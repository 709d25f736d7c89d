using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's window, where the end of the game is shown.
/// </summary>
public class BlackoutWindow : MonoBehaviour
{
    public Text MessageText;
    public string DefaultWinTextKey = "Win_Default";

    public void Lose(string msg)
    {
        MessageText.text = LocalizationManager.Instance.GetLocalizedString(msg);
    }

    public void Win(string msg)
    {
        MessageText.text = LocalizationManager.Instance.GetLocalizedString(msg ?? DefaultWinTextKey);
    }
}
