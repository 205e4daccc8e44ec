/*
 * Runs a main menu with four textured buttons, a credits page, a delete-save confirmation and a
 * new-game screen for entering a name and spending skill points. Start removes any leftover Player
 * object, destroys Continue and Delete when PlayerPrefs has no "SceneName" key, and sizes the
 * background. Update resizes the background when the width changes and tracks the mouse relative
 * to the screen centre. OnGUI picks the screen from the newGame, deleteGame and credits flags.
 * StartGame wipes PlayerPrefs, loads the Start scene and fills the static PlayerLevels fields.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu2 : MonoBehaviour {
  /// <summary>
  /// These three flags select the screen OnGUI draws. The main buttons respond only while all three
  /// are false.
  /// </summary>
  public bool newGame;
  public bool deleteGame;
  public bool credits;
  public string news;

  public GUITexture newGameGUI;
  public GUITexture continueGUI;
  public GUITexture creditsGUI;
  public GUITexture deleteSaveGUI;

  public Texture2D newGame1;
  public Texture2D newGame2;
  public Texture2D continue1;
  public Texture2D continue2;
  public Texture2D credits1;
  public Texture2D credits2;
  public Texture2D deleteSave1;
  public Texture2D deleteSave2;

  public int guiButtonLenght;
  public string playerName = "Enter your name";
  /// <summary>
  /// The pool begins at 25 with every level at 1. Each "&lt;" or "&gt;" press moves one point
  /// between the pool and a level, so the pool plus the sum of (level − 1) stays at 25.
  /// </summary>
  public int skillPoints = 25;
  public int healthLevel = 1;
  public int runLevel = 1;
  public int jumpLevel = 1;
  public int hipfireLevel = 1;
  public int recoilLevel = 1;

  /// <summary>
  /// Error and Error2 are drawn under Start game and cleared two seconds after SpendSkill or
  /// ChangeName sets them.
  /// </summary>
  public string Error;
  public string Error2;

  /// <summary>
  /// Holds the last width the background was fitted to. Update compares it each frame to detect a
  /// resize.
  /// </summary>
  public int screenWidth;

  /// <summary>
  /// Mouse position measured from the screen centre. The hover checks compare it directly with each
  /// button's pixelInset.
  /// </summary>
  private Vector2 mousePos_2D;

  /// <summary>
  /// OnGUI draws nothing while this is true, so the menu appears only after Start has set it to
  /// false.
  /// </summary>
  public bool isPirated = true;

  public void Start() {
    isPirated = false;

    Screen.lockCursor = false;

    // Removes a Player object that is still around when the menu loads, such as one carried over
    // from a game scene.
    if (GameObject.FindGameObjectWithTag("Player") != null)
      Destroy(GameObject.FindGameObjectWithTag("Player"));

    newGameGUI.texture = newGame1;
    continueGUI.texture = continue1;
    creditsGUI.texture = credits1;
    deleteSaveGUI.texture = deleteSave1;

    // Without a saved scene name there is nothing to continue or delete. Later code tells the
    // state apart by checking continueGUI against null.
    if (PlayerPrefs.HasKey("SceneName") == false) {
      Destroy(continueGUI);
      Destroy(deleteSaveGUI);
    }

    GUITexture background = (GUITexture) GameObject.Find("Background").GetComponent(typeof(GUITexture));
    Rect inset = background.pixelInset;

    // Fullscreen stretches the background to the whole screen. Windowed mode keeps the height and
    // uses a 1.77 width ratio, e.g. height 600 gives width 1062, x −531 and y −300.
    if (Screen.fullScreen) {
      inset.x = -(Screen.width / 2);
      inset.y = -(Screen.height / 2);

      inset.width = Screen.width;
      inset.height = Screen.height;
    } else {
      inset.height = Screen.height;
      inset.width = Screen.height * 1.77f;
      inset.x = -(inset.width / 2);
      inset.y = -(Screen.height / 2);
    }

    background.pixelInset = inset;

    screenWidth = Screen.width;
    // Replaces the default "Enter your name" text with the static userName value.
    playerName = Kongregate.userName;
  }

  public void Update() {
    // Only a width change triggers a refit. The body repeats the fitting done in Start.
    if (screenWidth != Screen.width) {
      GUITexture background = (GUITexture) GameObject.Find("Background").GetComponent(typeof(GUITexture));
      Rect inset = background.pixelInset;

      if (Screen.fullScreen) {
        inset.x = -(Screen.width / 2);
        inset.y = -(Screen.height / 2);

        inset.width = Screen.width;
        inset.height = Screen.height;
      } else {
        inset.height = Screen.height;
        inset.width = Screen.height * 1.77f;
        inset.x = -(inset.width / 2);
        inset.y = -(Screen.height / 2);
      }

      background.pixelInset = inset;

      screenWidth = Screen.width;
    }

    // Screen.width / 2 is integer division before the subtraction, e.g. width 801 gives an offset
    // of 400.
    mousePos_2D = new Vector2(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2);
  }

  public void OnGUI() {
    if (isPirated == false) {
      // The "Go back" button re-enables the main buttons. Continue and Delete are re-enabled only
      // if they have not been destroyed.
      if (credits == true) {
        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 - 75, Screen.height / 2.1f, 300, 300), "Made by Kim Placeholder");
        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 - 75, Screen.height / 2.1f + 30, 300, 300), "Menu artwork by Robin Sample (rsample)");
        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 - 75, Screen.height / 2.1f + 60, 450, 300), "This game uses these sounds from freesound: \n\ndiesel.engine.flac by sounduser1 (http://freesound.org/people/sounduser1) \nwhip.mp3 by sounduser2 (http://freesound.org/people/sounduser2) \nGun shots.wav by sounduser3 (http://freesound.org/people/sounduser3) \nDesert Eagle Fire.mp3 by sounduser4 (http://freesound.org/people/sounduser4) \nUzi-single_96kHz-24bit.wav by sounduser5 (http://freesound.org/people/sounduser5) \nMachinegun-ish (7).wav by sounduser6 (http://freesound.org/people/sounduser6)");

        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2, Screen.height / 2 + 250, guiButtonLenght, 30), "Go back")) {
          credits = false;
          newGameGUI.enabled = true;
          creditsGUI.enabled = true;

          if (continueGUI != null) {
            continueGUI.enabled = true;
            deleteSaveGUI.enabled = true;
          }
        }
      }

      // Each main button shows its second texture while hovered and its first otherwise. A
      // left-button release while hovering switches the screen and hides the other buttons.
      if ((newGame == false && deleteGame == false) && credits == false) {

        if (newGameGUI.pixelInset.Contains(mousePos_2D)) {
          newGameGUI.texture = newGame2;

          if (Input.GetMouseButtonUp(0)) {
            newGame = true;
            newGameGUI.enabled = false;
            creditsGUI.enabled = false;

            if (continueGUI != null) {
              continueGUI.enabled = false;
              deleteSaveGUI.enabled = false;
            }
          }
        } else newGameGUI.texture = newGame1;

        if (creditsGUI.pixelInset.Contains(mousePos_2D)) {
          creditsGUI.texture = credits2;

          if (Input.GetMouseButtonUp(0)) {
            credits = true;
            newGameGUI.enabled = false;
            creditsGUI.enabled = false;

            if (continueGUI != null) {
              continueGUI.enabled = false;
              deleteSaveGUI.enabled = false;
            }
          }
        } else creditsGUI.texture = credits1;

        // Continue and Delete are handled only while the save key exists. After a delete,
        // PlayerPrefs.DeleteAll removes that key, so this block is skipped.
        if (PlayerPrefs.HasKey("SceneName")) {
          if (continueGUI.pixelInset.Contains(mousePos_2D)) {
            continueGUI.texture = continue2;

            // Loads the scene name that is stored under "SceneName".
            if (Input.GetMouseButtonUp(0))
              Application.LoadLevel(PlayerPrefs.GetString("SceneName"));
          } else continueGUI.texture = continue1;

          if (deleteSaveGUI.pixelInset.Contains(mousePos_2D)) {
            deleteSaveGUI.texture = deleteSave2;

            if (Input.GetMouseButtonUp(0)) {
              deleteGame = true;
              newGameGUI.enabled = false;
              continueGUI.enabled = false;
              creditsGUI.enabled = false;
              deleteSaveGUI.enabled = false;
            }
          } else deleteSaveGUI.texture = deleteSave1;
        }
      }

      // The confirmation can only be opened from the Delete button, so Cancel can re-enable
      // continueGUI and deleteSaveGUI without a null check.
      if (deleteGame == true) {
        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 - Screen.height / 8, Screen.height / 2 + Screen.height / 12, Screen.height / 2, Screen.height / 2), "Are you sure you want to delete your last save?");

        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2, Screen.height / 2 + Screen.height / 6, guiButtonLenght, Screen.height / 20), "Delete")) {
          // Clears every PlayerPrefs key, not only the save. Destroying Continue and Delete makes
          // the later null checks return false.
          PlayerPrefs.DeleteAll();
          deleteGame = false;
          newGameGUI.enabled = true;
          Destroy(continueGUI);
          creditsGUI.enabled = true;
          Destroy(deleteSaveGUI);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2, Screen.height / 2 + 250, guiButtonLenght, 30), "Cancel")) {
          deleteGame = false;
          newGameGUI.enabled = true;
          continueGUI.enabled = true;
          creditsGUI.enabled = true;
          deleteSaveGUI.enabled = true;
        }
      }

      if (newGame == true && deleteGame == false) {
        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2, Screen.height / 2 - Screen.height / 30, guiButtonLenght, 20), "Your name:");
        // The name field is capped at 25 characters.
        playerName = GUI.TextField(new Rect(Screen.width / 2 - guiButtonLenght / 2, Screen.height / 2, guiButtonLenght, 20), playerName, 25);

        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 - Screen.height / 4, Screen.height / 2, guiButtonLenght * 1.5f, Screen.height / 20), "Skill points left: " + skillPoints);
        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 + Screen.height / 4, Screen.height / 2, guiButtonLenght, Screen.height / 20), "Go back")) {
          newGame = false;
          newGameGUI.enabled = true;
          creditsGUI.enabled = true;

          if (continueGUI != null) {
            continueGUI.enabled = true;
            deleteSaveGUI.enabled = true;
          }
        }

        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 10, Screen.height / 2 + 50, guiButtonLenght, 30), "Health level: " + healthLevel);

        // GUI.Button is evaluated before the guard, so a press at level 1 (or with 0 points for
        // ">") draws the button but changes nothing. Each of the five skill rows follows this same
        // pattern.
        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 - 50, Screen.height / 2 + 50, guiButtonLenght / 3, 30), "<") && healthLevel >= 2) {
          skillPoints = skillPoints + 1;
          healthLevel = healthLevel - 1;
        }
        // For example, two presses on a fresh screen give skillPoints 23 and healthLevel 3.
        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 120, Screen.height / 2 + 50, guiButtonLenght / 3, 30), ">") && skillPoints >= 1) {
          skillPoints = skillPoints - 1;
          healthLevel = healthLevel + 1;
        }

        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 10, Screen.height / 2 + 90, guiButtonLenght, 30), "Run level: " + runLevel);

        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 - 50, Screen.height / 2 + 90, guiButtonLenght / 3, 30), "<") && runLevel >= 2) {
          skillPoints = skillPoints + 1;
          runLevel = runLevel - 1;
        }
        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 120, Screen.height / 2 + 90, guiButtonLenght / 3, 30), ">") && skillPoints >= 1) {
          skillPoints = skillPoints - 1;
          runLevel = runLevel + 1;
        }



        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 10, Screen.height / 2 + 130, guiButtonLenght, 30), "Jump level: " + jumpLevel);

        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 - 50, Screen.height / 2 + 130, guiButtonLenght / 3, 30), "<") && jumpLevel >= 2) {
          skillPoints = skillPoints + 1;
          jumpLevel = jumpLevel - 1;
        }
        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 120, Screen.height / 2 + 130, guiButtonLenght / 3, 30), ">") && skillPoints >= 1) {
          skillPoints = skillPoints - 1;
          jumpLevel = jumpLevel + 1;
        }

        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 10, Screen.height / 2 + 170, guiButtonLenght, 30), "Hipfire level: " + hipfireLevel);

        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 - 50, Screen.height / 2 + 170, guiButtonLenght / 3, 30), "<") && hipfireLevel >= 2) {
          skillPoints = skillPoints + 1;
          hipfireLevel = hipfireLevel - 1;
        }
        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 120, Screen.height / 2 + 170, guiButtonLenght / 3, 30), ">") && skillPoints >= 1) {
          skillPoints = skillPoints - 1;
          hipfireLevel = hipfireLevel + 1;
        }

        GUI.Label(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 10, Screen.height / 2 + 210, guiButtonLenght, 30), "Recoil level: " + recoilLevel);

        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 - 50, Screen.height / 2 + 210, guiButtonLenght / 3, 30), "<") && recoilLevel >= 2) {
          skillPoints = skillPoints + 1;
          recoilLevel = recoilLevel - 1;
        }
        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2 + 120, Screen.height / 2 + 210, guiButtonLenght / 3, 30), ">") && skillPoints >= 1) {
          skillPoints = skillPoints - 1;
          recoilLevel = recoilLevel + 1;
        }


        // The three checks are independent. With 3 points and the name "Guest" both error messages
        // show, while 0 points and a name other than "Guest" starts the game.
        if (GUI.Button(new Rect(Screen.width / 2 - guiButtonLenght / 2, Screen.height / 2 + Screen.height / 2.4f, guiButtonLenght, Screen.height / 20), "Start game")) {

          if (skillPoints == 0 && playerName != "Guest")
            StartCoroutine(StartGame());

          if (skillPoints >= 1)
            StartCoroutine(SpendSkill());

          if (playerName == "Guest")
            StartCoroutine(ChangeName());
        }

        // Error sits to the left of centre and Error2 to the right, so both can show at once.
        GUI.Label(new Rect(Screen.width / 2 - 2 * guiButtonLenght, Screen.height / 2 + Screen.height / 2.22f, guiButtonLenght * 2, Screen.height / 20), Error);
        GUI.Label(new Rect(Screen.width / 2 + guiButtonLenght - Screen.height / 30, Screen.height / 2 + Screen.height / 2.22f, guiButtonLenght * 2, Screen.height / 20), Error2);
      }
    }
  }

  /// <summary>
  /// Shows the message for two seconds, then clears it. If it is started again within that time,
  /// the earlier run clears the text early.
  /// </summary>
  public IEnumerator SpendSkill() {
    Error = "Spend all your skill points!";

    yield return new WaitForSeconds(2);

    Error = null;
  }

  public IEnumerator ChangeName() {
    Error2 = "Change your name!";

    yield return new WaitForSeconds(2);

    Error2 = null;
  }

  /// <summary>
  /// Waits one frame after wiping PlayerPrefs before loading the "Start" scene.
  /// </summary>
  public IEnumerator StartGame() {
    PlayerPrefs.DeleteAll();

    yield return null;

    Application.LoadLevel("Start");

    // Static fields keep their values across the scene load, so the levels set here carry into the
    // game. The name "Easter Egg" sets every level to 100 instead of using the chosen values.
    if (playerName != "Easter Egg") {
      PlayerLevels.runLevel = runLevel;
      PlayerLevels.jumpLevel = jumpLevel;
      PlayerLevels.hipFireLevel = hipfireLevel;
      PlayerLevels.rekylLevel = recoilLevel;
      PlayerLevels.healthLevel = healthLevel;
    } else {
      PlayerLevels.runLevel = 100;
      PlayerLevels.jumpLevel = 100;
      PlayerLevels.hipFireLevel = 100;
      PlayerLevels.rekylLevel = 100;
      PlayerLevels.healthLevel = 100;
    }
  }
}
