/*
 * Draws a minimap frame and a compass image that turns with the player's yaw, and drives a camera
 * tagged Camera2 that hovers over the player. Start and DoRes size the on-screen square from the
 * current screen size. OnGUI draws into that square on each GUI pass. Update keeps the overhead
 * camera in place, turns it off while the inventory is open and switches its zoom on M; close and
 * cam2.orthographicSize always change together.
 */
using UnityEngine;

public class Compass : MonoBehaviour
{
    public Texture2D image;
    public Texture2D imageMinimap;
    public Vector2 size = new Vector2(128, 128);
    public int offsetx;
    public int offsety;
    public bool close = true;
    private GameObject target;
    private Camera cam2;
    private float angle;
    private Vector2 pos = new Vector2(0, 0);
    private Rect rect;

    public void Start()
    {
        close = true;
        target = GameObject.FindGameObjectWithTag("Camera2");
        cam2 = GameObject.FindGameObjectWithTag("Camera2").GetComponent<Camera>();
        cam2.orthographicSize = 50;
        // The square's side is a fixed fraction of screen height: at 1080 pixels it is 345.6 and
        // offsety is 72, so the rect's top is at 1080 - 345.6 - 72 = 662.4 in GUI coordinates,
        // which count down from the top.
        size.x = Screen.height / 3.125f;
        size.y = Screen.height / 3.125f;
        offsetx = Screen.width / 21;
        offsety = Screen.height / 15;
        // pos is the centre of rect and serves as the pivot for rotating the compass image.
        pos = new Vector2(Screen.width * 0.02f + size.x / 2, Screen.height - size.y / 2 - offsety);
        rect = new Rect(Screen.width * 0.02f, Screen.height - size.y - offsety, size.x, size.y);
    }

    public void OnGUI()
    {
        if (!Inventory.InventoryOn && !GetComponent<Talk>().enabled && !GetComponent<Quests>().enabled && !GetComponent<PlayerBooks>().enabled)
        {
            float screenWidth = Screen.width;
            float screenHeight = Screen.height;
            // The viewport width is scaled by height/width so the camera area is square in pixels;
            // at 1920x1080 it is 0.29 * 1080 / 1920 ≈ 0.163.
            cam2.rect = new Rect(0.03f, 0.08f, screenHeight * 0.29f / screenWidth, 0.29f);
            GUI.depth = 1;
            GUI.DrawTexture(rect, imageMinimap);
            angle = transform.eulerAngles.y;
            // The rotation is set after the minimap is drawn, so only the compass image turns, by
            // the negated player yaw.
            GUIUtility.RotateAroundPivot(-angle, pos);
            GUI.DrawTexture(rect, image);
        }
    }

    public void DoRes()
    {
        size.x = Screen.height / 3.125f;
        size.y = Screen.height / 3.125f;
        offsetx = Screen.width / 21;
        offsety = Screen.height / 15;
        pos = new Vector2(Screen.width * 0.02f + size.x / 2, Screen.height - size.y / 2 - offsety);
        rect = new Rect(Screen.width * 0.02f, Screen.height - size.y - offsety, size.x, size.y);
    }

    public void Update()
    {
        if (cam2 == null)
        {
            target = GameObject.FindGameObjectWithTag("Camera2");
            cam2 = GameObject.FindGameObjectWithTag("Camera2").GetComponent<Camera>();
        }
        if (target)
        {
            Vector3 targetPosition = target.transform.position;
            // The camera follows the player's x and z at 600 units above and copies only the yaw,
            // leaving its pitch and roll as they were.
            targetPosition.y = transform.position.y + 600;
            targetPosition.x = transform.position.x;
            targetPosition.z = transform.position.z;
            target.transform.position = targetPosition;
            Vector3 targetAngles = target.transform.eulerAngles;
            targetAngles.y = transform.eulerAngles.y;
            target.transform.eulerAngles = targetAngles;
        }
        if (Inventory.InventoryOn)
            target.GetComponent<Camera>().enabled = false;
        else
            target.GetComponent<Camera>().enabled = true;

        if (Input.GetButtonDown("M"))
            if (close)
            {
                // M toggles between a close view (size 50) and a wide view (size 250), and close
                // records which one is active.
                cam2.orthographicSize = 250;
                close = false;
            }
            else
            {
                cam2.orthographicSize = 50;
                close = true;
            }
    }
}
