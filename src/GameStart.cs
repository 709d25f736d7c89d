/*
 * Waits showLogoTime seconds after the scene starts, then replaces it by loading the Menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour 
{
    [SerializeField]
    private float showLogoTime = 0f;

    // Use this for initialization
    IEnumerator Start() 
    {
        yield return new WaitForSeconds(showLogoTime);
        SceneManager.LoadScene("Menu");
    }
}
