/*
 * Runs a full-screen chat window that offers a filtered list of question buttons, shows the picked
 * question and answer, and starts, advances or finishes the player's quests. Ready rebuilds the
 * visible list tekst2 from the static tekst using the player's quest state and the inventory, then
 * sets canQuit. Until canQuit is set, clicks and the E key are ignored. TalkWindow draws tekst2
 * and, after a quest change, starts Ready again to refresh it. Avslutt clears the list and text
 * and disables the component.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class Talk : MonoBehaviour
{
	public Texture2D backGround;
	public GUISkin skin;
	[System.NonSerialized]
	public static string startTekst;
	[System.NonSerialized]
	public static UnityScript.Lang.Array tekst = new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static UnityScript.Lang.Array tekst2 = new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static bool showChat;
	public GameObject origin;
	private int offset;
	private dynamic Player;
	private bool canQuit;
	private string currentQuestion;
	private string currentAnswer = string.Empty;
	private int TalkID = 5;
	private Rect TalkRect;
	
	public virtual void Start()
	{
		// The margin is a fortieth of the screen width. For example, at 800x600 the offset is 20,
		// giving a window of 760x560 at (20,20).
		offset = Screen.width / 40;
		TalkRect = new Rect(offset, offset, Screen.width - (offset * 2), Screen.height - (offset * 2));
		// Player is held as dynamic, so members such as quests and QuestFinish are resolved at run
		// time.
		Player = GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Quests));
	}
	
	public virtual void OnGUI()
	{
		GUI.depth = 1;
		GUI.DrawTexture(TalkRect, backGround);
		// GUI.Window returns the rect after any dragging, so it is stored back for the next frame.
		TalkRect = GUI.Window(TalkID, TalkRect, TalkWindow, "Chat", "box");
		if (Input.GetButtonDown("E") && canQuit)
		{
			StartCoroutine_Auto(Avslutt());
		}
	}
	
	public virtual void DoRes()
	{
		offset = Screen.width / 40;
		TalkRect = new Rect(offset, offset, Screen.width - (offset * 2), Screen.height - (offset * 2));
	}
	
	public virtual IEnumerator Avslutt()
	{
		// StartCoroutine runs this part at once; the clearing below waits one frame, so a click
		// loop in TalkWindow that is still iterating tekst2 does not see it emptied.
		SendMessage("UnPauseInGa");
		yield return null;
		((System.Collections.CollectionBase)tekst2).Clear();
		startTekst = string.Empty;
		currentQuestion = string.Empty;
		currentAnswer = string.Empty;
		canQuit = false;
		enabled = false;
	}
	
	public virtual IEnumerator GiveItem(string item)
	{
		// Loads the prefab at "Prefabs/" plus the item name, then waits one frame before calling
		// DoSomething on it.
		GameObject reward = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + item));
		yield return null;
		((OneObject)reward.GetComponent(typeof(OneObject))).DoSomething();
	}
	
	public virtual void TalkWindow(int id)
	{
		GUI.Box(new Rect(offset * 1.5f, offset * 1.5f, Screen.width - (offset * 5), (Screen.height - offset) / 2), "Answer");
		if (GUI.Button(new Rect(1, 1, 50, 20), "Close"))
		{
			StartCoroutine_Auto(Avslutt());
		}
		GUI.Label(new Rect(offset * 1.5f, offset * 2.5f, Screen.width - (offset * 5), offset * 2), currentQuestion);
		GUI.Label(new Rect(offset * 1.5f, offset * 4.5f, Screen.width - (offset * 5), (Screen.height / 2) - (offset * 3)), currentAnswer);
		for (int i = 0; i < tekst2.length; i++)
		{
			dynamic entry = tekst2[i];
			// Through short-circuiting, the button is drawn only for entries with canShow set, and
			// a click counts only once canQuit is true.
			if (entry.canShow && GUI.Button(new Rect(offset * 1.5f, (Screen.height / 2) + offset + (i * offset * 1.5f), Screen.width - (offset * 5), offset * 1.25f), entry.question) && canQuit)
			{
				if (entry.shop)
				{
					// A shop entry closes the chat and hands off to the ShopSomething component on
					// origin.
					StartCoroutine_Auto(Avslutt());
					((ShopObject)origin.GetComponent(typeof(ShopObject))).ShopSomething();
				}
				else
				{
					currentQuestion = (string)entry.question;
					currentAnswer = (string)entry.answer;
					if (entry.questStart)
					{
						// The break ends the loop because Ready will rebuild tekst2 on the next
						// frame.
						Player.quests.Add(entry.quest);
						if (entry.quest.startQuestBool == true)
						{
							StartCoroutine_Auto(GiveItem((string)entry.quest.startQuestItem));
						}
						StartCoroutine_Auto(Ready());
						break;
					}
					if (entry.questContinue)
					{
						// Only the first quest with a matching name moves one link forward. With
						// no match, control falls through to the questEnd check.
						for (int j = 0; j < Player.quests.length; j++)
						{
							if (Player.quests[j].questName == entry.quest.questName)
							{
								Player.quests[j].curLink = Player.quests[j].curLink + 1;
								StartCoroutine_Auto(Ready());
								return;
							}
						}
					}
					if (entry.questEnd)
					{
						for (int k = 0; k < Player.quests.length; k++)
						{
							if (Player.quests[k].questName == entry.quest.questName)
							{
								if (Player.quests[k].mainQuest)
								{
									// A main quest spawns the Boat prefab at the BoatSpawn
									// object's position and rotation.
									Object.Instantiate(Resources.Load("Prefabs/Boat"), GameObject.Find("BoatSpawn").transform.position, GameObject.Find("BoatSpawn").transform.rotation);
									Player.StartCoroutine_Auto(Player.QuestFinish(entry.quest.questName));
									StartCoroutine_Auto(Ready());
								}
								else if (Player.quests[k].howMany == 0)
								{
									print ("?");
									Player.StartCoroutine_Auto(Player.QuestFinish(entry.quest.questName));
									StartCoroutine_Auto(Ready());
									return;
								}
								else
								{
									print ("!");
									// Takes howMany stacks from the first inventory item named
									// objekt that has enough, and removes the item when it reaches
									// zero. If no item has enough, nothing changes and Ready is
									// not started.
									for (int l = 0; l < Inventory.InvItems.length; l++)
									{
										dynamic invItem = Inventory.InvItems[l];
										if (invItem.name == Player.quests[k].objekt && invItem.stacks >= Player.quests[k].howMany)
										{
											invItem.stacks = invItem.stacks - Player.quests[k].howMany;
											if (invItem.stacks == 0)
											{
												((System.Collections.CollectionBase)Inventory.InvItems).RemoveAt(l);
											}
											Player.StartCoroutine_Auto(Player.QuestFinish(entry.quest.questName));
											StartCoroutine_Auto(Ready());
											return;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	public virtual IEnumerator Ready()
	{
		yield return null;
		((System.Collections.CollectionBase)tekst2).Clear();
		canQuit = true;
		int cnt = 0;
		while (cnt < tekst.length)
		{
			dynamic entry = tekst[cnt];
			entry.canShow = false;
			if (entry.questEnd)
			{
				for (int i = 0; i < Player.quests.length; i++)
				{
					// These branches apply only to a matching, incomplete quest with curLink equal
					// to link. The branches split into non-main with no item needed, main, and
					// non-main needing items.
					if (Player.quests[i].questName == entry.quest.questName && !Player.quests[i].complete && Player.quests[i].curLink == Player.quests[i].link && Player.quests[i].howMany == 0 && !Player.quests[i].mainQuest)
					{
						entry.canShow = true;
					}
					else if (Player.quests[i].questName == entry.quest.questName && !Player.quests[i].complete && Player.quests[i].curLink == Player.quests[i].link && Player.quests[i].howMany == 0 && Player.quests[i].mainQuest)
					{
						((Quests)GetComponent(typeof(Quests))).CheckCompletedQuests();
						// A main-quest ending is shown only when completedQuests on this object's
						// Quests equals 13.
						if (((Quests)GetComponent(typeof(Quests))).completedQuests == 13)
						{
							entry.canShow = true;
						}
					}
					else if (Player.quests[i].questName == entry.quest.questName && !Player.quests[i].complete && Player.quests[i].curLink == Player.quests[i].link && Player.quests[i].howMany > 0 && !Player.quests[i].mainQuest)
					{
						for (int j = 0; j < Inventory.InvItems.length; j++)
						{
							dynamic invItem = Inventory.InvItems[j];
							if (invItem.name == Player.quests[i].objekt)
							{
								// A non-stackable item only has to be present; a stackable one
								// needs at least howMany stacks.
								if (!invItem.stackAble)
								{
									entry.canShow = true;
								}
								else if (invItem.stacks >= Player.quests[i].howMany)
								{
									entry.canShow = true;
								}
							}
						}
					}
				}
			}
			if (entry.questContinue)
			{
				for (int k = 0; k < Player.quests.length; k++)
				{
					// Continue entries are shown when the quest's curLink equals the entry's
					// questWhen.
					if (Player.quests[k].questName == entry.quest.questName && !Player.quests[k].complete && Player.quests[k].curLink == entry.questWhen)
					{
						entry.canShow = true;
					}
				}
			}
			if (entry.questStart)
			{
				for (int l = 0; l < Player.quests.length; l++)
				{
					if (Player.quests[l].questName == entry.quest.questName)
					{
						entry.canShow = false;
						break;
					}
					entry.canShow = true;
				}
				if (Player.quests.length == 0)
				{
					entry.canShow = true;
				}
			}
			// Entries with no quest flag are always shown.
			if (!entry.questStart && !entry.questEnd && !entry.questContinue)
			{
				entry.canShow = true;
			}
			if (entry.canShow)
			{
				tekst2.Push(entry);
			}
			cnt++;
		}
		// startTekst fills the answer only when it is empty, so an answer chosen by a click stays
		// shown after the refresh.
		if (currentAnswer == string.Empty)
		{
			currentAnswer = startTekst;
		}
	}
}
