/*
 * Switches emission and light on or off for whichever of Light, legacy ParticleEmitter and
 * ParticleSystem sit on the same object, skipping any that are absent. TurnOn and TurnOff wait one
 * frame, then apply the change.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LightOn : MonoBehaviour
{
	/// <summary>
	/// Held as object, so emit and enabled are set through Boo's runtime property setter.
	/// </summary>
	private object theLight;
	private object particle;
	public ParticleSystem particleS;

	public virtual void Awake()
	{
		theLight = (Light)GetComponent(typeof(Light));
		particle = (ParticleEmitter)GetComponent(typeof(ParticleEmitter));
		// Replaces any particleS assigned in the Inspector with this object's own component.
		particleS = (ParticleSystem)GetComponent(typeof(ParticleSystem));
	}

	public virtual IEnumerator TurnOn()
	{
		yield return null;
		if (!RuntimeServices.EqualityOperator(particle, null))
		{
			RuntimeServices.SetProperty(particle, "emit", true);
		}
		if (particleS != null)
		{
			particleS.enableEmission = true;
		}
		if (!RuntimeServices.EqualityOperator(theLight, null))
		{
			RuntimeServices.SetProperty(theLight, "enabled", true);
		}
	}

	public virtual IEnumerator TurnOff()
	{
		yield return null;
		if (!RuntimeServices.EqualityOperator(particle, null))
		{
			RuntimeServices.SetProperty(particle, "emit", false);
		}
		if (particleS != null)
		{
			particleS.enableEmission = false;
		}
		if (!RuntimeServices.EqualityOperator(theLight, null))
		{
			RuntimeServices.SetProperty(theLight, "enabled", false);
		}
	}

	public virtual void Main()
	{
	}
}
