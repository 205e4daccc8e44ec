/*
 * Ends a running arena round from the exit lever. When down is true, DoSomething plays the up
 * animations and calls StopGame on trigger's CollosseumTrigger. It then disables the
 * CollosseumStarter on motsattSpak and this component. CollosseumStarter.GateDown later sets down
 * back to true.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CollosseumExit : MonoBehaviour
{
	private Transform gui;
	private Transform gameCharacter;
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
		CameraFindObjects.tekst = Tekst;
	}

	public virtual void DoSomething()
	{
		// Acting only while down keeps a second use from stopping the round again, because down is
		// cleared below.
		if (down)
		{
			if (GameObject.Find("infoName") != null)
			{
				UnityEngine.Object.Destroy(GameObject.Find("infoName"));
			}
			aniObj.animation.Play(upAnim);
			transform.GetChild(0).animation.Play(childUpAni);
			motsattSpak.transform.GetChild(0).animation.Play(childUpAni);
			down = false;
			CollosseumTrigger collosseumTrigger = (CollosseumTrigger)trigger.GetComponent(typeof(CollosseumTrigger));
			collosseumTrigger.StopGame();
			CollosseumStarter collosseumStarter = (CollosseumStarter)motsattSpak.GetComponent(typeof(CollosseumStarter));
			collosseumStarter.enabled = false;
			enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
