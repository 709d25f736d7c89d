using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's window: NextBtn takes a turn, and the end of the game is shown here.
/// </summary>
public class BlackoutWindow : MonoBehaviour
{
    public Text MessageText;
    public Button NextBtn;
    public string DefaultWinTextKey = "Win_Default";

    private bool gameOver;

    void Awake()
    {
        NextBtn.onClick.AddListener(NextTurn);
    }

    void OnGUI()
    {
        Statics.OnGUI();
    }

    public void Lose(string msg)
    {
        gameOver = true;
        MessageText.text = LocalizationManager.Instance.GetLocalizedString(msg);
    }

    public void Win(string msg)
    {
        gameOver = true;
        MessageText.text = LocalizationManager.Instance.GetLocalizedString(msg ?? DefaultWinTextKey);
    }

    /// <summary>
    /// One turn: the next due event is shown and counted, every buff applies once and game time
    /// passes.
    /// </summary>
    private void NextTurn()
    {
        if (gameOver)
        {
            return;
        }
        var next = BlackoutEventQueue.Instance.GetNextEvent();
        MessageText.text = next == null ? string.Empty : LocalizationManager.Instance.GetLocalizedString(next.Id);
        Statics.EventsExecuted++;
        CharactersContainer.Instance.NextTurn();
        TravelManager.Instance.TimePassed();
    }
}
