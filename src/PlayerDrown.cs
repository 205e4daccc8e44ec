/*
 * Tracks oxygen while drowning is set by WaterOn, shows it on screen and starts PlayerHealth's Die
 * coroutine once it reaches zero. WaterOff clears drowning and refills the oxygen.
 */
using UnityEngine;

public class PlayerDrown : MonoBehaviour
{
    public bool drowning;
    public object drowningObject;
    public float oksygenLevel;

    public void Start()
    {
        drowning = false;
        oksygenLevel = 100;
        UnderWater.underWater = false;
    }

    public void OnGUI()
    {
        if (drowning)
        {
            GUI.depth = 10;
            GUI.Label(new Rect(10, Screen.height / 4, 100, 25), "Oxygen: " + Mathf.Round(oksygenLevel) + "%");
        }
    }

    public void Update()
    {
        if (drowning)
        {
            // Oxygen falls by 5 per second, so a full 100 lasts 20 seconds.
            oksygenLevel -= Time.deltaTime * 5;
            if (oksygenLevel <= 0)
                GetComponent<PlayerHealth>().StartCoroutine(GetComponent<PlayerHealth>().Die());
        }
    }

    public void WaterOn()
    {
        drowning = true;
    }

    public void WaterOff()
    {
        drowning = false;
        oksygenLevel = 100;
    }
}
