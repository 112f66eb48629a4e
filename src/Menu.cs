/*
 * Menu button handlers: one loads the level scene, the other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void _Start()
    {
        SceneManager.LoadScene("level");
    }

    public void Exit()
    {
        Application.Quit();
    }
}
