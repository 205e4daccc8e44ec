/*
 * Runs a tutorial door. The player may leave only when the object tagged Gun is parented to the
 * main camera; otherwise GTekst shows a hint through OnGUI for ten seconds. Leaving starts the
 * loading screen and keeps the player and GUI roots alive across the load. It then switches to the
 * Main scene, moves the player to spawn and starts a save.
 */
using System.Collections;
using UnityEngine;

public class TutorialEnter : MonoBehaviour
{
    public Vector3 spawn = new Vector3(47, 1, 48);
    public string Tekst = "Enter door";
    public GameObject gun;
    public Transform kamera;
    public string GUItekst;
    private Transform gui;
    private Transform gameCharacter;

    public IEnumerator Start()
    {
        // The tag lookups wait one frame after Start begins, so kamera, gui and gameCharacter are
        // unset until then.
        yield return null;
        kamera = GameObject.FindWithTag("MainCam").transform;
        gui = GameObject.FindGameObjectWithTag("AllGUI").transform;
        gameCharacter = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public IEnumerator GTekst()
    {
        GUItekst = "You need a weapon before you can exit this cave. There is a knife here somewehere. Find it and press E. Then press I to open the inventory and equip the knife.";
        // Clearing the text after ten seconds leaves OnGUI drawing an empty label.
        yield return new WaitForSeconds(10);
        GUItekst = null;
    }

    public void OnGUI()
    {
        if (!Inventory.InventoryOn && !Pausee.PauseOn)
            GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 100), GUItekst);
    }

    public void FindInfo()
    {
        CameraFindObjects.tekst = Tekst;
    }

    public void DoSomething()
    {
        gun = GameObject.FindWithTag("Gun");
        // If the camera is parent to the gun in your hand, you can exit through the door
        if (gun != null)
        {
            if (gun.transform.parent == kamera)
            {
                if (GameObject.Find("infoName") != null)
                    Destroy(GameObject.Find("infoName"));
                GameObject g = GameObject.FindGameObjectWithTag("Loading");
                g.GetComponent<Loading>().StartCoroutine("Load");
                CameraFindObjects.tekstTrue = false;
                // Without these calls the scene change would destroy the player and GUI objects,
                // and the lines after it would act on destroyed objects.
                DontDestroyOnLoad(gameCharacter);
                DontDestroyOnLoad(gui);
                Application.LoadLevel("Main");
                // Teleports 1st game character to start of new level
                gameCharacter.position = spawn;
                // The character survives the load, so the new position and the SaveThis coroutine
                // apply in the Main scene.
                gameCharacter.GetComponent<Pausee>().StartCoroutine("SaveThis");
            }
            else
            {
                StartCoroutine("GTekst");
            }
        }
        else if (gun == null)
            StartCoroutine("GTekst");
    }
}
