/*
 * Shows a full-screen book window while the component is enabled, and closes it through the
 * Avslutt coroutine on E or on the Close button. Avslutt either unpauses the game or returns to
 * the inventory, depending on Inventory.reading. canQuit gates closing by key: Ready sets it one
 * frame after being started, and Avslutt clears it at once.
 */
using System.Collections;
using UnityEngine;

public class PlayerBooks : MonoBehaviour
{
    public string bookText;
    public string bookName;
    public Texture2D backGround;
    private bool canQuit;
    private int offset;
    private int BookID = 6;
    private Rect BookRect;

    public void Start()
    {
        offset = Screen.width / 40;
        // The margin is 1/40 of the width: at 1920x1080 it is 48, which gives a window of 1824 by
        // 984 at (48, 48).
        BookRect = new Rect(offset, offset, Screen.width - offset * 2, Screen.height - offset * 2);
    }

    public void DoRes()
    {
        offset = Screen.width / 40;
        BookRect = new Rect(offset, offset, Screen.width - offset * 2, Screen.height - offset * 2);
    }

    public void OnGUI()
    {
        GUI.depth = 1;
        GUI.DrawTexture(BookRect, backGround);
        BookRect = GUI.Window(BookID, BookRect, BookWindow, bookName, "box");
        // Press E to close the book
        if (Input.GetButtonDown("E") && canQuit)
            StartCoroutine("Avslutt");
    }

    public IEnumerator Avslutt()
    {
        // Cleared first so that later OnGUI passes in the same frame, where E still reads as
        // pressed, can't start the coroutine again.
        canQuit = false;
        if (!Inventory.reading)
        {
            SendMessage("UnPauseInGa");
            yield return null;
        }
        else
        {
            // In reading mode it waits one frame, then hands control back to the inventory instead
            // of unpausing.
            yield return null;
            Inventory.InventoryOn = true;
            Inventory.reading = false;
        }
        bookText = string.Empty;
        bookName = string.Empty;
        canQuit = false;
        // Disabling the component stops OnGUI, which removes the book from the screen.
        enabled = false;
    }

    public IEnumerator Ready()
    {
        yield return null;
        canQuit = true;
    }

    public void BookWindow(int id)
    {
        GUI.Box(new Rect(offset * 1.5f, offset * 1.5f, Screen.width - offset * 5, Screen.height - offset * 5), string.Empty);
        if (GUI.Button(new Rect(1, 1, 50, 20), "Close"))
            StartCoroutine("Avslutt");
        GUI.Label(new Rect(offset * 1.5f, offset * 1.5f, Screen.width - offset * 5, (Screen.height - offset) / 2), bookText);
    }
}
