/*
 * Covers a scene change with a full-screen fade drawn in OnGUI. FadeLoadScene starts a coroutine
 * that fades in the texture and waits FadeSpeed seconds. It then loads the scene asynchronously,
 * holding activation back until loading reports 0.9. Once the scene is active, the sceneLoaded
 * handler starts a fade back out, and OnGUI stops drawing when alpha reaches zero. alpha,
 * fadeDirection and isFading are state shared by the coroutine, the event handler and OnGUI.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadingSceneLoader: MonoBehaviour
{
	public Texture2D FadeOutTexture;
	public float FadeSpeed = 0.8f;
	public string LoadingTextLocalizationsKey = "LoadingText";
	public Font LoadingTextFont;

	GUIStyle labelStyle;
	/// <summary>
	/// GUI.depth puts lower values on top, so -1000 draws the fade over other OnGUI content.
	/// </summary>
	int drawDepth = -1000;
	float alpha = 1f;
	int fadeDirection = -1;
	bool isFading = false;
	string loadingText = "Preparing the apocalipse... <NT>";

	public void FadeLoadScene(string sceneName)
	{
		StartCoroutine(FadeLoadCoroutine(sceneName));
	}

	IEnumerator FadeLoadCoroutine(string sceneName)
	{
		FadeIn();

		yield return new WaitForSeconds(FadeSpeed);

		var asyncOperation = SceneManager.LoadSceneAsync(sceneName);
		asyncOperation.allowSceneActivation = false;
		while(asyncOperation.progress != 0.9f)
		{
			yield return null;
		}

		asyncOperation.allowSceneActivation = true;
	}

	void Awake()
	{
		if(LoadingTextFont == null)
		{
			LoadingTextFont = (Font)Resources.Load("PixeltypePL");
		}
		labelStyle = new GUIStyle { font = LoadingTextFont, fontSize = 24 };
		labelStyle.normal.textColor = Color.white;
		loadingText = LocalizationManager.Instance.GetLocalizedString(LoadingTextLocalizationsKey);
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode loadMode)
	{
		FadeOut();
	}

	void OnGUI()
	{
		if(!isFading)
		{
			return;
		}

		// Alpha moves FadeSpeed per second; at 0.8 a fade-out from 1 to 0 takes 1.25 seconds.
		alpha += fadeDirection * FadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);

		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), FadeOutTexture);

		GUI.Label(new Rect(Screen.width - 400, Screen.height - 50, 400, 50), loadingText, labelStyle);

		if (fadeDirection == -1 && alpha == 0)
		{
			isFading = false;
		}
	}

	void FadeIn()
	{
		alpha = 0;
		BeginFade(1);
	}

	void FadeOut()
	{
		alpha = 1f;
		BeginFade(-1);
	}

	void BeginFade(int direction)
	{
		fadeDirection = direction;
		isFading = true;
	}
}
