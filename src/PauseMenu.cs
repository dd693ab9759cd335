/*
 * Pause overlay for a stage, driven by the static isPaused flag. OnGUI turns a true flag into the
 * Pause window, freezes time while any window is open, and restores it otherwise. The Pause window
 * branches to Options, Restart and Quit, and those windows go back to it or leave the scene.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    private enum Menu
    {
        None,
        Pause,
        Options,
        Quit,
        Restart
    };

    private Menu currentMenu;

    /// <summary>
    /// Public and static, so other code can set it to open the menu. Static fields outlive scene
    /// loads, which is why the Quit path clears it before loading.
    /// </summary>
    public static bool isPaused;

    public GUISkin newSkin;

    private float windowWidth = 280.0f;
    private float windowHeight = 320.0f;
    
	// Use this for initialization
	void Start () {
        isPaused = false;
        currentMenu = Menu.None;
	}

    /// <summary>
    /// Time.timeScale is set on every call: 0 while a window is up and 1 otherwise. Setting
    /// currentMenu to None or clearing isPaused is therefore enough to unfreeze the game.
    /// </summary>
    private void OnGUI()
    {
        GUI.skin = this.newSkin;

        if (isPaused == true && this.currentMenu == Menu.None)
        {
            this.currentMenu = Menu.Pause;
        }

        if (this.currentMenu == Menu.None || !isPaused)
        {
            Time.timeScale = 1;
            return;
        }
        else
        {
            Time.timeScale = 0;
        }


        switch (this.currentMenu)
        {
            case Menu.Options:
                this.ShowOptionsMenu();
                break;
			
            case Menu.Pause:
                this.ShowPauseMenu();
                break;
			
            case Menu.Quit:
                this.ShowQuitMenu();
                break;

            case Menu.Restart:
                this.ShowRestartMenu();
                break;

        }
    }

    /// <summary>
    /// Draws a full-height 400-pixel box behind the 280x320 area, both centred horizontally. On a
    /// 1280-wide screen the box starts at x 440 and the area at x 500.
    /// </summary>
    private void BuildWindow()
    {

        float overlayWidth = 400;
        float overlayX = (Screen.width - overlayWidth) / 2;
        float windowX = (Screen.width - this.windowWidth) / 2;
        float windowY = (Screen.height - this.windowHeight) / 2;


        GUI.Box(new Rect(overlayX, 0, overlayWidth, Screen.height), "\nGame Paused");

        GUILayout.BeginArea(new Rect(windowX, windowY, this.windowWidth, this.windowHeight));

    }

    private void ShowOptionsMenu()
    {
        this.BuildWindow();

        GUILayout.BeginVertical();

        GUILayout.Label("Master Volume - (" + (AudioListener.volume * 100).ToString("f2") + ")");

        AudioListener.volume = GUILayout.HorizontalSlider(AudioListener.volume, 0f, 1f);
        GUILayout.Label(" ");
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("-"))
        {
            QualitySettings.DecreaseLevel();
        }


        int level = QualitySettings.GetQualityLevel();
        string levelName = QualitySettings.names[level];
        GUILayout.Label("Graphics Quality - \n" + levelName);
        if (GUILayout.Button("+"))
        {
            QualitySettings.IncreaseLevel();
        }
        GUILayout.EndHorizontal();

        if (GUILayout.Button("Fullscreen"))
        {
            AudioManager._instance.PlayClickSFX();
            Screen.fullScreen = !Screen.fullScreen;
        }

        if (GUILayout.Button("Back"))
        {
            this.currentMenu = Menu.Pause;
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Resume clears isPaused, gives controls back through GameController and hides the cursor.
    /// Setting currentMenu to None lets OnGUI restore timeScale on its next call.
    /// </summary>
    private void ShowPauseMenu()
    {
        this.BuildWindow();
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Resume"))
        {
            isPaused = false;
            GameController._instance.disableControls = false;

            this.currentMenu = Menu.None;

            AudioManager._instance.PlayMenuSFX();
            Screen.showCursor = false;
        }
        if (GUILayout.Button("Restart"))
        {
            this.currentMenu = Menu.Restart;
        }
        GUILayout.EndHorizontal();

        if (GUILayout.Button("Options"))
        {
            this.currentMenu = Menu.Options;
        }


        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Quit"))
        {
            this.currentMenu = Menu.Quit;
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }

    private void ShowQuitMenu()
    {
        this.BuildWindow();
        GUILayout.BeginVertical();
        GUILayout.Label("QUIT TO MAIN?\n");
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Yes"))
        {
            this.currentMenu = Menu.None;
            isPaused = false;
            Application.LoadLevel("MainMenu");
        }
        if (GUILayout.Button("No"))
        {
            this.currentMenu = Menu.Pause;
        }

        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    private void ShowRestartMenu()
    {
        this.BuildWindow();
        GUILayout.BeginVertical();
        GUILayout.Label("Restart Stage?\n");
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Yes"))
        {
            // Reloads the current scene by index. isPaused stays as it is until a PauseMenu's
            // Start sets it to false.
            Application.LoadLevel(Application.loadedLevel);
        }
        if (GUILayout.Button("No"))
        {
            this.currentMenu = Menu.Pause;
        }

        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

}
