using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class WalkSound : MonoBehaviour
{
	public AudioClip[] grass; // The Grass-type footsteps
	
	public float audioStepLengthWalk = 0.45f; // The distance the player travels between footsteps for walking
	
	public float audioVolumeWalk = 0.4f; // The volume of the footsteps for walking
	
	public float minWalkSpeed = 6f; // Min value of the walking speed 
	
	public float maxWalkSpeed = 10f; // Max value of the walking speed
	
	private bool step = true; // Whether it is time for a footstep to occur
	
	private CharacterController controller; // Automatically set reference to the character controller
	private FPSWalker fpsWalker; // Automatically set reference to your FPSWalker script
	
	public void Start()
	{
		// Set controller to reference the Character Controller
		controller = GetComponent<CharacterController>();
		
		// Set fpsWalker to reference FPSWalker.js
		fpsWalker = GetComponent<FPSWalker>();
		
		// Set the minWalkSpeed float to be FPSWalker.js's walkSpeed float
		StartCoroutine(WalkSpeed());
	}
	
	public IEnumerator WalkSpeed()
	{
		yield return null;
		// Set the minWalkSpeed float to be FPSWalker.js's walkSpeed float
		minWalkSpeed = fpsWalker.walkSpeed;
		maxWalkSpeed = (minWalkSpeed * 1.5f);
	}
	
	public void Update()
	{
		if (fpsWalker.grounded)
			if (controller.velocity.magnitude < maxWalkSpeed)
				if (controller.velocity.magnitude > minWalkSpeed)
					if (step == true)
						StartCoroutine(Walk());
	}
	
	public IEnumerator Walk()
	{
		// Set step to false since the process of walking has begun
		step = false;
		int rand = Random.Range(0, grass.Length);
		audio.clip = grass[rand];
		audio.volume = audioVolumeWalk;
		audio.Play();
		// Wait for the specified interval that I set, and then allow another walking sound
		yield return new WaitForSeconds(audioStepLengthWalk);
		step = true;
	}
}
