/*
 * Persists one object that asks the hosting page to start its portal API, stores the player id,
 * name and token passed back, and submits arena kill counts once that callback has run.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Kongregate : MonoBehaviour
{

	[NonSerialized]
	public static string userName = "Guest";

	public bool isKongregate;

	public int userId;

	public string gameAuthToken;

	public Kongregate() => gameAuthToken = string.Empty;

	public virtual void OnKongregateAPILoaded(string userInfoString)
	{
		isKongregate = true;
		// Expects "id|name|token"; fewer than three fields throws after isKongregate has already
		// been set true.
		string[] userInfo = userInfoString.Split("|"[0]);
		userId = UnityBuiltins.parseInt(userInfo[0]);
		userName = userInfo[1];
		gameAuthToken = userInfo[2];
	}

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		// The script calls initAPI only when the page defines kongregateUnitySupport, naming
		// KongregateAPI and OnKongregateAPILoaded as the callback target.
		Application.ExternalEval(RuntimeServices.op_Addition(RuntimeServices.op_Addition("if(typeof(kongregateUnitySupport) != 'undefined'){", " kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');"), "}"));
	}

	public virtual void AddCollosseumScore(int kills)
	{
		// Outside the portal only the log message is printed.
		if (isKongregate)
		{
			Application.ExternalCall("kongregate.stats.submit", "Arena Score", kills);
		}
		print(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Added ", kills), " to Kongregate!"));
	}

	public virtual void Main()
	{
	}
}
