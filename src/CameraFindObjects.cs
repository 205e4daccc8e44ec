/*
 * Drives the look-and-use prompt. Each frame a 7-unit ray from the MainCam checks the tag of what
 * it hits. For a usable tag it sends FindInfo up the hierarchy to fill the static tekst, shows
 * that text once as a centred infoName label, and sends DoSomething when E is pressed. Looking at
 * anything else, or at nothing, removes the label.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class CameraFindObjects : MonoBehaviour
{
	/// <summary>
	/// Records that the label exists, so the label is built only once per look.
	/// </summary>
	[NonSerialized]
	public static bool tekstTrue;
	public Transform mainCam;
	public Inventory inventory;
	[NonSerialized]
	public static string tekst;
	
	static CameraFindObjects ()
	{
	}
	public virtual void Start ()
	{
		inventory = (GetComponent(typeof(Inventory)) as Inventory);
		mainCam = GameObject.FindGameObjectWithTag("MainCam").transform;
	}
	public virtual void Update ()
	{
		RaycastHit hit;
		Ray ray = new Ray(mainCam.position, mainCam.forward);
		// The label is cleared here only when pause and inventory are both on.
		if (Pausee.PauseOn && Inventory.InventoryOn && GameObject.Find("infoName") != null)
			UnityEngine.Object.Destroy(GameObject.Find("infoName"));
		if (Physics.Raycast(ray, out hit, 7))
		{
			if ((hit.transform.tag == "Item" || hit.transform.tag == "Door" || hit.transform.tag == "EnemyChest" || hit.transform.tag == "Boat" || hit.transform.tag == "Gun" || hit.transform.tag == "Chest" || hit.transform.tag == "Shop" || hit.transform.tag == "Talk" || hit.transform.tag == "Car" || hit.transform.tag == "Turret" || hit.transform.tag == "Workbench") && !(Pausee.PauseOn) && !(Inventory.InventoryOn))
			{
				hit.transform.SendMessageUpwards("FindInfo");
				// The label copies tekst when it is built, so later FindInfo changes appear only
				// after it is rebuilt.
				if (tekstTrue == false && !(Pausee.PauseOn) && !(Inventory.InventoryOn))
				{
					CreateInfoName();
					tekstTrue = true;
				}
				if (Input.GetButtonDown("E") && !(Pausee.PauseOn) && !(Inventory.InventoryOn) && !(GetComponent(typeof(Talk)) as Talk).enabled && !(GetComponent(typeof(Quests)) as Quests).enabled && !(GetComponent(typeof(PlayerBooks)) as PlayerBooks).enabled)
					hit.transform.SendMessageUpwards("DoSomething");
			}
			else
			{
				tekstTrue = false;
				if (GameObject.Find("infoName") != null)
					UnityEngine.Object.Destroy(GameObject.Find("infoName"));
			}
		}
		else if (GameObject.Find("infoName") != null)
		{
			UnityEngine.Object.Destroy(GameObject.Find("infoName"));
			tekstTrue = false;
		}
	}
	
	public virtual void CreateInfoName ()
	{
		// For a GUIText, position (0.5, 0.5) is the viewport centre, and the pixel offset lifts
		// the label 150 pixels above it.
		GameObject infoName = new GameObject("infoName");
		infoName.AddComponent(typeof(GUIText));
		(infoName.GetComponent(typeof(GUIText)) as GUIText).text = tekst;
		infoName.transform.position = new Vector3(0.5f, 0.5f, 0);
		(infoName.GetComponent(typeof(GUIText)) as GUIText).alignment = TextAlignment.Center;
		(infoName.GetComponent(typeof(GUIText)) as GUIText).anchor = TextAnchor.LowerCenter;
		(infoName.GetComponent(typeof(GUIText)) as GUIText).fontSize = 22;
		(infoName.GetComponent(typeof(GUIText)) as GUIText).pixelOffset = new Vector2(0, 150);
	}
}
