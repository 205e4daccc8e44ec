/*
 * Drives a compressed day. Update advances timeOfDay, wraps it each cycle while counting days in
 * Inventory, and turns the Sun by the in-game hour. It hands the sunrise and sunset stretches to
 * BlendSkybox, which fades the skybox _Blend and the sun light together. MakeCloud spawns clouds
 * on a random 10–19 second timer. Awake sets defaults only when no saved time exists; otherwise
 * Load must supply the cycle length and scale sunRise and sunSet, and Save writes the matching
 * PlayerPrefs keys.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DayNight : MonoBehaviour
{
	private float second = 1f;
	private float minute;
	private float hour;
	private float day;
	private float degreeRotation;
	private float degreesPerSeconds;
	private bool sendOne;
	private TimeofDay Tod = TimeofDay.Idle;
	public float hourEarly;
	public float hourLate;
	public float temp;
	public float maxIntensity;
	public float sunRise;
	public float sunSet;
	public float skyboxBlendModifier;
	public float dayCycleInSeconds;
	public float timeOfDay;
	public Transform Sun;
	public float realTimeMin = 1f;
	public float cloudCounter;
	public int cloudRandom;
	public GameObject cloud;
	public GameObject pos;
	[NonSerialized] public static float inGameHours;

	/// <summary>
	/// With second at 1, a day is 86400 units, so degreesPerSeconds is 360 / 86400.
	/// </summary>
	public DayNight()
	{
		minute = 60 * second;
		hour = 60 * minute;
		day = 24 * hour;
		degreesPerSeconds = 360 / day;
	}

	public virtual void Awake()
	{
		Sun = GameObject.FindGameObjectWithTag("Sun").transform;
		pos = GameObject.FindGameObjectWithTag("CloudSpawn");
		StartCoroutine(MakeCloud(2));
		cloudCounter = 0f;
		cloudRandom = UnityEngine.Random.Range(10, 20);
		if (!PlayerPrefs.HasKey("TimeOfDay"))
		{
			RenderSettings.skybox.SetFloat("_Blend", 0f);
			Tod = TimeofDay.Idle;
			dayCycleInSeconds = realTimeMin * minute;
			timeOfDay = 0f;
			// Reduces to 360 / dayCycleInSeconds, e.g. 6 degrees per second for a 60-second day.
			degreeRotation = degreesPerSeconds * day / dayCycleInSeconds;
			// sunRise and sunSet arrive as fractions of the cycle and become seconds here, e.g.
			// 0.25 of 60 is 15.
			sunRise *= dayCycleInSeconds;
			sunSet *= dayCycleInSeconds;
		}
	}

	public virtual IEnumerator MakeCloud(int number)
	{
		int i = 0;
		while (i < number)
		{
			Vector3 newPos = default(Vector3);
			// Random.Range with ints excludes the max, so x runs from -500 to 999; z stays 0.
			newPos.x = UnityEngine.Random.Range(-500, 1000);
			newPos.y = UnityEngine.Random.Range(pos.transform.localPosition.y - 50, pos.transform.localPosition.y + 50);
			GameObject spawn = (GameObject)UnityEngine.Object.Instantiate(cloud, newPos, pos.transform.rotation);
			int size = UnityEngine.Random.Range(2, 10);
			Vector3 localScale = spawn.transform.localScale;
			localScale.y = size;
			spawn.transform.localScale = localScale;
			size = UnityEngine.Random.Range(100, 200);
			localScale = spawn.transform.localScale;
			localScale.x = size;
			spawn.transform.localScale = localScale;
			size = UnityEngine.Random.Range(100, 200);
			localScale = spawn.transform.localScale;
			localScale.z = size;
			spawn.transform.localScale = localScale;
			// Clouds drift along this object's forward axis at 10 to 19 units per second.
			spawn.rigidbody.velocity = transform.TransformDirection(Vector3.forward * UnityEngine.Random.Range(10, 20));
			yield return new WaitForSeconds(1f);
			i++;
		}
	}

	public virtual void Update()
	{
		cloudCounter += Time.deltaTime;
		if (cloudCounter >= cloudRandom)
		{
			StartCoroutine(MakeCloud(1));
			cloudCounter = 0f;
			cloudRandom = UnityEngine.Random.Range(10, 20);
		}
		inGameHours = timeOfDay * 24 / dayCycleInSeconds;
		// Hour 0 points the sun at 270 degrees; 6 of 24 hours adds 90, giving 360.
		Sun.eulerAngles = new Vector3(360 * (inGameHours / 24) + 270, 0f, 0f);
		timeOfDay += Time.deltaTime;
		if (timeOfDay > dayCycleInSeconds)
		{
			timeOfDay -= dayCycleInSeconds;
			Inventory.daysPassed += 1;
		}
		// The sunrise blend runs until _Blend reaches 1, and the sunset blend until it falls back
		// to 0. The early returns leave Tod at Idle only when neither applies.
		if (timeOfDay > sunRise && timeOfDay < sunSet && RenderSettings.skybox.GetFloat("_Blend") < 1)
		{
			Tod = TimeofDay.SunRise;
			BlendSkybox();
			return;
		}
		if (timeOfDay > sunSet && RenderSettings.skybox.GetFloat("_Blend") > 0)
		{
			Tod = TimeofDay.SunSet;
			BlendSkybox();
			return;
		}
		Tod = TimeofDay.Idle;
	}

	public virtual void BlendSkybox()
	{
		Light l = (Light)Sun.GetComponent(typeof(Light));
		TimeofDay current = Tod;
		if (current == TimeofDay.SunRise)
		{
			// Example: a 60-second day, sunRise 15, timeOfDay 21 and modifier 5 give 6 / 60 * 5 =
			// 0.5, so intensity is 0.25; intensity is capped at 0.5.
			temp = (timeOfDay - sunRise) / dayCycleInSeconds * skyboxBlendModifier;
			if (l.intensity < maxIntensity)
			{
				l.intensity = temp * 0.5f;
			}
			if (l.intensity > 0.5f)
			{
				l.intensity = 0.5f;
			}
		}
		else if (current == TimeofDay.SunSet)
		{
			temp = (timeOfDay - sunSet) / dayCycleInSeconds * skyboxBlendModifier;
			// Inverted so the sunset blend falls from 1 toward 0 as the night goes on; intensity
			// below 0.01 snaps to 0.
			temp = 1 - temp;
			l.intensity = temp * 0.5f;
			if (l.intensity < 0.01f)
			{
				l.intensity = 0f;
			}
		}
		RenderSettings.skybox.SetFloat("_Blend", temp);
	}

	public virtual void Save()
	{
		PlayerPrefs.SetFloat("TimeOfDay", timeOfDay);
		PlayerPrefs.SetFloat("RealTimeMin", realTimeMin);
		PlayerPrefs.SetFloat("SkyBoxTemp", temp);
		PlayerPrefs.SetFloat("SunIntensity", ((Light)GameObject.FindGameObjectWithTag("Sun").GetComponent(typeof(Light))).intensity);
	}

	public virtual void Load()
	{
		if (PlayerPrefs.HasKey("TimeOfDay"))
		{
			realTimeMin = PlayerPrefs.GetFloat("RealTimeMin");
			timeOfDay = PlayerPrefs.GetFloat("TimeOfDay");
			dayCycleInSeconds = realTimeMin * minute;
			degreeRotation = degreesPerSeconds * day / dayCycleInSeconds;
			inGameHours = timeOfDay * 24 / dayCycleInSeconds;
			sunRise *= dayCycleInSeconds;
			sunSet *= dayCycleInSeconds;
			((Light)GameObject.FindGameObjectWithTag("Sun").GetComponent(typeof(Light))).intensity = PlayerPrefs.GetFloat("SunIntensity");
			RenderSettings.skybox.SetFloat("_Blend", PlayerPrefs.GetFloat("SkyBoxTemp"));
		}
	}

	public virtual void Main()
	{
	}
}
