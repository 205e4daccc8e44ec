/*
 * Holds the start lever's state and the gate-closing action. FindInfo shows the prompt only while
 * the gate is down and no round is running, and clears it otherwise. GateDown plays the down
 * animations on aniObj and both first children, then resets down on motsattSpak's CollosseumExit
 * so its DoSomething acts again. TurretWait switches the turret's Turret component off.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CollosseumStarter : MonoBehaviour
{
	private Transform gui;
	private Transform gameCharacter;
	public GameObject turret;
	public GameObject triggerExit;
	public GameObject trigger;
	public GameObject aniObj;
	public GameObject motsattSpak;
	public string childDownAni;
	public string childUpAni;
	public string upAnim;
	public string downAnim;
	public string Tekst = "Enter door";
	public bool down = true;

	public virtual IEnumerator Start()
	{
		yield return null;
		gui = GameObject.FindGameObjectWithTag("AllGUI").transform;
		gameCharacter = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public virtual void FindInfo()
	{
		if (down && !CollosseumTrigger.gameOn)
		{
			CameraFindObjects.tekst = Tekst;
		}
		else
		{
			CameraFindObjects.tekst = string.Empty;
		}
	}

	public virtual void GateDown()
	{
		down = true;
		aniObj.animation.Play(downAnim);
		transform.GetChild(0).animation.Play(childDownAni);
		motsattSpak.transform.GetChild(0).animation.Play(childDownAni);
		CollosseumExit collosseumExit = (CollosseumExit)motsattSpak.GetComponent(typeof(CollosseumExit));
		collosseumExit.down = true;
	}

	public virtual void TurretWait()
	{
		// Only the component is disabled; the turret object itself stays active.
		Turret turret = (Turret)this.turret.GetComponent(typeof(Turret));
		turret.enabled = false;
	}

	public virtual void Main()
	{
	}
}
