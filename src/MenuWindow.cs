/*
 * Wires the menu's Play and Exit buttons. Play resets Statics, then fades to the intro scene until
 * the intro has been shown and straight to Game afterwards; Exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuWindow : MonoBehaviour {
    public Button PlayBtn;
    public Button OptionsBtn;
    public Button ExitBtn;
    
    private FadingSceneLoader fadingSceneLoader;

    void Awake () {
        PlayBtn.onClick.AddListener(StartTheGame);
        ExitBtn.onClick.AddListener(ExitTheGame);
        // Needs a GameObject named Canvas carrying a FadingSceneLoader in the scene.
        fadingSceneLoader = GameObject.Find("Canvas").GetComponent<FadingSceneLoader>();
    }
	
	private void StartTheGame () {
        Statics.Reset();

        if (Statics.IntroShown)
        {
            fadingSceneLoader.FadeLoadScene("Game");
        }
        else
        {
            fadingSceneLoader.FadeLoadScene("GameIntro");
        }
    }

    private void ExitTheGame()
    {
        Application.Quit();
    }
}
