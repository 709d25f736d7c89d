using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows localized intro texts keyed Intro_Step plus an index, one per Next click, and sets the
/// background animator's bgState to that index. Start spawns each character's intro prefab under
/// CharactersPanel, which is activated at index 3. After the last entry it marks the intro shown
/// and fades to the Game scene.
/// </summary>
public class GameIntro : MonoBehaviour {
    public GameObject IntroPanel;
    public GameObject CharactersPanel;
    public Text TextElement;
    public Button NextBtn;
    public Image ElementWithAnimator;
    public int IntroEntriesCount = 4;
    
    private int currentIndex;
    private Animator introBgAnimator;
    private FadingSceneLoader fadingSceneLoader;

	// Use this for initialization
	void Awake () {
        // Runs before Start wires the button, so the Intro_Step0 text is showing from the first
        // frame.
        SetCurrentIntroText();
    }

    void Start()
    {
        var characters = CharactersRotator.Instance.Characters;

        foreach (var character in characters)
        {
            var characterPrefabInstance  = Instantiate(character.IntroPrefab);
            characterPrefabInstance.transform.SetParent(CharactersPanel.transform);
        }
        NextBtn.onClick.AddListener(LoadNextText);
        introBgAnimator = ElementWithAnimator.GetComponent<Animator>();
        fadingSceneLoader = GameObject.Find("Canvas").GetComponent<FadingSceneLoader>();
    }

    private void LoadNextText() {
        currentIndex++;

        // With IntroEntriesCount 4, clicks one to three show steps 1 to 3, the fourth loads Game,
        // and later clicks match neither branch and do nothing.
        if (currentIndex < IntroEntriesCount)
        {
            SetCurrentIntroText();
            introBgAnimator.SetInteger("bgState", currentIndex);

            // Fixed at index 3, so with IntroEntriesCount of 3 or less the panel is never
            // activated here.
            if(currentIndex == 3)
            {
                CharactersPanel.SetActive(true);
            }
        }
        else if (currentIndex == IntroEntriesCount)
        {
            Statics.IntroShown = true;
            fadingSceneLoader.FadeLoadScene("Game");
        }
	}

    private void SetCurrentIntroText()
    {
        TextElement.text = LocalizationManager.Instance.GetLocalizedString("Intro_Step" + currentIndex);
    }
}
