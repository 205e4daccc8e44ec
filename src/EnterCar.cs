/*
 * Switches the player between on-foot control and riding. ActivateCar turns off the walking,
 * object-finding, footstep and controller components and adds a capsule collider. DeactivateCar
 * reverses this, and Update calls it on E while the shared static inCar is set and the inventory
 * is closed.
 */
using UnityEngine;

public class EnterCar : MonoBehaviour
{
    [System.NonSerialized]
    public static bool inCar;

    public void Update()
    {
        if (inCar && Input.GetButtonDown("E") && !Inventory.InventoryOn)
        {
            DeactivateCar();
        }
    }

    public void ActivateCar()
    {
        // With fallStartLevel far below the player, FPSWalker's landing check (position below
        // fallStartLevel minus threshold) stays false, so a fall in progress can't cause damage.
        GetComponent<FPSWalker>().fallStartLevel = -1000;
        GetComponent<FPSWalker>().enabled = false;
        GetComponent<CameraFindObjects>().enabled = false;
        GetComponent<WalkSound>().enabled = false;
        GetComponent<CharacterController>().enabled = false;
        CapsuleCollider cap;
        cap = gameObject.AddComponent<CapsuleCollider>();
        cap.height = 2;
        if (GameObject.Find("infoName"))
            Destroy(GameObject.Find("infoName"));
    }

    public void DeactivateCar()
    {
        // transform.parent must exist, and it receives DeactivateCar before the on-foot components
        // come back.
        transform.parent.gameObject.SendMessage("DeactivateCar");
        GetComponent<MouseLook>().enabled = true;
        GetComponent<FPSWalker>().enabled = true;
        GetComponent<CameraFindObjects>().enabled = true;
        GetComponent<WalkSound>().enabled = true;
        GetComponent<CharacterController>().enabled = true;
        Destroy(GetComponent<CapsuleCollider>());
    }
}
