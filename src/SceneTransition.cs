/*
 * Button actions that load the arena or the menu by name, or quit; going to the menu also clears
 * both stored scores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
    
    public void TransitionToArena ()
    {
        SceneManager.LoadScene("Arena");   
    }

    public void TransitionToMenu()
    {
        GM.ResetPlayerScores();
        SceneManager.LoadScene("Menu");
    }

    public void TransitionToQuit()
    {
        Application.Quit();
    }
}
