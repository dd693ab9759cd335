/*
 * Drives the title screen and the menu windows, which are drawn with Unity's immediate-mode GUI.
 * Start hides this object and the title. TitleFadeIn and DelayFadeIn then reveal the title and,
 * about four seconds in, allow skipping and start a fade loop on this object. The first key press
 * runs PrepareMainMenu, whose last tween calls CallMainMenu to set currentMenu to Main. From then
 * on OnGUI reads currentMenu on every GUI event to pick one Show method, and button handlers
 * change currentMenu so that the next pass draws another window.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
    public GUISkin newSkin;

    /// <summary>
    /// Idle covers the intro animation and draws no window. Every other value selects one Show
    /// method in OnGUI, and Clear is reached only from Options.
    /// </summary>
    private enum Menu
    {
        Idle,
        Main,
        Levels,
        HowTo,
        Credits,
        Options,
        Quit,
        Clear,
    };
	
    private Menu currentMenu;

    /// <summary>
    /// Prompt for ShowClearMenu. ShowOptionsMenu resets it each time Clear is entered, so the done
    /// message from an earlier clear does not carry over.
    /// </summary>
    private string clearMenuLabel;

    // Background of Menu for time spinning
    public GameObject menuBg;

    // Gears
    public Transform leftGear;
    public Transform rightGear;

    // Title
    public GameObject title;

    // Main Menu Text
    public GUIText mainMenuText;

    /// <summary>
    /// canSkip becomes true only in DelayFadeIn. keyPressed latches the first accepted key so that
    /// PrepareMainMenu runs once.
    /// </summary>
    private bool canSkip;
    private bool keyPressed;
    private float windowWidth = 320.0f;
    private float windowHeight = 380.0f;

    // FADE CONTROL BOOL
    private bool fade = true;


    // START MENU
    private void Start()
    {
        Screen.showCursor = true;

        this.currentMenu = Menu.Idle;
        clearMenuLabel = "Clear High Score?";
        // A time of 0 applies alpha 0 at once, so this object and the title start invisible before
        // the timed fades.
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 0f));
        iTween.FadeTo(title, iTween.Hash("alpha", 0, "time", 0f));


        //Title Fade In
        StartCoroutine(TitleFadeIn());
    }

    /// <summary>
    /// Two seconds after Start, fades the title in while raising it 0.5 units over two seconds,
    /// then chains DelayFadeIn.
    /// </summary>
    private IEnumerator TitleFadeIn()
    {
        yield return new WaitForSeconds(2f);

        iTween.FadeTo(title, iTween.Hash("alpha", 1, "time", 2f, "easeType", "easeOutExpo"));
        iTween.MoveBy(title, iTween.Hash("y", 0.5f, "time", 2f, "easeType", "easeOutExpo"));
        StartCoroutine(DelayFadeIn());
    }

    /// <summary>
    /// A further two-second wait, so skipping opens about four seconds after Start, as the title
    /// tweens end.
    /// </summary>
    private IEnumerator DelayFadeIn()
    {
        yield return new WaitForSeconds(2f);
        this.canSkip = true;
        this.FadeIn();
    }

    /// <summary>
    /// FadeOut and FadeIn call each other through iTween's oncomplete names, pulsing alpha between
    /// 0 and 1 at two seconds per leg. Only FadeIn checks fade, so once PrepareMainMenu clears it
    /// the loop stops at the next FadeIn and the object is left faded out.
    /// </summary>
    private void FadeOut()
    {
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 2f, "easeType", "easeOutExpo", "oncomplete", "FadeIn"));
    }

    private void FadeIn()
    {
        if (fade)
        {
            iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time", 2f, "easeType", "easeInOutExpo", "oncomplete", "FadeOut"));
        }
    }

    /// <summary>
    /// Title slides down and fades out, the background fades in and drops to y 0, the gears part to
    /// x -4.5 and 4.5, and this object slides to x 9.8. Only that last, longest tween has an
    /// oncomplete, so the menu appears when it ends.
    /// </summary>
    private void PrepareMainMenu()
    {
        fade = false;
        AudioManager._instance.PlayMenuSFX();
        iTween.MoveBy(title, iTween.Hash("y", -1.5f, "time", 1f, "easeType", "easeOutExpo"));
        iTween.FadeTo(title, iTween.Hash("alpha", 0, "time", 1f, "easeType", "easeOutExpo"));
        iTween.FadeFrom(menuBg, iTween.Hash("alpha", 0, "time", 2f, "easeType", "easeOutExpo"));
        iTween.MoveTo(menuBg, iTween.Hash("y", 0, "time", 1.5f, "easeType", "easeOutExpo"));
        iTween.MoveTo(leftGear.gameObject, iTween.Hash("x", -4.5f, "time", 1.5f, "easeType", "easeOutExpo"));
        iTween.MoveTo(rightGear.gameObject, iTween.Hash("x", 4.5f, "time", 1.5f, "easeType", "easeOutExpo"));
        iTween.MoveTo(gameObject, iTween.Hash("x", 9.8f, "time", 2f, "easeType", "easeOutExpo", "oncomplete", "CallMainMenu"));
    }

    private void CallMainMenu()
    {
        this.currentMenu = Menu.Main;
    }


    private void Update()
    {
        // currentMenu stays Idle for the two seconds until CallMainMenu. Without keyPressed, each
        // further key press in that time would restart the transition tweens.
        if (this.currentMenu == Menu.Idle && canSkip)
        {
            if (!keyPressed && Input.anyKeyDown)
            {
                PrepareMainMenu();
                keyPressed = true;
            }
        }
    }

    /// <summary>
    /// Unity can call OnGUI several times per frame, once per GUI event. Each call rebuilds the
    /// current window, and a button's state change shows from the next call.
    /// </summary>
    private void OnGUI()
    {
        GUI.skin = this.newSkin;
        switch (this.currentMenu)
        {
            case Menu.Idle:
                mainMenuText.text = string.Empty;
                break;
			
            case Menu.Main:
                this.ShowMainMenu();
                mainMenuText.text = "DISPLACED";
                break;
			
            case Menu.Levels:
                this.ShowLevelsMenu();
                mainMenuText.text = "Stage Selection";
                break;

            case Menu.HowTo:
                this.ShowHowToMenu();
                mainMenuText.text = "Controls";
                break;

            case Menu.Credits:
                this.ShowCreditsMenu();
                mainMenuText.text = "Credits";
                break;

            case Menu.Options:
                this.ShowOptionsMenu();
                mainMenuText.text = "Options";
                break;

            case Menu.Quit:
                this.ShowQuitMenu();
                mainMenuText.text = "DISPLACED";
                break;

            case Menu.Clear:
                this.ShowClearMenu();
                mainMenuText.text = string.Empty;
                break;

        }
    }

    /// <summary>
    /// Opens a centred GUILayout area. On 1280x720, x = (1280 - 320) / 2 = 480 and y = (720 - 380)
    /// / 2 = 170. Each caller must close it with GUILayout.EndArea after its own groups.
    /// </summary>
    private void BuildWindow()
    {
        float x = (Screen.width - this.windowWidth) / 2;
        float y = (Screen.height - this.windowHeight) / 2;

        GUILayout.BeginArea(new Rect(x, y, this.windowWidth, this.windowHeight));
    }

    private void ShowMainMenu()
    {
        this.BuildWindow();
        GUILayout.BeginVertical();

        if (GUILayout.Button("START"))
        {

            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Levels;
        }
        
        if (GUILayout.Button("CONTROLS"))
        {
            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.HowTo;
        }
        
        if (GUILayout.Button("OPTIONS"))
        {

            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Options;
        }

        if (GUILayout.Button("CREDITS"))
        {

            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Credits;
        }
        
        if (GUILayout.Button("QUIT"))
        {

            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Quit;
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }
	
    /// <summary>
    /// Loads scenes by name, so scenes with exactly these names must be in the build settings.
    /// </summary>
    private void ShowLevelsMenu()
    {

        this.BuildWindow();
        GUILayout.BeginVertical();
		
        if (GUILayout.Button("Stage 1"))
        {

            AudioManager._instance.PlayClickSFX();
            Application.LoadLevel("Stage 1");
        }
		
        if (GUILayout.Button("Stage 2"))
        {

            AudioManager._instance.PlayClickSFX();
            Application.LoadLevel("Stage 2");
        }

        if (GUILayout.Button("Stage 3"))
        {

            AudioManager._instance.PlayClickSFX();
            Application.LoadLevel("Stage 3");
        }

        if (GUILayout.Button("Stage 4"))
        {

            AudioManager._instance.PlayClickSFX();
            Application.LoadLevel("Stage 4");
        }
		
        if (GUILayout.Button("Back"))
        {

            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Main;
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    private void ShowHowToMenu()
    {
        this.BuildWindow();
        GUILayout.BeginVertical();
        GUILayout.Label("A: Move Left \t\t\tD: Move Right");
        GUILayout.Label("W/Space: Jump \t\tS: Look Down");
        GUILayout.Label("Q: Rotate C.Clockwise");
        GUILayout.Label("E: Rotate Clockwise");
        GUILayout.Label("Left Click: Hook/Release Object");
        GUILayout.Label("Mouse Wheel: Pull/Push Object");
        GUILayout.Label("Esc: Pause Game");

        if (GUILayout.Button("Back"))
        {

            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Main;
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Clear deletes every key stored in PlayerPrefs and swaps the prompt to the done message while
    /// staying on this window. Back returns to Options, where Clear is reached from.
    /// </summary>
    private void ShowClearMenu()
    {
        this.BuildWindow();
        GUILayout.BeginVertical();
        GUILayout.Label(clearMenuLabel);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Clear"))
        {
            AudioManager._instance.PlayClickSFX();
            PlayerPrefs.DeleteAll();
            clearMenuLabel = "Data Cleared!";
        }
        if (GUILayout.Button("Back"))
        {

            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Options;
        }

        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }


    private void ShowCreditsMenu()
    {
        this.BuildWindow();
        GUILayout.BeginVertical();
        GUILayout.Label("President: Alex Example\n");
        GUILayout.Label("Instructors: \nJordan Sample \tCasey Placeholder");
        GUILayout.Label("\nDeveloped by Robin Example\n");
        GUILayout.Label("All content © 2014 Example Studio. All Rights Reserved");

        if (GUILayout.Button("Back"))
        {

            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Main;
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Yes plays the menu sound and quits. Application.Quit has no effect in the editor.
    /// </summary>
    private void ShowQuitMenu()
    {
        this.BuildWindow();
        GUILayout.BeginVertical();
        GUILayout.Label("QUIT GAME?\n");
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Yes"))
        {
            AudioManager._instance.PlayMenuSFX();
            Application.Quit();
        }
        if (GUILayout.Button("No"))
        {

            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Main;
        }
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    /// <summary>
    /// The label shows the 0 to 1 listener volume times 100 with two decimals, so 0.5 shows 50.00.
    /// The slider writes straight to AudioListener.volume, which is global to the application.
    /// </summary>
    private void ShowOptionsMenu()
    {
        this.BuildWindow();
        GUILayout.BeginVertical();
        GUILayout.Label("Master Volume - (" + (AudioListener.volume * 100).ToString("f2") + ")");

        AudioListener.volume = GUILayout.HorizontalSlider(AudioListener.volume, 0f, 1f);

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("-"))
        {
            AudioManager._instance.PlayClickSFX();
            QualitySettings.DecreaseLevel();
        }


        // Read after the - button is handled but before +, so a decrease shows in the same pass
        // and an increase shows on the next call.
        int level = QualitySettings.GetQualityLevel();
        string levelName = QualitySettings.names[level];
        GUILayout.Label("Graphics Quality - \n" + levelName);
        if (GUILayout.Button("+"))
        {
            AudioManager._instance.PlayClickSFX();
            QualitySettings.IncreaseLevel();
        }
        GUILayout.EndHorizontal();

        if (GUILayout.Button("Fullscreen"))
        {
            AudioManager._instance.PlayClickSFX();
            Screen.fullScreen = !Screen.fullScreen;
        }

        if (GUILayout.Button("Clear Data"))
        {
            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Clear;
            clearMenuLabel = "Clear High Score?";
        }


        if (GUILayout.Button("Back"))
        {
            AudioManager._instance.PlayClickSFX();
            this.currentMenu = Menu.Main;
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }
	
}
