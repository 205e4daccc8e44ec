/*
 * Seats the Player-tagged object in this vehicle and takes it out again. ActivateCar turns on
 * MyOwnCar, parents the player to this transform at playerPos and sets EnterCar.inCar.
 * DeactivateCar undoes this, stops the AudioSource and sets the player back on the terrain.
 */
using System.Collections;
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class CarEntrance : MonoBehaviour
{
    public string info;
    public Vector3 playerPos;

    public virtual void FindInfo()
    {
        CameraFindObjects.tekst = info;
    }

    public virtual void DoSomething()
    {
        // ActivateCar is started as a coroutine so it can pause one frame.
        StartCoroutine_Auto(ActivateCar());
    }

    public virtual IEnumerator ActivateCar()
    {
        ((MyOwnCar)GetComponent(typeof(MyOwnCar))).enabled = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<EnterCar>().ActivateCar();
        // The player is moved only on the frame after EnterCar.ActivateCar runs.
        yield return null;
        GameObject.FindGameObjectWithTag("Player").transform.parent = transform;
        // playerPos is local to this transform, so the seat moves with the car.
        GameObject.FindGameObjectWithTag("Player").transform.localPosition = playerPos;
        EnterCar.inCar = true;
    }

    public virtual void DeactivateCar()
    {
        foreach (Transform item in transform)
        {
            if (item.name == "Ratt")
            {
                // On exit, any child named Ratt gets the fixed angles 315, 0, 0.
                item.localEulerAngles = new Vector3(315, 0, 0);
            }
        }

        ((MyOwnCar)GetComponent(typeof(MyOwnCar))).enabled = false;
        ((MyOwnCar)GetComponent(typeof(MyOwnCar))).Brake();
        ((AudioSource)GetComponent(typeof(AudioSource))).Stop();
        GameObject.FindGameObjectWithTag("Player").transform.parent = null;
        // If the ground is at 40, the player is set to y 52.5 with x and z unchanged.
        var playerY = Terrain.activeTerrain.SampleHeight(GameObject.FindGameObjectWithTag("Player").transform.position) + 12.5f;
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x, playerY, GameObject.FindGameObjectWithTag("Player").transform.position.z);
        EnterCar.inCar = false;
    }

    public virtual void Main()
    {
    }
}
