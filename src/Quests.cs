/*
 * Keeps the player's quest journal: a list of Quest records drawn in a scrolling "Journal" window,
 * rewarded on completion, and stored to and restored from PlayerPrefsX as parallel arrays. Load
 * appends quests built from the saved arrays, and Ready recounts finished side quests and reorders
 * the list into main, open and finished groups before it lets the J button close the journal.
 * QuestFinish finds a quest by name, hands out its money or prefab reward once, and then asks the
 * Pausee component to save. Closing runs Avslutt, which sends an unpause message and disables the
 * component so OnGUI stops drawing.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Quests : UnityEngine.MonoBehaviour
{
	private  Vector2 questWindowSlider = Vector2.zero;
	
	/// <summary>
	/// Holds Quest objects but is mostly read through dynamic property lookups by name, so renaming
	/// a Quest field breaks those lookups at runtime rather than at compile time.
	/// </summary>
	public  UnityScript.Lang.Array quests = new UnityScript.Lang.Array();
	
	public  Texture2D backGround;
	
	public  GUISkin skin;
	
	private  int QuestID = 6;
	
	private  UnityEngine.Rect QuestRect = new UnityEngine.Rect();
	
	/// <summary>
	/// Number of completed quests that are not main quests, set by CheckCompletedQuests and shown
	/// beside the main quest.
	/// </summary>
	public  int completedQuests;
	
	/// <summary>
	/// Set one frame after Ready finishes and cleared by Avslutt; the J key closes the journal only
	/// while it is true.
	/// </summary>
	private  bool canQuit;
	
	public virtual  void Start()
	{
		// The window starts 20 px from the top left and is 5% smaller than the screen in each
		// dimension, e.g. 1520 by 855 on a 1600 by 900 screen.
		QuestRect = new UnityEngine.Rect(20, 20, Screen.width - Screen.width / 20, Screen.height - Screen.height / 20);
	}
	
	public virtual  void DoRes()
	{
		QuestRect = new UnityEngine.Rect(20, 20, Screen.width - Screen.width / 20, Screen.height - Screen.height / 20);
	}
	
	public virtual  void OnGUI()
	{
		// Depth 1 draws this GUI behind scripts that use a lower depth.
		GUI.depth = 1;
		GUI.DrawTexture(QuestRect, backGround);
		QuestRect = GUI.Window(QuestID, QuestRect, new GUI.WindowFunction(QuestWindow), "Journal", "box");
		if (Input.GetButtonDown("J") && canQuit)
		{
			StartCoroutine_Auto(Avslutt());
		}
	}
	
	public virtual  IEnumerator Avslutt()
	{
		// After sending UnPauseInGa it waits one frame, then clears canQuit and disables the
		// component, which stops OnGUI.
		gameObject.SendMessage("UnPauseInGa");
		yield return null;
		canQuit = false;
		enabled = false;
	}
	
	public virtual  void QuestWindow(int id)
	{
		if (GUI.Button(new UnityEngine.Rect(1, 1, 50, 20), "Close"))
		{
			StartCoroutine_Auto(Avslutt());
		}
		if (!RuntimeServices.EqualityOperator(quests, null))
		{
			// The content height is 5 plus 120 px per quest, matching the 120 px entry height used
			// in the loop below.
			questWindowSlider = GUI.BeginScrollView(new UnityEngine.Rect(Screen.width / 40, 20, Screen.width - Screen.width / 10, Screen.height - Screen.height / 10), questWindowSlider, new UnityEngine.Rect(0, 0, Screen.width - Screen.width / 5, 5 + 120 * quests.Count));
			for (int i = 0; i < quests.Count; ++i)
			{
				// Each entry is a 120 px block; with i = 2 its box starts at y 240, the reward
				// line at 260, the description at 290 and the status at 335.
				UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(GUI), "Box", new object[]{new UnityEngine.Rect(Screen.width / 26.66f, i * 120, Screen.width / 1.21f, 120), Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "questName")}, typeof(MonoBehaviour));
				// Side quests without an object reward show gold, main quests show the boat text,
				// and the rest show the objectReward name.
				if (!RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "object")) && !RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "mainQuest")))
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[]{new UnityEngine.Rect(Screen.width / 25, 20 + i * 120, 660, 25), "Reward: "+Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "moneyReward")+" gold coins"}, typeof(MonoBehaviour));
				}
				else if (RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "mainQuest")))
				{
					GUI.Label(new UnityEngine.Rect(Screen.width / 25, 20 + i * 120, 660, 25), "Reward: Boat");
				}
				else
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[]{new UnityEngine.Rect(Screen.width / 25, 20 + i * 120, 660, 25), "Reward: "+Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "objectReward")}, typeof(MonoBehaviour));
				}
				UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[]{new UnityEngine.Rect(Screen.width / 25, 50 + i * 120, 660, 50), "Description: "+Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "description")}, typeof(MonoBehaviour));
				if (RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "complete")))
				{
					// contentColor is reset to white after each status so later labels are not
					// tinted.
					GUI.contentColor = Color.green;
					GUI.Label(new UnityEngine.Rect(Screen.width / 25, 95 + i * 120, 660, 25), "Status: Complete");
					GUI.contentColor = Color.white;
				}
				else
				{
					GUI.contentColor = Color.red;
					GUI.Label(new UnityEngine.Rect(Screen.width / 25, 95 + i * 120, 660, 25), "Status: In progress");
					GUI.contentColor = Color.white;
				}
				if (RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "mainQuest")))
				{
					// completedQuests comes from CheckCompletedQuests, so it is only current after
					// Ready or a direct call.
					GUI.Label(new UnityEngine.Rect(Screen.width / 25 + 120, 95 + i * 120, 660, 25), "Quests completed: "+completedQuests+"/13");
				}
			}
			GUI.EndScrollView();
		}
	}
	
	public virtual  IEnumerator QuestFinish(string questName)
	{
		Debug.Log(questName+": Finished!");
		// The loop does not stop at the first match, so with duplicate names the last matching
		// quest wins.
		Quest cQuest = null;
		for (int i = 0; i < quests.Count; ++i)
		{
			if (RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "questName"), questName))
			{
				cQuest = ((Quest)(RuntimeServices.Coerce(quests[i], typeof(Quest))));
			}
		}
		// The reward is given only once; a quest already marked complete skips straight to the
		// save that follows.
		if (!cQuest.complete)
		{
			if (!cQuest.@object)
			{
				// Money is added to the static Inventory.money, not to an Inventory instance.
				Inventory.money += cQuest.moneyReward;
			}
			else
			{
				// The prefab path is "Prefabs/" plus objectReward, loaded from a Resources folder;
				// the yield waits a frame before DoSomething is called on its OneObject component.
				GameObject reward = ((GameObject)(UnityEngine.Object.Instantiate(Resources.Load("Prefabs/"+cQuest.objectReward))));
				yield return null;
				((OneObject)(reward.GetComponent(typeof(OneObject)))).DoSomething();
			}
			// complete is set before the save starts, so the saved status includes this quest.
			cQuest.complete = true;
		}
		((Pausee)(GetComponent(typeof(Pausee)))).StartCoroutine_Auto(((Pausee)(GetComponent(typeof(Pausee)))).SaveThis());
	}
	
	public virtual  void CheckCompletedQuests()
	{
		// Counts only complete side quests; main quests are left out.
		completedQuests = 0;
		Quest quest;
		IEnumerator enumerator = quests.GetEnumerator();
		while (enumerator.MoveNext())
		{
			quest = ((Quest)(RuntimeServices.Coerce(enumerator.Current, typeof(Quest))));
			if (quest.complete && !quest.mainQuest)
			{
				completedQuests++;
			}
		}
	}
	
	public virtual  IEnumerator Ready()
	{
		CheckCompletedQuests();
		// Builds a new list in three passes: main quests, then unfinished side quests, then
		// finished side quests, each pass keeping the original relative order. E.g. [side done,
		// main, side open] becomes [main, side open, side done].
		UnityScript.Lang.Array sortedQuests = new UnityScript.Lang.Array();
		for (int i = 0; i < quests.Count; ++i)
		{
			if (RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "mainQuest")))
			{
				sortedQuests.Add(quests[i]);
			}
		}
		for (int i = 0; i < quests.Count; ++i)
		{
			if (!RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "complete")) && !RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "mainQuest")))
			{
				sortedQuests.Add(quests[i]);
			}
		}
		for (int i = 0; i < quests.Count; ++i)
		{
			if (RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "complete")) && !RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "mainQuest")))
			{
				sortedQuests.Add(quests[i]);
			}
		}
		quests = sortedQuests;
		// canQuit becomes true one frame after the reorder, so J cannot close the journal in the
		// frame Ready started.
		yield return null;
		canQuit = true;
	}
	
	public virtual  void Save()
	{
		// Each field goes to its own PlayerPrefsX key as an array indexed by quest position, so
		// Load can rebuild quest i from element i of every array.
		string[] qName = new string[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			qName[i] = ((string)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "questName"), typeof(string))));
		}
		// An empty array is not written, so with no quests any arrays saved earlier stay in
		// PlayerPrefs.
		if (qName.Length != 0 && !PlayerPrefsX.SetStringArray("QuestNames", qName))
		{
			Debug.Log("Can't save name!");
		}
		bool[] qStartBool = new bool[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			qStartBool[i] = RuntimeServices.UnboxBoolean(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "startQuestBool"));
		}
		if (qStartBool.Length != 0 && !PlayerPrefsX.SetBoolArray("StartQuestBool", qStartBool))
		{
			Debug.Log("Can't save name!");
		}
		string[] qItemStartName = new string[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			qItemStartName[i] = ((string)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "startQuestItem"), typeof(string))));
		}
		if (qItemStartName.Length != 0 && !PlayerPrefsX.SetStringArray("StartQuestItemNames", qItemStartName))
		{
			Debug.Log("Can't save name!");
		}
		int[] objectCount = new int[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			objectCount[i] = RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "howMany"));
		}
		if (objectCount.Length != 0 && !PlayerPrefsX.SetIntArray("HowMany", objectCount))
		{
			Debug.Log("Can't save name!");
		}
		string[] questObject = new string[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			questObject[i] = ((string)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "objekt"), typeof(string))));
		}
		if (questObject.Length != 0 && !PlayerPrefsX.SetStringArray("Objekter", questObject))
		{
			Debug.Log("Can't save name!");
		}
		bool[] isObject = new bool[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			isObject[i] = RuntimeServices.UnboxBoolean(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "object"));
		}
		if (isObject.Length != 0 && !PlayerPrefsX.SetBoolArray("QuestObject", isObject))
		{
			Debug.Log("Can't save name!");
		}
		int[] questReward = new int[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			questReward[i] = RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "moneyReward"));
		}
		if (questReward.Length != 0 && !PlayerPrefsX.SetIntArray("QuestRewards", questReward))
		{
			Debug.Log("Can't save name!");
		}
		string[] questObjectName = new string[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			questObjectName[i] = ((string)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "objectReward"), typeof(string))));
		}
		if (questObjectName.Length != 0 && !PlayerPrefsX.SetStringArray("QuestObjectReward", questObjectName))
		{
			Debug.Log("Can't save name!");
		}
		string[] questDesc = new string[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			questDesc[i] = ((string)(RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "description"), typeof(string))));
		}
		if (questDesc.Length != 0 && !PlayerPrefsX.SetStringArray("QuestDescriptions", questDesc))
		{
			Debug.Log("Can't save name!");
		}
		int[] currentLink = new int[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			currentLink[i] = RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "curLink"));
		}
		if (currentLink.Length != 0 && !PlayerPrefsX.SetIntArray("QuestCurLink", currentLink))
		{
			Debug.Log("Can't save name!");
		}
		int[] maxLink = new int[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			maxLink[i] = RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "link"));
		}
		if (maxLink.Length != 0 && !PlayerPrefsX.SetIntArray("QuestLink", maxLink))
		{
			Debug.Log("Can't save name!");
		}
		bool[] isMain = new bool[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			isMain[i] = RuntimeServices.UnboxBoolean(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "mainQuest"));
		}
		if (isMain.Length != 0 && !PlayerPrefsX.SetBoolArray("MainQuest", isMain))
		{
			Debug.Log("Can't save name!");
		}
		bool[] questStatus = new bool[quests.Count];
		for (int i = 0; i < quests.Count; ++i)
		{
			questStatus[i] = RuntimeServices.UnboxBoolean(Boo.Lang.Runtime.RuntimeServices.GetProperty(quests[i], "complete"));
		}
		if (questStatus.Length != 0 && !PlayerPrefsX.SetBoolArray("QuestCompleted", questStatus))
		{
			Debug.Log("Can't save name!");
		}
	}
	
	public virtual  void Load()
	{
		// Reads the same 13 keys Save writes; every array except MainQuest must be at least as
		// long as QuestNames, since each is indexed by the same i.
		string[] qName = PlayerPrefsX.GetStringArray("QuestNames");
		bool[] qStartBool = PlayerPrefsX.GetBoolArray("StartQuestBool");
		string[] qItemStartName = PlayerPrefsX.GetStringArray("StartQuestItemNames");
		string[] questObject = PlayerPrefsX.GetStringArray("Objekter");
		int[] objectCount = PlayerPrefsX.GetIntArray("HowMany");
		bool[] isObject = PlayerPrefsX.GetBoolArray("QuestObject");
		int[] questReward = PlayerPrefsX.GetIntArray("QuestRewards");
		string[] questObjectName = PlayerPrefsX.GetStringArray("QuestObjectReward");
		string[] questDesc = PlayerPrefsX.GetStringArray("QuestDescriptions");
		int[] currentLink = PlayerPrefsX.GetIntArray("QuestCurLink");
		int[] maxLink = PlayerPrefsX.GetIntArray("QuestLink");
		bool[] isMain = PlayerPrefsX.GetBoolArray("MainQuest");
		bool[] questStatus = PlayerPrefsX.GetBoolArray("QuestCompleted");
		for (int i = 0; i < qName.Length; ++i)
		{
			Quest quest = new Quest();
			quest.questName = qName[i];
			if (!RuntimeServices.EqualityOperator(quest.startQuestBool, null))
			{
				quest.startQuestBool = qStartBool[i];
				quest.startQuestItem = qItemStartName[i];
			}
			quest.objekt = questObject[i];
			quest.howMany = objectCount[i];
			quest.@object = isObject[i];
			quest.moneyReward = questReward[i];
			quest.objectReward = questObjectName[i];
			quest.description = questDesc[i];
			quest.curLink = currentLink[i];
			quest.link = maxLink[i];
			// With an empty MainQuest array every loaded quest becomes a side quest.
			if (isMain.Length > 0)
			{
				quest.mainQuest = isMain[i];
			}
			else
			{
				quest.mainQuest = false;
			}
			quest.complete = questStatus[i];
			if (quest.mainQuest && quest.complete)
			{
				// A completed main quest spawns the Boat prefab at the position and rotation of
				// the scene object named BoatSpawn.
				UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Boat"), GameObject.Find("BoatSpawn").transform.position, GameObject.Find("BoatSpawn").transform.rotation);
			}
			// Quests are appended, so loading into a non-empty list keeps the quests already
			// there.
			quests.Add(quest);
		}
	}
	
	public virtual  void Main()
	{
	}
}
