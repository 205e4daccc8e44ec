/*
 * Averages the frame rate over each updateInterval seconds and shows it in the attached GUIText,
 * re-centring the label when the screen width changes and blanking it while Inventory.InventoryOn
 * is set.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FramesPerSecond : MonoBehaviour
{

	public float updateInterval;

	public int screenWidth;

	private float accum;

	private int frames;

	private float timeleft;

	public FramesPerSecond() => updateInterval = 0.5f;

	public virtual void Start()
	{
		// With no GUIText the component disables itself, so Update never runs against a missing
		// guiText.
		if (!guiText)
		{
			enabled = false;
		}
		else
		{
			// Offsets of 75 and 10 pull the label left and down from the centre; on a 1024x768
			// screen it sits at (437, 374).
			Vector2 pixelOffset = guiText.pixelOffset;
			pixelOffset.x = Screen.width / 2 - 75;
			guiText.pixelOffset = pixelOffset;
			Vector2 pixelOffset2 = guiText.pixelOffset;
			pixelOffset2.y = Screen.height / 2 - 10;
			guiText.pixelOffset = pixelOffset2;
			timeleft = updateInterval;
			screenWidth = Screen.width;
		}
	}

	public virtual void Update()
	{
		// Only a width change triggers re-centring, so a resize that changes height alone keeps
		// the old vertical offset.
		if (screenWidth != Screen.width)
		{
			Vector2 pixelOffset = guiText.pixelOffset;
			pixelOffset.x = Screen.width / 2 - 75;
			guiText.pixelOffset = pixelOffset;
			Vector2 pixelOffset2 = guiText.pixelOffset;
			pixelOffset2.y = Screen.height / 2 - 10;
			guiText.pixelOffset = pixelOffset2;
			screenWidth = Screen.width;
		}
		if (!Inventory.InventoryOn)
		{
			if (Time.deltaTime == 0f) return; // a paused frame has no rate (0 / 0)
			timeleft -= Time.deltaTime;
			// Each frame adds its timeScale-weighted rate, and the average of these is shown; 25
			// frames of 0.02s at timeScale 1 show 50.00.
			accum += Time.timeScale / Time.deltaTime;
			frames++;
			if (!(timeleft > 0f))
			{
				guiText.text = RuntimeServices.op_Addition("FPS: ", (accum / frames).ToString("f2"));
				timeleft = updateInterval;
				accum = 0f;
				frames = 0;
			}
		}
		else
		{
			guiText.text = null;
		}
	}

	public virtual void Main()
	{
	}
}
