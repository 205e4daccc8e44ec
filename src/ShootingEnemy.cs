/*
 * Drives a ranged enemy that turns toward the Player-tagged object, closes in until within
 * maxDistance and fires its Gun child at a fixed interval. Start scales health by the player's
 * average level when the colosseum game is off. It then leaves the component disabled until
 * something enables it. ApplyDamage leads to Die, which retags the body as a chest, counts the
 * kill and removes the object. The mouse handlers tint the player's crosshair.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class ShootingEnemy : MonoBehaviour
{
	private GameObject target;
	private Transform myTransform;
	private float distance;
	private Vector3 dir;
	public bool inRange;
	public int playerDistance = 50;
	private bool enter;
	private float direction;
	public bool boss;
	public string navn;
	public bool dead;
	public float Health = 100F;
	public float maxDistance;
	public float Speed;
	public float Rotation;
	public Material deadMat;
	public float damp = 6.0F;
	private float nextFire;
	public float fireRate = 2F;
	public int deadTime = 60;
	public Transform gunChild;
	public GameObject ifOnlyHeadLeft;

	public virtual void Awake()
	{
		myTransform = transform;
	}

	public virtual void  Start()
	{
		// The last direct child named Gun becomes the part that aims and fires.
		foreach ( Transform child in transform )
		{
			if ( child.name == "Gun" )
			{
				gunChild = child.transform;
			}
		}
		dead = false;
		target = GameObject.FindGameObjectWithTag("Player");
		if ( CollosseumTrigger.gameOn == false )
		{
			PlayerLevels playerScript = ((PlayerLevels)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerLevels)));
			// The average of the five levels is added to 85 percent. For example, an average of 15
			// keeps 100 health and an average of 5 gives 90.
			float levels = (PlayerLevels.runLevel + PlayerLevels.jumpLevel + PlayerLevels.rekylLevel + PlayerLevels.hipFireLevel + PlayerLevels.healthLevel) / 5;
			float levelHealth = Health * ((levels + 85) / 100);
			Health = Mathf.RoundToInt(levelHealth);
		}
		// Disabling stops FixedUpdate, so the enemy stays idle until it is enabled elsewhere.
		enabled = false;
	}

	public virtual IEnumerator OnMouseEnter()
	{
		target = GameObject.FindGameObjectWithTag("Player");
		// enter stops the tint from being applied again while the pointer stays on a live enemy.
		// Bodies tagged EnemyChest set the crosshair back to neutral.
		if ( enter == false && transform.gameObject.tag == "Enemy" )
		{
			yield return null;
			((CrossHair)target.GetComponent(typeof(CrossHair))).ChangeColor("Enemy");
			enter = true;
		}
		else
		{
			if ( transform.gameObject.tag == "EnemyChest" )
			{
				yield return null;
				((CrossHair)target.GetComponent(typeof(CrossHair))).ChangeColor("Nothing");
			}
		}
	}

	public virtual void  OnMouseExit()
	{
		enter = false;
		target = GameObject.FindGameObjectWithTag("Player");
		if ( (((CrossHair)target.GetComponent(typeof(CrossHair))) != null) )
		{
			((CrossHair)target.GetComponent(typeof(CrossHair))).ChangeColor("Nothing");
		}
	}

	public virtual void  FixedUpdate()
	{
		if ( dead == false && transform.gameObject.tag != "EnemyChest" )
		{
			Vector3 targetPosition = target.transform.position;
			targetPosition.y = transform.position.y;
			Quaternion rotation = Quaternion.LookRotation(targetPosition - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Rotation * Time.deltaTime);
			distance = Vector3.Distance(target.transform.position, transform.position);
			// Stops moving forward just inside maxDistance but keeps turning and shooting.
			if ( distance <= maxDistance - 0.2F ){}
			else
			{
				myTransform.Translate(Vector3.forward * Speed * Time.deltaTime);
			}
			if ( ((GameObject.FindGameObjectWithTag("Player")) != null) )
			{
				Quaternion rotationGun = Quaternion.LookRotation(target.transform.position - gunChild.transform.position);
				gunChild.transform.rotation = Quaternion.Slerp(gunChild.transform.rotation, rotationGun, Time.deltaTime * damp);
				// nextFire starts at zero, so the first shot comes on the first physics step and
				// then one every fireRate seconds.
				if ( nextFire <= Time.time )
				{
					((GunOnEnemy)gunChild.GetComponent(typeof(GunOnEnemy))).Shoot();
					nextFire = Time.time + fireRate;
				}
			}
		}
	}

	public virtual void  ApplyDamage(float damage)
	{
		// Each hit triples playerDistance until it reaches 100, so 50 becomes 150 after one hit.
		if ( playerDistance < 100 )
		{
			playerDistance *= 3;
		}
		Health -= damage;
		// dead is set inside Die before its first yield, so later hits do not start it again.
		if ( Health <= 0 && !dead )
		{
			((Rigidbody)GetComponent(typeof(Rigidbody))).isKinematic = false;
			StartCoroutine(Die());
		}
	}

	public virtual IEnumerator Die()
	{
		CancelInvoke();
		transform.GetChild(0).gameObject.renderer.material = deadMat;
		// The new tag stops the chase logic in FixedUpdate and makes the crosshair treat the body
		// as a chest.
		transform.gameObject.tag = "EnemyChest";
		if ( enter )
		{
			((CrossHair)target.GetComponent(typeof(CrossHair))).ChangeColor("Nothing");
		}
		Inventory.enemyKills++;
		dead = true;
		if ( boss == true && Application.loadedLevelName == "Main" )
		{
			GameObject.Find("EnemySpawn").BroadcastMessage("SpawnBoss");
		}
		transform.gameObject.rigidbody.constraints = RigidbodyConstraints.None;
		((RandomObjects)GetComponent(typeof(RandomObjects))).enabled = true;
		// With a head prefab set, the head replaces the body at once. Otherwise the corpse stays
		// for deadTime seconds.
		if ( ifOnlyHeadLeft != null )
		{
			GameObject makeHead = (GameObject)Instantiate(ifOnlyHeadLeft, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		yield return new WaitForSeconds(deadTime);
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
