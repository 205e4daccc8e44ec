/*
 * Turns an object into a readable book. FindInfo puts a "Read" prompt in CameraFindObjects.tekst.
 * DoSomething passes control to the object's OneObject component when the MainCam's weapon type is
 * BuildingMaterial, and otherwise calls ReadBook.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Book : MonoBehaviour {
  public string bookName;
  public string bookText;

  private GameObject player;

  public void Start() {
    player = GameObject.FindGameObjectWithTag("Player");
  }

  public void FindInfo() {
    CameraFindObjects.tekst = "Read " + bookName;
  }

  public IEnumerator DoSomething() {
    if (GameObject.FindGameObjectWithTag("MainCam").GetComponent<PlayerWeapons>().WeaponType == WeaponTyper.BuildingMaterial) {
      yield return null;
      GetComponent<OneObject>().sleeping = false;
      GetComponent<OneObject>().DoSomething();
    } else
      ReadBook();
  }

  /// <summary>
  /// Needs Start to have cached the player first. It pauses only when Inventory.reading is false,
  /// then gives PlayerBooks the name and text before starting its Ready coroutine.
  /// </summary>
  public void ReadBook() {
    if (!Inventory.reading) player.BroadcastMessage("PauseInGa");

    player.GetComponent<PlayerBooks>().enabled = true;
    player.GetComponent<PlayerBooks>().bookName = bookName;
    player.GetComponent<PlayerBooks>().bookText = bookText;

    player.GetComponent<PlayerBooks>().StartCoroutine(player.GetComponent<PlayerBooks>().Ready());
  }
}
