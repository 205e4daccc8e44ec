/*
 * Runs a turret that targets the nearest tagged object, turns toward it and fires raycast shots
 * plus a visual shell. SearchEnemies picks closest and sets inRange; Update reads both each frame
 * and calls Shoot once nextFire has passed. Taking damage sets threat, which retargets from
 * Enemy-tagged to Player-tagged objects. Health and threat persist through fixed PlayerPrefs keys,
 * loaded in Start for non-arena turrets and written by Save.
 */
using System;

using UnityEngine;

[Serializable]
public class Turret : MonoBehaviour
{
	public float damp = 6.0f;
	public float fireRate = 2f;
	public float shotSpread = 0.01f;
	public bool canDie = true;
	public GameObject bulletHole;
	
	public Transform fakeBullet;
	
	public int force = 500;
	public int damage;
	public int health = 100;
	public bool threat;
	public bool arenaTurret;
	
	public GameObject closest;
	public int maxDistance = 3000;
	
	private bool inRange;
	private Transform launch;
	private ParticleEmitter shootEffect;
	
	private bool dead;
	
	private float nextFire = 0.0f;
	
	private float vx;
	private float vy;
	private float vz;

	public virtual void Start()
	{
		// Only direct children are scanned; Launch gives the origin for the ray and shell, Shoot
		// the particle emitter.
		foreach (Transform child in transform) {
			if(child.name == "Launch")
			{
				launch = child.transform;
			}
			if(child.name == "Shoot")
			{
				shootEffect = (ParticleEmitter) child.GetComponent(typeof(ParticleEmitter));
			}
		}
		
		// Arena turrets ignore saved values and start at full health with no threat.
		if(PlayerPrefs.HasKey("TurretHealth") && !arenaTurret)
		{
			health = PlayerPrefs.GetInt("TurretHealth");
			threat = PlayerPrefsX.GetBool("TurretThreat");
			
			if(health <= 0)
			{
				dead = true;
				renderer.material.color = new Color(0.3f,0.3f,0.3f,1);
			}
			else
			{
				dead = false;
				renderer.material.color = Color.white;
			}
		}
		else
		{
			health = 100;
			dead = false;
			threat = false;
		}
	}
	
	public virtual Vector3 SprayDirection()
	{
		// Each offset is uniform in [-shotSpread, shotSpread]; with spread 0.01 and a random 0.25
		// it is 0.005. Shoot reuses these fields to tilt the shell.
		vx = (1 - 2 * UnityEngine.Random.value) * shotSpread;
		vy = (1 - 2 * UnityEngine.Random.value) * shotSpread;
		vz = 1.0f;
	
		return transform.TransformDirection(new Vector3(vx, vy, vz));
	}
	
	public virtual void ApplyDamage(System.Int32 damage)
	{
		if(canDie)
		{
			health -= damage;
			threat = true;
		
			// Threat is already set, so this search picks Player-tagged targets at once instead of
			// waiting for the next scheduled search.
			SearchEnemies();
		
			if(health <= 0)
			{
				dead = true;
				renderer.material.color = new Color(0.3f,0.3f,0.3f,1);
			}
		}
	}
	
	public virtual void Save()
	{
		PlayerPrefs.SetInt("TurretHealth", health);
		PlayerPrefsX.SetBool("TurretThreat", threat);
	}
	
	public virtual void DoSomething()
	{
		// Only a dead turret is revived, at full health with threat cleared, and it searches again
		// at once.
		if(dead)
		{
			health = 100;
			threat = false;
		
			dead = false;
			Destroy(GameObject.Find("infoName"));
			renderer.material.color = Color.white;
			SearchEnemies();
		}
	}
	
	public virtual void SearchEnemies()
	{
		// When dead or with no Player-tagged object, closest and inRange keep their previous
		// values.
		if(dead == false && GameObject.FindGameObjectWithTag("Player") != null)
		{
			GameObject[] gos = new GameObject[0];
			if (threat) 
			{
				gos = GameObject.FindGameObjectsWithTag("Player");
			}
			else
			{
				gos = GameObject.FindGameObjectsWithTag("Enemy");
			}

			closest = null;
			float distance = Mathf.Infinity;
			Vector3 position = transform.position;
		
			foreach (GameObject go in gos)
			{ 
				Vector3 diff = (go.transform.position - position);
				float curDistance = diff.sqrMagnitude; 
			
				if (curDistance < distance)
				{ 
					closest = go; 
					distance = curDistance;
				} 
			} 
		
			// Squared distance is compared with squared range; maxDistance 3000 gives a limit of
			// 9,000,000.
			if(distance < maxDistance * maxDistance && closest != null)
			{
				inRange = true;
			
			}
			else
			{
				inRange = false;
			}
		}
	}
	
	public virtual void Update()
	{
		if (inRange && dead == false)
		{
			// closest can be destroyed between searches, and a destroyed Unity object compares
			// equal to null.
			if (closest == null) { return; }
		
			Quaternion rotation = Quaternion.LookRotation(closest.transform.position - transform.position);
			// Eases toward the target; at damp 6 and 60 fps each frame covers a tenth of the
			// remaining angle.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damp);
			
			if (Time.time > nextFire) {Shoot ();}
		}
	}
	
	public virtual void Shoot()
	{
		RaycastHit hit = new RaycastHit();
		var shootDirection = SprayDirection();
	
		audio.Play();
		shootEffect.Emit();
		// With fireRate 2 the next shot comes no sooner than two seconds later.
		nextFire = Time.time + fireRate;
		
		Transform shell = (Transform) Instantiate(fakeBullet, launch.position, launch.rotation);
		shell.transform.Rotate(vx * 70, vy * 70, vz * 70);
		shell.rigidbody.AddForce(shell.transform.forward * 12000);

		if (Physics.Raycast (launch.transform.position, shootDirection, out hit, 1000))
		{
			// Player hits call RemoveHealth only for non-arena turrets; for arena turrets they
			// fall through to the normal spark.
			if(hit.collider.gameObject.tag == "Enemy")
			{
				hit.transform.BroadcastMessage("ApplyDamage", damage);
				((ParticleEmitter)(Instantiate(Resources.Load("Prefabs/GunParticles/BloodSpark"), hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal)) as GameObject).GetComponent(typeof(ParticleEmitter))).Emit();
			}
			else if(hit.collider.gameObject.tag == "Player" && !arenaTurret)
			{
				hit.transform.BroadcastMessage("RemoveHealth", damage);
			}
			else
			{
				((ParticleEmitter)(Instantiate(Resources.Load("Prefabs/GunParticles/NormalSpark"), hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal)) as GameObject).GetComponent(typeof(ParticleEmitter))).Emit();
			}
			
			// Any hit rigidbody is pushed along the shot; a bullet hole appears only on
			// Geometry-tagged hits without one.
			if (hit.rigidbody) 
			{
				hit.rigidbody.AddForceAtPosition(force * shootDirection, hit.point);
			}
			else
			{
				if (hit.transform.tag == "Geometry") {
					Quaternion newRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
					GameObject bulletHoleEffect = Instantiate(bulletHole, hit.point, newRotation) as GameObject;
				}
			}
		}
	}
	
	public virtual void FindInfo()
	{
		if(dead)
		{
			CameraFindObjects.tekst = "Repair";
		}
		else
		{
			CameraFindObjects.tekst = string.Empty;
		}
	}
	
	public virtual void Main()
	{
		// Runs SearchEnemies at once and then every second.
		InvokeRepeating("SearchEnemies", 0, 1);
	}
}
