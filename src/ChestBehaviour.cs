/*
 * Drives one chest on the road. A SetUp method places it and sets up its rigidbody, then calls
 * Active, which may throw the chest away at once by chance. Each frame, Update removes chests left
 * behind, starts crane and drum falls, or nudges other chests' speed. Contact with a Car-layer
 * collider runs Switch, which applies the chest's effect to the player. DischargeChest returns
 * pooled chests to ChestManager and destroys the others.
 */
using UnityEngine;
using System.Collections;

public class ChestBehaviour : MonoBehaviour
{
	private bool detached = false;
	/// <summary>
	/// Shares the world's random generator rather than seeding its own.
	/// </summary>
	private System.Random _rand = WorldManager.rand;

	public ChestType chestType;

	public float speedCoefficient = 0.8f;
	public int lane;
	/// <summary>
	/// Static, so crane mode is shared by every chest at once.
	/// </summary>
	public static bool _crane;
	/// <summary>
	/// Takes the value of crane at activation, so a later change of crane does not affect chests
	/// already placed.
	/// </summary>
	private bool _cranechestWillFall = false;
	public bool listOwner = false;

	public static bool crane
	{
		get{return _crane;}
		set{_crane = value;}
	}

	/// <summary>
	/// Randomly culls some freshly placed chests. Damage chests in endless level 0 are removed half
	/// the time. Of those kept, a further 20% go when fewer than 6 games have been played, which
	/// leaves 0.5 × 0.8 = 40% for new players. In level 2, 30% are removed.
	/// </summary>
	public void Active()
	{
		_cranechestWillFall = crane;

		if (chestType == ChestType.damage)
		{
			if (LevelsManager.currentEndlessLevelId == 0)
			{
				if (UnityEngine.Random.value < 0.5f)
				{
					DischargeChest();
					return;
				}
				else
				{
					if (GameSettings.totalGames < 6 && UnityEngine.Random.value < 0.2f)
					{
						DischargeChest();
						return;
					}
				}
			}
			else if (LevelsManager.currentEndlessLevelId == 2)
			{
				if (UnityEngine.Random.value < 0.3f)
				{
					DischargeChest();
					return;
				}
			}
		}
		
		// Crane and drum chests survive only in crane mode, and then only 20% of the time.
		if (chestType == ChestType.damage_crane || chestType == ChestType.drum)
		{
			if (!crane)
			{
				DischargeChest();
				return;
			}
			else
			{
				if (UnityEngine.Random.value < 0.8f)
				{
					DischargeChest();
					return;
				}
			}
		}
		
		// Health chests appear only when the player has no stored health, and then 60% of the
		// time.
		if (chestType == ChestType.health)
		{
			if (GameSettings.health > 0)
			{
				DischargeChest();
			}
			else
			{
				if (UnityEngine.Random.value < 0.4f)
				{
					DischargeChest();
				}
			}
		}
	}	
	
	void Update()
	{
		// Discharges any chest more than 45 units behind the player.
		if (transform.position.z < PlayerManager.instance.player.transform.position.z - 45f)
		{
			DischargeChest();
		}
		
		switch(chestType)
		{
		case ChestType.damage_crane:
			if (!detached && _cranechestWillFall)
			{
				// Releases the crane chest once it is nearer than Speed × 1.25 ahead of the
				// player. For example, at Speed 40 that is 50 units. The detached flag keeps the
				// coroutine from starting twice.
				if (transform.position.z < PlayerManager.instance.player.transform.position.z + PlayerManager.instance.Speed * 1.25f)
				{
					
					detached = true;
					
					// DischargeChest above may already have deactivated the object this frame, and
					// a coroutine cannot start on an inactive object.
					if (gameObject.activeSelf)
						StartCoroutine(DetachChest());
				}
			}
			break;
		case ChestType.drum:
			if (!detached)
			{
				// Drums drop on the first frame after activation when crane mode was on.
				if (_cranechestWillFall)
				{
					detached = true;
					
					if (gameObject.activeSelf)
					{
						StartCoroutine(DetachChest());
					}
				}
			}
			break;
		default:
			//Rigidbody velocity correction
			
			Vector3 baffVelocity = new Vector3();
			switch (lane)
			{			
				case 2:   
				// Pushes the chest's forward speed towards the player's Speed. The force shrinks
				// as the gap closes.
				baffVelocity = Vector3.forward * (PlayerManager.instance.Speed - rigidbody.velocity.z) * MobManager.instance.northVelocityMultipler;          
				break;
				
				case 3:                                             
				baffVelocity = Vector3.forward * (PlayerManager.instance.Speed - rigidbody.velocity.z) * (MobManager.instance.slowLaneMultipler * MobManager.instance.northVelocityMultipler);          
				break;	
								
				case -1:                                              
				// Lane -1 gets no correction.
				baffVelocity = Vector3.zero;
				break;
				
				default:                          
				// Lanes 0, 1 and others aim at a combined speed of 250 against the player's body
				// velocity. GenerateChests sets lane 0.
				baffVelocity = Vector3.forward * (250f - PlayerManager.instance.player.rigidbody.velocity.z - rigidbody.velocity.z);
				break;
			}
			if (GetComponent<Rigidbody>() != null)
			{
				rigidbody.AddForce(baffVelocity * speedCoefficient, ForceMode.Acceleration);
			}
			break;			
		}		
	}
	
