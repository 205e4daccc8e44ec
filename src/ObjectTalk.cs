/*
 * Holds NPC dialogue. Question describes one line of dialogue with its answer and its shop and
 * quest flags. ObjectTalk gives its greeting and question list to the player's Talk component and
 * starts it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Question
{
	public string question;
	public string answer;
	public bool shop;
	public bool canShow;
	public bool questStart;
	public Quest quest;
	public bool questContinue;
	public int questWhen;
	public bool questEnd;
}

[Serializable]
public class ObjectTalk : MonoBehaviour
{
	public string startTekst = "Hello, stranger.";
	public Question[] Tekst;
	public UnityScript.Lang.Array tekst = new UnityScript.Lang.Array();
	public string sendTekst;
	public GameObject player;

	public virtual void Start()
	{
		// Copies the inspector array into the dynamic array that is handed to Talk.
		tekst = new UnityScript.Lang.Array((IEnumerable)Tekst);
		player = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void FindInfo()
	{
		CameraFindObjects.tekst = sendTekst;
	}

	public virtual void DoSomething()
	{
		// Pauses the game through a broadcast, and then fills Talk's static fields and origin so
		// the dialogue knows what to show and which object started it.
		player.BroadcastMessage("PauseInGa");
		((Talk)player.GetComponent(typeof(Talk))).enabled = true;
		((Talk)player.GetComponent(typeof(Talk))).StartCoroutine_Auto(((Talk)player.GetComponent(typeof(Talk))).Ready());
		Talk.startTekst = startTekst;
		Talk.tekst = tekst;
		((Talk)player.GetComponent(typeof(Talk))).origin = gameObject;
	}

	public virtual void Main()
	{
	}
}
