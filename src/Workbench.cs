/*
 * Makes an unparented workbench usable. Using it while holding building material forwards the
 * action to its OneObject after one frame. Otherwise it opens the inventory and turns on crafting.
 */
using System.Collections;
using UnityEngine;

public class Workbench : MonoBehaviour
{
    public string tekst;

    public void Start()
    {
        if (transform.parent != null)
            enabled = false;
    }

    public void FindInfo()
    {
        CameraFindObjects.tekst = tekst;
    }

    public IEnumerator DoSomething()
    {
        if (GameObject.FindGameObjectWithTag("MainCam").GetComponent<PlayerWeapons>().WeaponType == WeaponTyper.BuildingMaterial)
        {
            yield return null;
            // OneObject's sleeping flag is cleared before its DoSomething runs.
            GetComponent<OneObject>().sleeping = false;
            GetComponent<OneObject>().DoSomething();
        }
        else
        {
            // Enter crafting mode
            GameObject.FindGameObjectWithTag("Player").GetComponent<Inventory>().ToggleInventory();
            // Crafting is enabled after the inventory toggle, on the same Player object.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Crafting>().enabled = true;
        }
    }
}
