/*
 * Toggles a pair of linked levers. Each use plays either the down or the up animation on aniObj,
 * on this object's first child and on motsattSpak's first child. It also writes the new state into
 * motsattSpak's own CollosseumAni, so the two levers always agree. FindInfo publishes the prompt
 * text, and canDo blocks repeat use until the animations have had time to play.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CollosseumAni : MonoBehaviour
{
	private Transform gui;
	private Transform gameCharacter;
	public bool up;
	public GameObject aniObj;
	public GameObject motsattSpak;
	public string childDownAni;
	public string childUpAni;
	public string upAnim;
	public string downAnim;
	public string Tekst = "Enter door";
	public bool canDo = true;

	public virtual IEnumerator Start()
	{
		// Waits one frame before the tag lookups below.
		yield return null;
		gui = GameObject.FindGameObjectWithTag("AllGUI").transform;
		gameCharacter = GameObject.FindGameObjectWithTag("Player").transform;
		canDo = true;
	}

	public virtual void FindInfo()
	{
		CameraFindObjects.tekst = Tekst;
	}

	public virtual IEnumerator DoSomething()
	{
		if (canDo)
		{
			// Locks out further presses for the 1.5-second wait below.
			canDo = false;
			if (GameObject.Find("infoName") != null)
			{
				UnityEngine.Object.Destroy(GameObject.Find("infoName"));
			}
			if (up)
			{
				aniObj.animation.Play(downAnim);
				transform.GetChild(0).animation.Play(childDownAni);
				CollosseumAni otherLever = (CollosseumAni)motsattSpak.GetComponent(typeof(CollosseumAni));
				otherLever.up = false;
				motsattSpak.transform.GetChild(0).animation.Play(childDownAni);
				up = false;
			}
			else
			{
				aniObj.animation.Play(upAnim);
				transform.GetChild(0).animation.Play(childUpAni);
				CollosseumAni otherLever = (CollosseumAni)motsattSpak.GetComponent(typeof(CollosseumAni));
				otherLever.up = true;
				motsattSpak.transform.GetChild(0).animation.Play(childUpAni);
				up = true;
			}
			yield return new WaitForSeconds(1.5f);
			canDo = true;
		}
	}

	public virtual void Main()
	{
	}
}