	/// <summary>
	/// Waits at least the delay (0.5 s, or 0 for drums) and until no mobs remain. It then frees the
	/// rigidbody and turns gravity on so the chest falls.
	/// </summary>
	System.Collections.IEnumerator DetachChest()
	{
		float starttime = Time.time;
		Vector3 randomvect = Random.onUnitSphere;
		float delay = 0.5f;

		if (chestType == ChestType.drum) delay = 0f;
		
		while (Time.time < starttime + delay || MobManager.instance.mobCount > 0)
		{
			yield return new WaitForFixedUpdate();
		}
		
		rigidbody.constraints = RigidbodyConstraints.None;
		rigidbody.useGravity = true;
		
		if (chestType == ChestType.damage_crane)
		{
			// The 1.8 s is counted from the coroutine start. A wait longer than that gives no
			// spin.
			while (Time.time < starttime + 1.8f)
			{
				rigidbody.AddTorque(randomvect * 1.25f, ForceMode.Acceleration);
				yield return new WaitForFixedUpdate();
			}
		}	
		
		if (chestType == ChestType.drum)
		{
			// Drums are pushed towards x = 0, from whichever side they are on.
			if (transform.position.x > 0)
			{
				rigidbody.AddForce(500f * Vector3.left, ForceMode.Acceleration);
			}
			else
			{
				rigidbody.AddForce(500f * Vector3.right, ForceMode.Acceleration);				
			}
		}		
	}
	
	void OnDestroy()
	{
	}

	public void DischargeChest()
	{
		//	необходимо принять ответственность за переключение в неактивное состоение
		//	или продвинутую механику - activeSelf
		if (!gameObject.activeSelf) return;

		if (listOwner)					//	владельцы списков всегда должны быть корректно активны
			ChestManager.instance.Discharge(gameObject);
		else
			Destroy(gameObject);
	}
	
	public void Switch()
	{		
		switch (chestType)
		{
			case ChestType.MB:			//	Мистер бист
				// 1 in 1000 gives phantom. Otherwise roughly half give likeASir and half give
				// tooth.
				if (_rand.Next() % 1000 == 0)
				{
					GameSettings.phantom = 1;
				}
				else
				{
					if (_rand.Next() % 2 == 1)
					{
						GameSettings.likeASir = 1;
						GameSettings.likeASirON = 1;
					}
					else
					{
						GameSettings.tooth = 1;
						GameSettings.toothON = 1;
					}
				}
				GameSettings.saveMyster();
				PlayerSettings.onLevel_mysteryBox++;
				DischargeChest();
				break;
			
			case ChestType.explosive:		//	Взрыв "де юре"
				DischargeChest();
				break;
			
			case ChestType.health:			//	Хил
				// Accumulated damage above 0.001 is replaced by a negative value. For example,
				// damageResistance 1.5 gives -1.05 / 1.5 = -0.7.
				if (PlayerManager.instance.damage > 0.001f) PlayerManager.instance.damage = -(1.05f / PlayerManager.instance._parametrs.damageResistance);
				GameSettings.health += 1;
				PlayerSettings.onLevel_health++;
				DischargeChest();
				break;
			
			case ChestType.boost:			//	Нитро
				PlayerManager.instance.allerter.GetComponent<Allerts>().nitroAllert();
				PlayerManager.instance.Nitro.addNitro(1);
				PlayerSettings.onLevel_boost++;
				DischargeChest();
				break;
			
			case ChestType.gold:			//	Деньги
				PlayerManager.instance.allerter.GetComponent<Allerts>().goldAllert();
				PlayerManager.Score.AddChestScore(1);
				PlayerSettings.onLevel_gold++;
				DischargeChest();
				break;
			
			case ChestType.damage:			//	Петуньий пресс
				if (PlayerManager.instance.player != null)
				{
					// With the shield on, nothing happens and the chest stays.
					if (!PlayerManager.instance.player.GetComponent<Parametrs>().shield.shieldOn)
					{
						Shake(false);
						PlayerManager.instance.allerter.GetComponent<Allerts>().damageAllert();
						// Ground damage is chestDamage × 1.33. Air chests use × 2 and crane chests
						// use × 1.
						PlayerManager.instance.damage += PlayerManager.instance.carCollisions.chestDamage * 1.33f;			
						PlayerSettings.onLevel_dmg++;
						DischargeChest();
					}
				}
				break;
				
			case ChestType.damage_air:		//	Козел	(shit!)
				if (!PlayerManager.instance.player.GetComponent<Parametrs>().shield.shieldOn)
				{
					Shake(true);                 
					PlayerManager.instance.allerter.GetComponent<Allerts>().damageAllert();
					PlayerManager.instance.damage += PlayerManager.instance.carCollisions.chestDamage * 2f;
					PlayerSettings.onLevel_dmg++;
					DischargeChest();
				}
				break;
				
			case ChestType.damage_crane:	//	Груз по фэншую
				if (!PlayerManager.instance.player.GetComponent<Parametrs>().shield.shieldOn)
				{
					Shake(true);
					PlayerManager.instance.allerter.GetComponent<Allerts>().damageAllert();
					PlayerManager.instance.damage += PlayerManager.instance.carCollisions.chestDamage * 1f;
					PlayerSettings.onLevel_dmg++;
				}
				break;

			default:
				Debug.LogError("e, e, e! szynek");
				break;
		}
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Car"))
		{
			Switch();
		}
	}
	
