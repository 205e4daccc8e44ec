using System.Collections;
using UnityEngine;

// This script is for the knife
// Two parts, one is the code for attacking,
// and the other is that it is not legal to attack while going in shops and such
public class Knife : MonoBehaviour {

		private float coolTime = 0.0f; //Time to wait in between attacks
		public static float Damage; //Damage the knife deals
		private float attackTimer; //Temp variable
		private Transform kamera; //Camera
		public float damage; //Damage the knife deals
		public float range; //How far away the object can be
		public float waitTime; //How long animation

		//Called on the script's start
		public void Start()
		{
			kamera = GameObject.FindWithTag("MainCam").transform;
			Damage = damage;
			coolTime = 0;
			attackTimer = GetComponent<Animation>().clip.length;
		}
		
		//Called on each update
		public void Update()
		{	
			//If the time is not at the min, count down
			if(coolTime > 0)
				coolTime -= Time.deltaTime;
			
			//If the time is going bellow the min, set it to the min
			if(coolTime < 0)
				coolTime = 0;
		
			//If the game is not paused, and the character attacks, and the time for hitting is done
			if(Input.GetButtonDown ("Fire1") && !Inventory.InventoryOn && !Pausee.PauseOn && coolTime == 0) 
			{
				//Play the animation for attacking
				animation.Play("SwordAttack");
				//Attack
				StartCoroutine(Attack());
				//Set the time back to the time we have to wait
				coolTime = attackTimer;
			}
		}
		
		//Actually attacking the enemy
		public IEnumerator Attack()
		{
			//Shoot a raycast to see if there is an object in the way
			RaycastHit hit;
			Vector3 direction = transform.TransformDirection (Vector3.forward) ;
			
			//If the raycast hits an object within "range", in the right direction, and the tag is "Enemy":
			if(Physics.Raycast (kamera.position, direction, out hit, range)  && hit.collider.gameObject.tag == "Enemy")
			{
				//Wait animationens time, and then damage the object
				yield return new WaitForSeconds(waitTime);
				hit.transform.SendMessage ("ApplyDamage" , damage) ;
			}	
		}
}
