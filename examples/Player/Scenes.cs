/*
 * Builds each scene's objects in code. Register maps scene names to builders that the stub's
 * SceneManager calls on a load; each builder makes GameObjects, adds components and fills public
 * fields directly and private serialized fields through Set. While a builder runs, the stub holds
 * back Awake and OnEnable, so all this wiring is in place before the load enables the new roots.
 * Menu, GameIntro and Game each start with Common's canvas, cursor and localization manager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the four scenes: the objects and inspector values that the scripts expect,
/// built in code. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The names must match those the scripts load; GameIntro is built by Intro.
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("GameIntro", Intro);
        Engine.AddScene("Game", Game);
    }

    private static GameObject Make(string name, Transform parent = null)
    {
        // Listing RectTransform makes the stub give one; without a parent the object is a root,
        // and roots are what a load enables and what the next load destroys.
        var gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    private static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Sets a private serialized field, as a scene load does.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        // These flags find only fields declared on the target's runtime type; a wrong name or a
        // private field of a base class gives null and the call throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static GameObject Inactive(string name, Transform parent = null)
    {
        var gameObject = Make(name, parent);
        // Deactivated while the scene is built, so nothing under it wakes until something
        // activates it.
        gameObject.SetActive(false);
        return gameObject;
    }

    private static Button LabelledButton(string name, Transform parent, string key)
    {
        var button = Make<Button>(name, parent);
        button.gameObject.AddComponent<Text>();
        button.gameObject.AddComponent<LocalizedText>().LocalizationKey = key;
        return button;
    }

    private static void Common()
    {
        var canvas = Make<FadingSceneLoader>("Canvas");
        canvas.FadeOutTexture = new Texture2D();
        Make<CursorScript>("Cursor", canvas.transform);
        Make<LocalizationManager>("LocalizationManager");
    }

    private static void Splash()
    {
        // Splash skips Common, so it has no canvas, cursor or localization manager.
        Make<Image>("Logo");
        Set(Make<GameStart>("GameStart"), "showLogoTime", 1f);
    }

    private static void Menu()
    {
        Common();
        var menu = Make<MenuWindow>("MenuWindow");
        menu.PlayBtn = LabelledButton("PlayBtn", menu.transform, "Menu_Play");
        menu.OptionsBtn = LabelledButton("OptionsBtn", menu.transform, "Menu_Options");
        menu.ExitBtn = LabelledButton("ExitBtn", menu.transform, "Menu_Exit");
        var panel = Inactive("OptionsPanel", menu.transform);
        // Activating the panel outside a load enables it and wakes the dropdown and its Options
        // beneath it.
        menu.OptionsBtn.onClick.AddListener(() => panel.SetActive(true));
        var dropdown = Make<Dropdown>("LanguageDropdown", panel.transform);
        var options = dropdown.gameObject.AddComponent<Options>();
        // Both private fields are filled before Options wakes, as a loaded scene would have them.
        Set(options, "languageSelector", dropdown);
        Set(options, "languages", new[] { new Language { name = "English", id = "en" }, new Language { name = "Polski", id = "pl" } });
        // onValueChanged passes the chosen index to SetLanguage, so index 1 means Polski.
        dropdown.onValueChanged.AddListener(options.SetLanguage);

        var rotator = Make<CharactersRotator>("CharactersRotator");
        // The character images sit under an inactive holder, so they are neither shown nor found
        // by FindObjectsOfType; they serve only as intro prefabs.
        var prefabs = Inactive("Prefabs", rotator.transform);
        foreach (var id in new[] { "Bob", "Ann", "Joe" })
        {
            var prefab = Make<Image>(id, prefabs.transform).gameObject;
            // Ids are lowercased, so the object Bob gives id "bob".
            rotator.StartingCharacters.Add(new Character { Id = id.ToLower(), IntroPrefab = prefab });
        }
        var backdrop = Make<Image>("MenuBackdrop").gameObject.AddComponent<MultipleScenesObject>();
        Set(backdrop, "sceneNames", new[] { "Menu", "GameIntro" });
    }

    private static void Intro()
    {
        Common();
        var intro = Make<GameIntro>("GameIntro");
        intro.IntroPanel = Make("IntroPanel", intro.transform);
        intro.TextElement = Make<Text>("IntroText", intro.IntroPanel.transform);
        intro.NextBtn = LabelledButton("NextBtn", intro.IntroPanel.transform, "Next");
        intro.ElementWithAnimator = Make<Image>("IntroBackground", intro.transform);
        intro.ElementWithAnimator.gameObject.AddComponent<Animator>();
        intro.CharactersPanel = Inactive("CharactersPanel", intro.transform);
    }

    private static void Game()
    {
        Common();
        var travel = Make<TravelManager>("TravelManager");
        travel.StartingTimeOfTheDay = 8;
        travel.SunObject = Make<Image>("Sun").gameObject;
        travel.MoonObject = Make<Image>("Moon").gameObject;
        travel.TravelBackGround = Make<Image>("Sky").gameObject;
        travel.RandomBackgroundStuff = Make<Animator>("BackgroundStuff").gameObject;
        var road = Make<MoveableBackground>("Road");
        road.gameObject.AddComponent<Image>();
        // localPosition is relative to Road, so RoadLoop sits 640 units to its right.
        Make<Image>("RoadLoop", road.transform).transform.localPosition = new Vector3(640, 0);

        var window = Make<BlackoutWindow>("BlackoutWindow");
        window.MessageText = Make<Text>("Message", window.transform);
        window.NextBtn = LabelledButton("NextBtn", window.transform, "Next");
        var characters = Make<CharactersContainer>("Characters");
        // The panel template lives under an inactive root, so the template itself never updates;
        // CharactersContainer clones it.
        characters.CharacterPanelPrefab = Make<Text>("CharacterPanel", Inactive("Prefabs").transform).gameObject;
        characters.CharacterPanelPrefab.AddComponent<CharacterPanel>();
        travel.FadeOutElements = new List<GameObject> { window.gameObject, characters.gameObject };

        Make<BlackoutEventQueue>("BlackoutEventQueue");
        Make<GraphicManager>("GraphicManager");
        var audio = Make<AudioManager>("AudioManager");
        audio.Sounds = new[] { "click", "step", "storm" }.Select(clip => Make<AudioSource>(clip, audio.transform)).ToArray();
        foreach (var source in audio.Sounds)
        {
            // Each clip is named after its source, which is how AudioManager.Play("step") finds
            // one.
            source.clip = new AudioClip { name = source.name };
        }
        var console = Make<HyperConsoleGUI>("HyperConsole");
        Set(console, "pathText", Make<Text>("ConsoleText", console.transform));
        Set(console, "input", Make<InputField>("ConsoleInput", console.transform));
    }
}
