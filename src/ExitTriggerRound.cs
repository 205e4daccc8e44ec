/*
 * Walking out during a round ends it through the arena trigger; walking out with no round on puts
 * the levers and the gate back as they were before the visit.
 */
using UnityEngine;

public partial class ExitTrigger : MonoBehaviour
{
	public virtual void StopGame()
	{
		CollosseumTrigger collosseumTrigger = (CollosseumTrigger)firstTrigger.GetComponent(typeof(CollosseumTrigger));
		collosseumTrigger.StopGame();
	}

	public virtual void Abort()
	{
		CollosseumStarter collosseumStarter = (CollosseumStarter)firstLever.GetComponent(typeof(CollosseumStarter));
		collosseumStarter.GateDown();
	}
}
