/*
 * Keeps one persistent manager that survives scene loads, records the requested scene name and
 * steps through the fixed level order. Escape quits the application from any scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    static GameManager instance;

    private string currentLevel;
	// Use this for initialization
	public void Awake ()
    {
        if (!instance)
        {
            instance = this;
        }

        // Marking the object persistent keeps GetInstance valid after Application.LoadLevel
        // replaces the scene.
        DontDestroyOnLoad(gameObject);
	}

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void LoadLevel(string levelName)
    {
        currentLevel = levelName;

        Application.LoadLevel(levelName);
    }

    /// <summary>
    /// Chains Level1 through Level4 and then InterfaceWin; any other loaded scene name leaves the
    /// scene unchanged.
    /// </summary>
    public void LoadNextLevel()
    {
        if (Application.loadedLevelName == "Level1")
        {
            LoadLevel("Level2");
        }
        else if (Application.loadedLevelName == "Level2")
        {
            LoadLevel("Level3");
        }
        else if (Application.loadedLevelName == "Level3")
        {
            LoadLevel("Level4");
        }
        else if (Application.loadedLevelName == "Level4")
        {
            LoadLevel("InterfaceWin");
        }
    }

    public static GameManager GetInstance()
    {
        return instance;
    }
}
