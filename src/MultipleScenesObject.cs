/*
 * Keeps its GameObject alive across scene loads and, on each load, checks the new scene's name
 * against sceneNames. In contains mode it survives only into listed scenes; in notContains mode it
 * survives only into unlisted ones.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class MultipleScenesObject : MonoBehaviour {
    private enum CheckMode { contains, notContains };
    [SerializeField]
    private CheckMode modeToKeep;
    [SerializeField]
    private string[] sceneNames;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // sceneLoaded is a static event, so OnDestroy removes the handler to stop a destroyed
        // object being called on later loads.
        SceneManager.sceneLoaded += Loaded;
    }
    void OnDestroy()
    {
        SceneManager.sceneLoaded -= Loaded;
    }

    void Loaded(Scene scene, LoadSceneMode loadMode)
    {
        switch (modeToKeep)
        {
            case CheckMode.notContains:
                //Destroy if contains!
                if (sceneNames.Contains(scene.name))
                    Destroy(gameObject);
                break;
            case CheckMode.contains:
                //Destroy if not contains!
                if (!sceneNames.Contains(scene.name))
                    Destroy(gameObject);
                break;
            // Reached only if modeToKeep holds a value other than the two named members; such an
            // object is destroyed on the next load.
            default:
                Destroy(gameObject);
                break;
        }
    }
}
