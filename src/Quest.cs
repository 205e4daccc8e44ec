/*
 * Holds one quest's data; Quests saves, restores, displays and rewards it field by field.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Quest
{
	public  string questName;
	
	public  bool startQuestBool;
	
	public  string startQuestItem;
	
	public  string objekt;
	
	public  int howMany;
	
	/// <summary>
	/// True when the reward is the prefab named objectReward; false means moneyReward gold.
	/// </summary>
	public  bool @object;
	
	public  int moneyReward;
	
	public  string objectReward;
	
	public  string description;
	
	public  int curLink;
	
	public  int link;
	
	public  bool mainQuest;
	
	public  bool complete;
}
