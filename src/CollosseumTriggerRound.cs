/*
 * The round itself: StartGame closes the gates, wakes the turret and keeps the arena topped up;
 * StopGame pays the gold OnGUI shows, reports the kills to the portal and sends the turret back
 * to waiting.
 */
using UnityEngine;

public partial class CollosseumTrigger : MonoBehaviour
{
	public virtual void StartGame()
	{
		if (!gameOn)
		{
			gameOn = true;
			canCount = true;
			startEnemies = Inventory.enemyKills;
			InvokeRepeating("SearchEnemies", 0f, 1f);
			CollosseumStarter collosseumStarter = (CollosseumStarter)gateManager.GetComponent(typeof(CollosseumStarter));
			collosseumStarter.GateDown();
			secondGate.animation.Play(collosseumStarter.downAnim);
			((Turret)turret.GetComponent(typeof(Turret))).enabled = true;
		}
	}

	public virtual void StopGame()
	{
		if (gameOn)
		{
			gameOn = false;
			canCount = false;
			CancelInvoke("SearchEnemies");
			ExitTrigger exitTrigger = (ExitTrigger)triggerExit.GetComponent(typeof(ExitTrigger));
			Inventory.money += 5 * enemiesKilled + exitTrigger.CalculateBonus();
			CollosseumStarter collosseumStarter = (CollosseumStarter)gateManager.GetComponent(typeof(CollosseumStarter));
			collosseumStarter.TurretWait();
			secondGate.animation.Play(collosseumStarter.upAnim);
			// The page calls back the object named KongregateAPI (see Kongregate.Awake).
			Kongregate kongregate = (Kongregate)GameObject.Find("KongregateAPI").GetComponent(typeof(Kongregate));
			kongregate.AddCollosseumScore(enemiesKilled);
		}
	}
}
