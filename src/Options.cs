/*
 * Keeps the chosen language in a static status shared by every scene, defaulting to English with
 * id "en", and mirrors it in an optional dropdown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Options: MonoBehaviour
{
	[SerializeField]
	private Dropdown languageSelector;

	[SerializeField]
	private Language[] languages;

	public static OptionsStatus Status { get { return status; } }

	void Awake()
	{
		if(languageSelector != null)
		{
			languageSelector.AddOptions(languages.Select(lang => new Dropdown.OptionData(lang.name)).ToList());
			// FindIndex gives -1 when no listed language has the current id.
			languageSelector.value = System.Array.FindIndex(languages, l => l.id == status.language.id);
		}
	}
	public void SetLanguage(int index)
	{
		status.language = languages[index];
	}

	static OptionsStatus status = new OptionsStatus
	{
		language = new Language { name = "English", id = "en" }
	};
}