	public void SetUpStacionary()
	{
		SetUpStacionaryBase();
		Active();
	}
	
	/// <summary>
	/// Freezes the body in place and zeroes its motion. Gravity is left as it was.
	/// </summary>
	public void SetUpStacionaryBase()
	{
  	    rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		gameObject.SetActive(true);
    	rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.WakeUp();
        
        if (GetComponent<Kurvature>())
            GetComponent<Kurvature>().Kurve();
	}
	
	/// <summary>
	/// Parents the chest to the anchor only to copy its pose, then unparents it. The chest starts
	/// at the anchor but does not follow it. Gravity stays off until DetachChest.
	/// </summary>
	public void SetUpCrain(Transform parent)
	{		
		gameObject.SetActive(true);
		// Clears the fall state before Active takes a new snapshot of crane.
		detached = false;
		_cranechestWillFall = false;

		rigidbody.useGravity = false;
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;		
		transform.parent = parent;
		transform.localPosition = Vector3.zero;	
		transform.localRotation = Quaternion.identity;		
		transform.parent = null;
	    
		if (GetComponent<Kurvature>())                
            GetComponent<Kurvature>().Kurve();
		
		Active();
	}
	
	
	/// <summary>
	/// Fully unconstrained and unparented, so the forces added by the caller move it freely.
	/// </summary>
	public void SetUpDynamic()
	{
		rigidbody.constraints = RigidbodyConstraints.None;

		gameObject.SetActive(true);
	
		transform.parent = null;
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.WakeUp();

		if (GetComponent<Kurvature>())
            GetComponent<Kurvature>().Kurve();
		
		Active();
	}	
	
	public void SetUpDrum(Transform parent)
	{		
		gameObject.SetActive(true);
		detached = false;
		_cranechestWillFall = false;
		
		rigidbody.useGravity = false;
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;		
		transform.parent = parent;
		transform.localPosition = Vector3.zero;	
		transform.localRotation = Quaternion.identity;		
		transform.parent = null;

		if (GetComponent<Kurvature>())
            GetComponent<Kurvature>().Kurve();
		
		Active();
	}	
	
	#region SPINA
	private void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.layer == LayerMask.NameToLayer("Car"))
		{
			Switch();
		}
		
		if (chestType == ChestType.damage_air)
		{			
			CameraManager.instance.Shake(0.0135f, 5, 0.6f);
		}
	}
	
	/// <summary>
	/// Pushes the player car sideways, away from the chest, through extraforce.
	/// </summary>
	private void Shake(bool plane = false)
	{
		bool chestOnLeft;
		float shiftX;
		float pushTime;
		
		chestOnLeft = transform.position.x < PlayerManager.instance.player.transform.position.x;
		shiftX = chestOnLeft ? (PlayerManager.instance.player.transform.position.x - 1f) :
						(PlayerManager.instance.player.transform.position.x + 1f);
		shiftX *= (float)WorldManager.rand.NextDouble() / 4f + 0.75f;
		
		// Base push time is 2 s for air hits and 1.5 s otherwise. It grows as handling falls below
		// 10. For example, a ground hit with handling 6 gives 1.5 + 1.5 × 0.4 = 2.1 s.
		pushTime = plane ? 2f : 1.5f;
		pushTime += 1.5f * (1f -  PlayerManager.instance._parametrs.handling / 10f);
		// Push strength is 9 for air hits and 4 otherwise. It is directed right when the chest is
		// left of the car.
		shiftX = plane ? 9f : 4f;
		PlayerManager.instance.carMovement.extraforce.force = (chestOnLeft ? shiftX : -shiftX) * Vector3.right;
		PlayerManager.instance.carMovement.extraforce.forceTime = pushTime;
		PlayerManager.instance.carMovement.extraforce.currentTime = pushTime;
	}
	#endregion
}
