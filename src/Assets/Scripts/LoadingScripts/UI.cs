/*
 * Switches between the main menu and credits screens by toggling which one is active. Play starts
 * the game by loading the next scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI : MonoBehaviour
{
    [Header("Screens")]
    public GameObject mainMenuScreen; 
    public GameObject creditsScreen;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void toCredits()
    {
        mainMenuScreen.SetActive(false);
        creditsScreen.SetActive(true);
    }

    public void toMenu()
    {
        creditsScreen.SetActive(false);
        mainMenuScreen.SetActive(true);
    }

    public void Play()
    {
        // For example, a menu at build index 0 loads the scene at index 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
