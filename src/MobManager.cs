/*
 * Spawns and recycles the traffic, chests and scripted events of an endless road run, driven each
 * frame by Update. Update first lets ChangeMode move the current generation mode toward
 * targetGenerationMode. It then calls the generators for that mode, sets the speed of every
 * non-police mob, and despawns mobs that have fallen behind the player. Trucks, trailers and
 * police come from MobContainer pools that Awake fills. Each spawned group is wrapped in an
 * ActiveMob and tracked in _mobs, MobBinder, mobCount and _lanePopulation, and those four must
 * change together. Lanes 0 and 1 carry southbound traffic and lanes 2 and 3 northbound. Per-lane
 * timers in _lastTruckTime and _truckInterval decide when each lane spawns next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Update only works after Awake has built the pools and set the singleton, and the generators
/// assume PlayerManager's player is already present.
/// </summary>
public class MobManager : MonoBehaviour {

	// Mob binder - pool of used trucks
	public List<ActiveMob> MobBinder = new List<ActiveMob>();

	// Mob containers - pools of free up trucks
	public MobContainer trucksContainer;
	public MobContainer semiTrucksContainer = new MobContainer();
	public MobContainer trailersContainer;
	public MobContainer droppingTrailersContainer;
	public MobContainer policeContainer;

	// Pursuit police
	public GameObject pursuitPolicePrefab;
	// Plane prefab
	public GameObject chopperPrefab;
	// Thief truck prefab
	public GameObject thiefTruckPrefab;
	// Memorable event prefab
	public GameObject TatianaPrefab;
	// Gold Run Truck
	public GameObject GoldRunTruck;
	/// <summary>
	/// Chest pattern used by the gold run: 1 is a gap, 2 alternating pairs, 3 a wall with one open
	/// lane, 4 a middle or outer pair. 0 forces a new random choice.
	/// </summary>
	public int obstacleGenerationType = 1;
	private bool pairInMiddleLanes = true;


	// Types of generation
	public enum GenerationMode {
		Nothing,
		NormalTrucks,
		NormalTrucksFreeLane,
		DroppingTrucks,
		PolicePatrol,
		Pursuit,
		ThiefTruck,
		GoldRun,
		BossTruck,
		Chopper,
		Plane
	};
	public GenerationMode targetGenerationMode = GenerationMode.NormalTrucks;
	/// <summary>
	/// The mode that actually runs. It can stay at Nothing while ChangeMode waits for the road to
	/// clear.
	/// </summary>
	private GenerationMode _mode = GenerationMode.NormalTrucks;

	public GenerationMode currentGenerationMode { get { return _mode; } }

	private static MobManager _instance;
	public static MobManager instance {
		get {
			return _instance;
		}
	}

	public Truck[] trucks;
	public Trailer[] trailers;
	public Plane[] planes;
	public Police[] policeCars;
	private bool secondLevel;

	/// <summary>
	/// Guards the one-time spawns of plane, chopper, thief truck and the memorable event. Only
	/// TheBossHasJustDied clears it.
	/// </summary>
	private bool _bossSpawned = false;

	[HideInInspector]public bool _pursuitSpawned = false;
	[HideInInspector]public bool _goldRunSpawned = false;
	/// <summary>
	/// Marks the end of a pursuit or of the gold run's generation window. Both generators read and
	/// set this flag.
	/// </summary>
	[HideInInspector]public bool _isGenerationFinish = false;
	/// <summary>
	/// Counts the times the player has caught the gold-run truck. The third catch ends the run.
	/// </summary>
	private int _GoldRunTries = 0;

	// Debug Toggles
	public bool generationOn = true;

	// Boss events fields
	//PURSUIT
	[HideInInspector]public float PursuitTimer = 45f;
	/// <summary>
	/// Chests left in the current gold-run pattern before it is refilled or changed.
	/// </summary>
	private int obstacleRepeater;
	/// <summary>
	/// In the zigzag pattern, the lane (0–3) left free of chests.
	/// </summary>
	private int obstacleState;
	public int chestCount = 0;
	
	// Current active mobs
	private List<ActiveMob> _mobs = new List<ActiveMob>();
	/// <summary>
	/// Kept equal to _mobs.Count by AddTruck, AddPolice and the despawn loop in Update.
	/// </summary>
	public int mobCount = 0;
	private List<ActiveMob> _toRemove = new List<ActiveMob>();

	// Generation offsets
	public float spawnOffset = 200f;
	/// <summary>
	/// A mob despawns once it is more than despawnOffset + 50 units behind the player. With the
	/// default value that is 65 units.
	/// </summary>
	public float despawnOffset = 15f;
	public float spawnChestOffset = 3f;
	/// <summary>
	/// Base distance between spawns in one lane. It is divided by a speed to give seconds.
	/// </summary>
	[HideInInspector]public float offsetBetweenSpawns = 130f;
	public float northVelocityMultipler = 0.5f;
	public float southVelocityMultipler = 0.5f;
	public float slowLaneMultipler = 0.7f;
	public float floatGenerationOffsetMultipler = 1f;

	// Generation fields
	private float[] _lastTruckTime;
	/// <summary>
	/// Seconds a lane waits after _lastTruckTime before its next spawn, indexed by lane 0–3.
	/// </summary>
	private float[] _truckInterval;
	private float _lastChest;
	private float _chestInterval = 1.5f;
	/// <summary>
	/// Shares WorldManager's generator, so the spawn sequence depends on every other user of that
	/// generator.
	/// </summary>
	private System.Random _rand = WorldManager.rand;
	[HideInInspector]public float sinTime;
	private bool sinTimeRunning = true;
	private bool sinChange = true;
	private float generationTime;

	/// <summary>
	/// Number of live mobs per lane. It goes up on spawn and down on despawn, using the lane
	/// computed from the mob's x position.
	/// </summary>
	private int[] _lanePopulation = new int[4];

	private PoliceMovement[] pursuitPoliceContainer;


	/// <summary>
	/// The containers must exist before ConverTruksAndTrailsToOneList and PoliceInit fill them.
	/// semiTrucksContainer is already built by its field initializer.
	/// </summary>
	void Awake() {
		// Init mob containers
		trucksContainer = new MobContainer();
		trailersContainer = new MobContainer();
		droppingTrailersContainer = new MobContainer();
		policeContainer = new MobContainer();


		ConverTruksAndTrailsToOneList();

		PoliceInit();
		// Setup singleton
		_instance = this;
		_lastTruckTime = new float[4];
		_truckInterval = new float[4];

		// On level02 the stationary chest rows are longer (see GenerateStationaryChests).
		if (Application.loadedLevelName == "level02")
			secondLevel = true;
	}

	/// <summary>
	/// Puts three pooled copies of each truck prefab into the semi-truck or plain truck pool,
	/// depending on trailerAtached. Trailers go three each into the dropping or normal trailer
	/// pool. Trucks keep their anchorZOffset so AddTruck can attach a trailer behind them.
	/// </summary>
	void ConverTruksAndTrailsToOneList() {
		int initialObjectsOfEachKind = 3;
		foreach (Truck truck in trucks) {
			if (truck.trailerAtached) {
				for(int j = 0; j < initialObjectsOfEachKind; j++)
					semiTrucksContainer.AddToContainer(new Mob(truck.truckPrefab, truck.anchorZOffset));
			} else
				for(int j = 0; j < initialObjectsOfEachKind; j++)
					trucksContainer.AddToContainer(new Mob(truck.truckPrefab, truck.anchorZOffset));
		}
		
		foreach (Trailer trailer in trailers) {
			if (!trailer.dropping) {
				for(int j = 0; j < initialObjectsOfEachKind; j++)
					trailersContainer.AddToContainer(new Mob(trailer.trailerPrefab, 0f));
			}
			else {
				for(int j = 0; j < initialObjectsOfEachKind; j++)
					droppingTrailersContainer.AddToContainer(new Mob(trailer.trailerPrefab, 0f));
			}
		}
	}
	
	/// <summary>
	/// Only one pooled car per police entry, so AddPolice stops once all of them are in use.
	/// </summary>
	void PoliceInit() {
		foreach (Police police in policeCars) {
			policeContainer.AddToContainer(new Mob(police.policePrefab, 0f));
		}
	}


	IEnumerator DebugMobCount() {
		while (true) {
			yield return new WaitForSeconds(2f);
		}
	}
	
	/// <summary>
	/// Gives each lane a random first delay of 0–1 s, so the lanes do not all spawn on the first
	/// frame.
	/// </summary>
	void Start() {
		// Generate initial truck spawn delays
		for (int i = 0; i < 4; i++)
			_truckInterval[i] = (float)WorldManager.rand.NextDouble();
		StartCoroutine(DebugMobCount());
	}
	
	/// <summary>
	/// Moves each mob despawnOffset + 1000 units back so that Update's despawn check discharges it.
	/// With default offsets this catches any mob less than 950 units ahead of the player.
	/// </summary>
	public void RemoveAllMobs() {
		foreach (ActiveMob mob in _mobs)
			mob.transform.position -= Vector3.forward * (despawnOffset + 1000f);
	}

	void Update() {
		// Generation control
		if (currentGenerationMode != targetGenerationMode) {
			// ChangeMode runs every frame until the modes match. For the boss modes this is how
			// the switch waits for the road to empty.
			ChangeMode();
		}
		
		// Generation
		switch (currentGenerationMode) {
		case GenerationMode.NormalTrucks:
			// Doubles every truck interval computed by AddTruck while in this mode, so traffic is
			// sparser. The multiplier stays at 2 until DroppingTrucks sets it back to 1.
			floatGenerationOffsetMultipler = 2f;
			GenerateStationaryChests();
			GenerateSouthTrucks(true);
			GenerateNorthTrucks(true, false);
			break;
		case GenerationMode.NormalTrucksFreeLane:
			GenerateSouthTrucks(true);
			GenerateNorthTrucks(true, false, true);
			break;
		case GenerationMode.DroppingTrucks:
			floatGenerationOffsetMultipler = 1f;
			GenerateSouthTrucks(false);
			GenerateNorthTrucks(true, true);
			break;
		case GenerationMode.PolicePatrol:
			GenerateTestPolice();
			break;
		case GenerationMode.Pursuit:
			GeneratePursuit();
			break;
		case GenerationMode.ThiefTruck:
			GeneratePursuit();
			GenerateThiefTruck();
			break;
		case GenerationMode.GoldRun:
			GenerateGoldRun();
			break;
		case GenerationMode.Plane:
		case GenerationMode.Chopper:
			if (!_bossSpawned) {
				GenerateSuperBoss();
				_bossSpawned = true;
			}
			break;
		case GenerationMode.BossTruck:
			break;
		case GenerationMode.Nothing:
			break;
		}

		UpdateSpeed();

		// Clear passed mobs
		if (mobCount > 0) {
			foreach (ActiveMob mob in _mobs) {
				// Despawn threshold. The player is at z 1000 and despawnOffset is 15, so a mob at
				// z 934 is discharged.
				if (mob.transform.position.z < (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z - despawnOffset - 50)) {
					mob.Discharge();
					_toRemove.Add(mob);
				}
			}
			// Removal is deferred to this second loop because changing _mobs inside the foreach
			// above would throw.
			foreach (ActiveMob item in _toRemove) {
				_mobs.Remove(item);
				MobBinder.Remove(item);
				_lanePopulation[CarMovement.XToTrack(item.transform.position.x)]--;
				mobCount--;
			}
			_toRemove.Clear();
		}
	}

	/// <summary>
	/// Base traffic speed from the player's Speed: 200 gives 200 × 0.01 + 38 = 40.
	/// </summary>
	private float speedPlayerScale() { return SingletonBehaviour<PlayerManager>.instance.Speed * 0.01f + 38.0f; }

	/// <summary>
	/// Sets each truck's velocity to speedPlayerScale times its lane multiplier, using the lane it
	/// currently sits in. Police cars move under their own PoliceMovement.
	/// </summary>
	private void UpdateSpeed() {
		{
			foreach (ActiveMob p in _mobs) {
				// Police mobs are skipped; every other mob is updated.
				if (p.police != null)
					continue;
				p.transform.gameObject.GetComponent<MoveItForward>().velocity = speedPlayerScale() * LaneMultipler(CarMovement.XToTrack(p.transform.position.x));
			}
		}
	}

	/// <summary>
	/// Every branch first sets freezeVelocity on all current mobs. The non-boss branches also reset
	/// the north lane timers, which delays fresh north traffic for one interval after a mode
	/// change.
	/// </summary>
	private void ChangeMode() {
		switch (targetGenerationMode) {
		// Switching to these modes holds generation at Nothing until mobCount reaches 0, then
		// enters the target mode.
		case GenerationMode.GoldRun:
		case GenerationMode.Plane:
		case GenerationMode.BossTruck:
			northVelocityMultipler = 0.7f;
			UpdateSpeed();
			foreach (ActiveMob mob in _mobs)
				if (mob.police != null)
					mob.transform.gameObject.GetComponent<PoliceMovement>().freezeVelocity = true;
				else
					mob.transform.gameObject.GetComponent<MoveItForward>().freezeVelocity = true;
			// mobCount only drops as mobs pass the player and despawn, so the wait lasts until the
			// last mob is behind.
			if (mobCount == 0)
				_mode = targetGenerationMode;
			else _mode = GenerationMode.Nothing;
			break;

		// Lane 2 gets the delay 130 / (38 × 0.85) ≈ 4.0 s when Speed is 0 and offsetBetweenSpawns
		// is at its default. Lane 3 also gets the slow-lane factor.
		case GenerationMode.DroppingTrucks:
			northVelocityMultipler = 0.666f;
			UpdateSpeed();
			foreach (ActiveMob mob in _mobs)
				if (mob.police != null)
					mob.transform.gameObject.GetComponent<PoliceMovement>().freezeVelocity = true;
				else
					mob.transform.gameObject.GetComponent<MoveItForward>().freezeVelocity = true;

			northVelocityMultipler = 0.85f;
			UpdateSpeed();
			_truckInterval[2] = 1f * offsetBetweenSpawns / (speedPlayerScale() * LaneMultipler(2));
			_truckInterval[3] = 1f * offsetBetweenSpawns / (speedPlayerScale() * LaneMultipler(3));

			_mode = targetGenerationMode;
			break;

		case GenerationMode.PolicePatrol:
			northVelocityMultipler = 0.666f;
			UpdateSpeed();
			foreach (ActiveMob mob in _mobs)
				if (mob.police != null)
					mob.transform.gameObject.GetComponent<PoliceMovement>().freezeVelocity = true;
				else
					mob.transform.gameObject.GetComponent<MoveItForward>().freezeVelocity = true;
			northVelocityMultipler = 0.85f;
			UpdateSpeed();
			_truckInterval[2] = 1f * offsetBetweenSpawns / (speedPlayerScale() * LaneMultipler(2));
			_truckInterval[3] = 1f * offsetBetweenSpawns / (speedPlayerScale() * LaneMultipler(3));
			
			_mode = targetGenerationMode;
			break;

		// Uses a 2.5× longer north delay with north multiplier 0.75. At Speed 0 lane 2 waits 325 /
		// 28.5 ≈ 11.4 s.
		default:
			northVelocityMultipler = 0.666f;
			UpdateSpeed();
			
			foreach (ActiveMob mob in _mobs)				
				if (mob.police != null)
					mob.transform.gameObject.GetComponent<PoliceMovement>().freezeVelocity = true;
				else
					mob.transform.gameObject.GetComponent<MoveItForward>().freezeVelocity = true;

			northVelocityMultipler = 0.75f;
			UpdateSpeed();
			_truckInterval[2] = 2.5f * offsetBetweenSpawns / (speedPlayerScale() * LaneMultipler(2));
			_truckInterval[3] = 2.5f * offsetBetweenSpawns / (speedPlayerScale() * LaneMultipler(3));
			
			_mode = targetGenerationMode;
			break;
		}
	}
	
	/// <summary>
	/// Lane 0 (outer) and lane 1 (inner) spawn independently, each when its own timer runs out.
	/// faster shrinks the lane-0 gap and widens the lane-1 gap.
	/// </summary>
	private void GenerateSouthTrucks(bool faster = false) {
		if (generationOn) {
			if (Time.time > _truckInterval[0] + _lastTruckTime[0]) {
				bool trailer = (_rand.NextDouble() < 0.5f ? true : false);
				// spacingFactor falls in 0.2–0.53, so in faster mode lane 0 is far denser than its
				// default factor of 1.
				double spacingFactor = (_rand.NextDouble() / 3.0) + 0.2f;
				AddTruck(0, trailer, false, (float)(faster ? spacingFactor : 1f));
			}
			if (Time.time > _truckInterval[1] + _lastTruckTime[1]) {
				bool trailer = (_rand.NextDouble() < 0.3f ? true : false);
				AddTruck(1, trailer, false, faster ? 6.2f : 4.65f);
			}
		}
	}
	
	/// <summary>
	/// dropping restricts spawns to lane 2 with dropping trailers and leaves lane 3 empty.
	/// freeOneLane also leaves lane 3 empty but keeps normal traffic in lane 2.
	/// </summary>
	private void GenerateNorthTrucks(bool trailers, bool dropping, bool freeOneLane = false) {
		if (generationOn) {
			if (Time.time > _truckInterval[2] + _lastTruckTime[2]) {
				if (dropping) {
					AddTruck(2, trailers, true, trailers ? 2f : 1f);
				}
				else {
					bool trailer = (_rand.NextDouble() < 0.3f ? true : false);
					AddTruck(2, trailer, false, trailer ? 2f : 1f);
				}
			}
			if (!freeOneLane && Time.time > _truckInterval[3] + _lastTruckTime[3] && !dropping) {
				bool trailer = (_rand.NextDouble() < 0.5f ? true : false);
				AddTruck(3, trailer, false, trailer ? 2f : 1f);
			}
		}
	}

	
	/// <summary>
	/// Spawns police cars in the two north lanes whenever their lane timers run out.
	/// </summary>
	private void GenerateTestPolice() {
		if (generationOn) {
			if (Time.time > _truckInterval[2] + _lastTruckTime[2]) {
				AddPolice(2);
			}
			if (Time.time > _truckInterval[3] + _lastTruckTime[3]) {
				AddPolice(3);
			}
		}
	}
	
	/// <summary>
	/// Every 1.75–2.25 s it adds one row, chosen by a coin flip: gold chests at x −5.5 or boost
	/// chests at x +5.5.
	/// </summary>
	private void GenerateStationaryChests() {
		
		if (Time.time > _lastChest + _chestInterval) {
			if (_rand.NextDouble() > 0.5) {
				if (secondLevel)
					AddStationaryChest(ChestType.gold, -1, _rand.Next() % 15);
				else
					AddStationaryChest(ChestType.gold, -1, _rand.Next() % 8);
			} else {
				if (secondLevel)
					AddStationaryChest(ChestType.boost, 1, _rand.Next() % 5);
				else
					AddStationaryChest(ChestType.boost, 1, _rand.Next() % 3);
			}
			_lastChest = Time.time;
			// Picks the next row delay uniformly from 1.75 to 2.25 s.
			_chestInterval = (float)(_rand.NextDouble() * 0.5f + 1.75f);
		}
	}

	/// <summary>
	/// Places the plane or chopper 100 units behind the player at x 0, y 0. Update makes sure this
	/// happens once per _bossSpawned cycle.
	/// </summary>
	private void GenerateSuperBoss() {

		if (!_bossSpawned) {
			if (currentGenerationMode == GenerationMode.Plane) {
				Instantiate(planes[0].planePrefab, (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z - 100) * Vector3.forward, Quaternion.identity);
			}
			if (currentGenerationMode == GenerationMode.Chopper) {
				Instantiate(chopperPrefab, (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z - 100) * Vector3.forward, Quaternion.identity);
			}
		}
	}

	private bool GTEndCoroutine;
	private bool goldTruckChange = true;
	/// <summary>
	/// Runs the gold-run event. It places 30 s of chest patterns, spawns the gold truck at 27 s,
	/// then sets the truck's speed each frame from its gap to the player until the third catch
	/// finishes the level.
	/// </summary>
	private void GenerateGoldRun() {
		// While the player is dead the start time moves forward with deltaTime, so the 30 s window
		// is paused rather than used up.
		if (SingletonBehaviour<PlayerManager>.instance.carMovement.death) {
			generationTime += Time.deltaTime;
			return;
		}
		// First call only: starts the window and clears _isGenerationFinish, which a pursuit may
		// have set.
		if (!_goldRunSpawned) {
			_lastChest = Time.time;
			_goldRunSpawned = true;
			_isGenerationFinish = false;
			generationTime = Time.timeSinceLevelLoad;
		}

		// Each pattern step is placed 160 units ahead of the player, at the chest height of 0.675.
		if (Time.timeSinceLevelLoad - generationTime < 30f && Time.time > _lastChest + _chestInterval) {
			GameObject currentChest;
			Vector3 vecPos = (Vector3.forward * (160f + SingletonBehaviour<PlayerManager>.instance.player.transform.position.z)) + (Vector3.up * 0.675f);
			// Refills the step count for the current pattern: 4 for type 1, 5 for type 2, 1–3 for
			// type 3, 2–4 for type 4. Random.Range's integer maximum is exclusive.
			if(obstacleRepeater <= 0) {
				switch(obstacleGenerationType)
				{
				
				case 1:
					obstacleRepeater = 4;
					break;
				case 2: 
					obstacleRepeater = 5;
					break;
				case 3:
					obstacleRepeater = Random.Range(1,4);
					break;
				case 4:
					obstacleRepeater = Random.Range(2,5);
					break;
				default:
				break;
				}
			}
			// A 10% chance per step, or a finished gap, picks a new pattern 1–4. The step count
			// set above still comes from the previous type.
			if(Random.value <= 0.1f || obstacleGenerationType == 0) {
				obstacleGenerationType = Random.Range(1,5);
			}
			switch(obstacleGenerationType)
			{
			// Places nothing, so four steps at 0.7 s leave an empty stretch. The type then drops
			// to 0 and a new pattern is chosen.
			case 1:
				obstacleRepeater--;
				_chestInterval = 0.7f;
				if(obstacleRepeater <= 0) {
					obstacleGenerationType = 0;
				}
				break;
			case 2: //синус волна
				// Alternates between lanes 0 and 2 and lanes 1 and 3 as the counter changes
				// parity. Each chest is shifted by −0.5, 0 or +0.5 in x.
				int evenOdd = obstacleRepeater % 2;
				_chestInterval = 0.8f;
				for (int i = 0; i < 3; i+=2) {
					vecPos.x = CarMovement.TrackToX(i + evenOdd);
					vecPos.x += Random.Range(-1,2) * 0.5f;
					// The z jitter adds onto vecPos, so the second chest's offset builds on the
					// first one's.
					vecPos.z += Random.Range(-20f,20f);
					currentChest = SingletonBehaviour<ChestManager>.instance.damage_Container.GetFree();
					currentChest.transform.position = vecPos;
					currentChest.GetComponent<ChestBehaviour>().SetUpStacionaryBase ();
					currentChest.transform.rotation = Quaternion.Euler (0f, Random.Range (0.0f, 360.0f), 0f);
					currentChest.SetActive (true);
				}
				obstacleRepeater--;
				break;
			// Fills three lanes and leaves the obstacleState lane open.
			case 3: //зигзаг
				_chestInterval = 0.9f;
				for (int i = 0; i < 4; i++) {
					if(i == obstacleState)
						continue;
					vecPos.x = CarMovement.TrackToX(i);
					vecPos.x += Random.Range(-1,2) * 0.5f;
					vecPos.z += Random.Range(-20f,20f);
					currentChest = SingletonBehaviour<ChestManager>.instance.damage_Container.GetFree();
					currentChest.transform.position = vecPos;
					currentChest.GetComponent<ChestBehaviour>().SetUpStacionaryBase ();
					currentChest.transform.rotation = Quaternion.Euler (0f, Random.Range (0.0f, 360.0f), 0f);
					currentChest.SetActive (true);
				}
				obstacleRepeater--;
				if(obstacleRepeater <= 0) {
					// When the count runs out the open lane steps to a neighbour: 0 goes to 1, 3
					// goes to 2, and 1 and 2 move either way with even odds.
					if (obstacleState == 0) {
						obstacleState = 1;
					} else if (obstacleState == 1) {
						obstacleState = Random.value >= 0.5f ? 0 : 2;
					} else if (obstacleState == 2) {
						obstacleState = Random.value >= 0.5f ? 1 : 3;
					} else {
						obstacleState = 2;
					}				
				}
				break;
			// Two chests, either in the middle lanes 1 and 2 or in the outer lanes 0 and 3.
			case 4: //лесенка
				_chestInterval = 0.7f;
				for (int i = 0; i < 2; i++) {
					if (pairInMiddleLanes) {
						vecPos.x = CarMovement.TrackToX(i + 1);
					}
					else {
						vecPos.x = CarMovement.TrackToX(i == 1 ? 3 : 0);
					}
					vecPos.x += Random.Range(-1,2) * 0.5f;
					vecPos.z += Random.Range(-25f,25f);
					currentChest = SingletonBehaviour<ChestManager>.instance.damage_Container.GetFree();
					currentChest.transform.position = vecPos;
					currentChest.GetComponent<ChestBehaviour>().SetUpStacionaryBase ();
					currentChest.transform.rotation = Quaternion.Euler (0f, Random.Range (0.0f, 360.0f), 0f);
					currentChest.SetActive (true);
				}
				obstacleRepeater--;
				if(obstacleRepeater <= 0) {
					// The next refill switches between the middle and outer pair.
					pairInMiddleLanes = !pairInMiddleLanes;
				}
				break;
			default:
				obstacleGenerationType = Random.Range(1,5);
				break;
			}

			

			_lastChest = Time.time;
		}

		// Fires once, 3 s before the chest window closes.
		if (Time.timeSinceLevelLoad - generationTime >= 27 && !_isGenerationFinish) {
						// The truck spawns at x 0, 180 units ahead at the player's height. From
						// here on the field refers to the spawned instance, and the checks below
						// read its position through it.
						GoldRunTruck = (GameObject)Instantiate (GoldRunTruck, 0f * Vector3.right + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z + 180f) * Vector3.forward + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.y) * Vector3.up, Quaternion.identity);
						_isGenerationFinish = true;
		}

		// The gap d below is the truck's z minus the player car's z. This multiplier scales the
		// player's own z velocity to give the truck's speed.
		float speedMultipler = 1f;
		if (_isGenerationFinish) {
			// When the player is far behind, the truck runs at 75% of the player's speed so the
			// gap closes. This also re-arms goldTruckChange for the next approach.
			if (GoldRunTruck.transform.position.z - SingletonBehaviour<PlayerManager>.instance.carMovement.transform.position.z > 65f) {
				speedMultipler = 0.75f;
				GenerateChests.generateOnlyGold = false;
				goldTruckChange = true;
			}
			// Between 15 and 85 units the truck eases toward 0.9× while armed, or toward 1.2× to
			// pull away after a catch. d 50 with deltaTime 0.02 gives t 0.65, so 1 becomes 0.935.
			if (GoldRunTruck.transform.position.z - SingletonBehaviour<PlayerManager>.instance.carMovement.transform.position.z < 85f) {
				if (GoldRunTruck.transform.position.z - SingletonBehaviour<PlayerManager>.instance.carMovement.transform.position.z > 15f) {
					if (goldTruckChange) {
						GenerateChests.generateOnlyGold = true;
						speedMultipler = Mathf.Lerp(speedMultipler, 0.9f, Time.deltaTime * (GoldRunTruck.transform.position.z - SingletonBehaviour<PlayerManager>.instance.carMovement.transform.position.z) * 0.65f);
					} else {
						GenerateChests.generateOnlyGold = false;
						speedMultipler = Mathf.Lerp(speedMultipler, 1.2f, Time.deltaTime * (GoldRunTruck.transform.position.z - SingletonBehaviour<PlayerManager>.instance.carMovement.transform.position.z) * 0.5f);
					}
				}
			}		
			// A catch, once armed. The first two catches disarm the truck and count a try. The
			// third sets isEnd and slows it.
			if (GoldRunTruck.transform.position.z - SingletonBehaviour<PlayerManager>.instance.carMovement.transform.position.z < 17f) {
				if (goldTruckChange) {
							// On the second catch the memorable-event prefab appears once per
							// level, 7 units behind the player in lane 1, unless a boss is already
							// up.
							if (_GoldRunTries == 1 && LevelsManager.currentLevel.levelStatistic.IsMemorableEventShown == false && _bossSpawned == false) {
								Instantiate (TatianaPrefab, CarMovement.TrackToX (1) * Vector3.right + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z - 7) * Vector3.forward + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.y) * Vector3.up, Quaternion.identity);
								LevelsManager.currentLevel.levelStatistic.IsMemorableEventShown = true;
								_bossSpawned = true;
							}
							if (_GoldRunTries < 2) {
								goldTruckChange = false;
								_GoldRunTries++;
							} else {
								speedMultipler = Mathf.Lerp(speedMultipler, 0.8f, Time.deltaTime * 5);
								GoldRunTruck.GetComponent<GoldRunTruck>().isEnd = true;
							}
				}
			}
			// Very close, the truck is pulled further down toward 0.65× so the player can pass.
			if (GoldRunTruck.transform.position.z - SingletonBehaviour<PlayerManager>.instance.carMovement.transform.position.z < 2f) {
				if (goldTruckChange) {
					speedMultipler = Mathf.Lerp(speedMultipler, 0.65f, Time.deltaTime * (GoldRunTruck.transform.position.z - SingletonBehaviour<PlayerManager>.instance.carMovement.transform.position.z) * 0.4f);
				}
		 	}
			// Once the player is past an ending truck, the finish coroutine starts exactly once,
			// guarded by GTEndCoroutine.
			if (GoldRunTruck.transform.position.z - SingletonBehaviour<PlayerManager>.instance.carMovement.transform.position.z < -1f && !GTEndCoroutine && GoldRunTruck.GetComponent<GoldRunTruck> ().isEnd) {
					StartCoroutine(SingletonBehaviour<PlayerManager>.instance.FinishCareerLevel(3.0f));
					GTEndCoroutine = true;
				}
		}

		// A player moving at 30 units/s with multiplier 0.75 gives the truck a velocity of 22.5.
		GoldRunTruck.GetComponent<GoldRunTruck>().velocity = SingletonBehaviour<PlayerManager>.instance.carMovement.rigidbody.velocity.z * speedMultipler;
	}

	
	
	/// <summary>
	/// Spawns the thief truck once, 40 units behind the player in lane 1, with an explosion 10
	/// units ahead of it. It is skipped if the memorable event was already shown this level.
	/// </summary>
	private void GenerateThiefTruck()
	{
		if (!_bossSpawned) {
			if (!LevelsManager.currentLevel.levelStatistic.IsMemorableEventShown) {
					GameObject currentTruck;
					currentTruck = (GameObject)Instantiate (thiefTruckPrefab, CarMovement.TrackToX (1) * Vector3.right + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z - 40) * Vector3.forward + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.y) * Vector3.up, Quaternion.identity);
					SingletonBehaviour<ExplotionManager>.instance.MissileExplotionInitiation (currentTruck.transform.position + new Vector3(0, 0 , 10));
					_bossSpawned = true;
			}
		}
	}
	
	/// <summary>
	/// Re-enables the one-time boss spawns that check _bossSpawned.
	/// </summary>
	public void TheBossHasJustDied() {
		_bossSpawned = false;
	}
	
	/// <summary>
	/// Runs a pursuit. Three police cars start behind the player and boost chests follow a sine
	/// path for PursuitTimer seconds. Then the police are released and the level may finish. In
	/// ThiefTruck mode it keeps going for as long as the memorable event is pending.
	/// </summary>
	private void GeneratePursuit()
	{
		// temporary solution
		if (_isGenerationFinish)
			if (currentGenerationMode != GenerationMode.ThiefTruck || LevelsManager.currentLevel.levelStatistic.IsMemorableEventShown) return;

		// Spawns the cars 35–45 units behind in lanes 1, 2 and 3, with HARD aggression.
		if (!_pursuitSpawned) {
			pursuitPoliceContainer = new PoliceMovement[3];
			GameObject currentPolice = (GameObject)Instantiate (pursuitPolicePrefab, CarMovement.TrackToX (2) * Vector3.right + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z - 40f) * Vector3.forward + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.y) * Vector3.up, Quaternion.identity);
			PoliceMovement pm = currentPolice.GetComponent<PoliceMovement> ();
			pursuitPoliceContainer[0] = pm;
			pm.Aggression = PoliceMovement.LevelsOfAggression.HARD;
			pm.pState = PoliceMovement.PoliceState.PURSUIT; //пурсуит работает только если поставить его так
			currentPolice = (GameObject)Instantiate (pursuitPolicePrefab, CarMovement.TrackToX (3) * Vector3.right + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z - 45f) * Vector3.forward + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.y) * Vector3.up, Quaternion.identity);
			pm = currentPolice.GetComponent<PoliceMovement> ();
			pm.Aggression = PoliceMovement.LevelsOfAggression.HARD;
			pm.pState = PoliceMovement.PoliceState.PURSUIT;
			pursuitPoliceContainer[1] = pm;
			currentPolice = (GameObject)Instantiate (pursuitPolicePrefab, CarMovement.TrackToX (1) * Vector3.right + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z - 35f) * Vector3.forward + (SingletonBehaviour<PlayerManager>.instance.player.transform.position.y) * Vector3.up, Quaternion.identity);
			pm = currentPolice.GetComponent<PoliceMovement> ();
			pm.Aggression = PoliceMovement.LevelsOfAggression.HARD;
			pm.pState = PoliceMovement.PoliceState.PURSUIT;
			pursuitPoliceContainer[2] = pm;
			_pursuitSpawned = true;
			// Puts the next chest 3 s plus one interval out.
			_lastChest = Time.time + 3f;
			SingletonBehaviour<PlayerManager>.instance.carMovement.turboDuration = 0.2f;
			SingletonBehaviour<PlayerManager>.instance.carMovement.turboBurning = 1.0f;
			SingletonBehaviour<PlayerManager>.instance.carMovement.turboStrength = 1.2f;
			generationTime = Time.timeSinceLevelLoad;
		}
			// Boost chests are placed every 0.2 s, 50 units ahead. Their x follows sin(sinTime) ×
			// 4.5, which ranges from −4.5 to 4.5.
			if (Time.timeSinceLevelLoad - generationTime < PursuitTimer || (currentGenerationMode == GenerationMode.ThiefTruck && !LevelsManager.currentLevel.levelStatistic.IsMemorableEventShown)) {
			if (Time.time > _lastChest + _chestInterval) {
				GameObject boostChest = SingletonBehaviour<ChestManager>.instance.boost_Container.GetFree ();

				if (sinChange) {
					sinChange = false;
					StartCoroutine (RandomSin ());
				}
				// sinTime advances only while sinTimeRunning is true, so the chest line sometimes
				// holds still for a 2.5-second stretch.
				if (sinTimeRunning) {
					sinTime = Time.time;
				}

				if (boostChest == null)
					return;
				
				// No rotation is set here, so a pooled chest keeps whatever rotation it already
				// had.
				boostChest.transform.position = (Vector3.forward * (50f + SingletonBehaviour<PlayerManager>.instance.player.transform.position.z)) + (Vector3.right * Mathf.Sin (sinTime) * 4.5f) + (Vector3.up * 0.675f);
				boostChest.GetComponent<ChestBehaviour>().SetUpStacionary();

				_chestInterval = 0.2f;
				_lastChest = Time.time;
			}
		}


		// Runs once because it sets _isGenerationFinish. Each car is switched to BE_OVERTAKEN and
		// turned off after 10 s.
		if (Time.timeSinceLevelLoad - generationTime >= PursuitTimer && !_isGenerationFinish) {
			foreach (PoliceMovement pm in pursuitPoliceContainer) {
				pm.pState = PoliceMovement.PoliceState.BE_OVERTAKEN;
				pm.Aggression = PoliceMovement.LevelsOfAggression.PEACEFUL;
				pm.StopAllCoroutines();
				StartCoroutine (pm.TurnOffPolice (true, 10f));
			}
			if (LevelsManager.currentLevel.scenario == Level.ScenarioType.EscapeRun) 
				StartCoroutine (SingletonBehaviour<PlayerManager>.instance.FinishCareerLevel (12f));

			if (LevelsManager.currentLevel.scenario == Level.ScenarioType.PursuitRun && LevelsManager.currentLevel.levelStatistic.IsMemorableEventShown) {
				SingletonBehaviour<PlayerManager>.instance.carMovement.ResetTurboSettings();
				targetGenerationMode = GenerationMode.Nothing;
				StartCoroutine (SingletonBehaviour<PlayerManager>.instance.FinishCareerLevel (5f));
			}

			GamemodeManager.instance.bossActive = false;
			_isGenerationFinish = true;
		}
	}

	/// <summary>
	/// Every 2.5 s it decides whether the chest line moves. A pause always turns into movement on
	/// the next call, so a pause never lasts longer than one window.
	/// </summary>
	IEnumerator RandomSin ()
	{
		if (Random.value >= 0.5f || sinTimeRunning == false) {
			sinTimeRunning = true;
		} else
			sinTimeRunning = false;
		yield return new WaitForSeconds(2.5f);
		sinChange = true;
	}
	
	/// <summary>
	/// Places count − 1 chests, so count 0 or 1 places none. They sit at spawnOffset +
	/// spawnChestOffset × i ahead, which with the defaults is 203, 206 and so on. The loop stops
	/// early when the pool returns null.
	/// </summary>
	private void AddStationaryChest (ChestType type, int sideOfTheRoad, int count) {
		for (int i = 1; i < count; i++) {
			GameObject chest;
			if (type == ChestType.gold) {
				chest = SingletonBehaviour<ChestManager>.instance.gold_Container.GetFree ();
			} else {
				chest = SingletonBehaviour<ChestManager>.instance.boost_Container.GetFree ();
			}

			if (chest == null)
				return;
			
			// sideOfTheRoad only matters by its sign, which puts the chest at x −5.5 or +5.5.
			chest.transform.position = (Vector3.forward * (spawnOffset + spawnChestOffset * i + SingletonBehaviour<PlayerManager>.instance.player.transform.position.z)) + (Vector3.right * Mathf.Sign(sideOfTheRoad) * 5.5f) + (Vector3.up * 0.675f);
			chest.transform.rotation = Quaternion.Euler (0f, 0f, Mathf.Sign(sideOfTheRoad));
			chest.GetComponent<ChestBehaviour>().SetUpStacionary();
		}
	}

	/// <summary>
	/// Builds one ActiveMob from the pools, either a bare truck or a semi truck with a normal or
	/// dropping trailer. It places the mob at the lane's x, spawnOffset ahead of the player, and
	/// sets that lane's next spawn delay.
	/// </summary>
	private void AddTruck(int track, bool trailer = false, bool dropping = false, float generationOffsetMultipler = 1) {
		// Returns without spawning or touching the timers when a needed pool has no free item, so
		// the lane tries again next frame.
		if (trailer && semiTrucksContainer.free == false)
			return;
		if (!trailer && trucksContainer.free == false)
			return;
		if (dropping && droppingTrailersContainer.free == false)
			return;
		if (!dropping && trailer && trailersContainer.free == false)
			return;

		// generationOffsetMultipler arrives here as 1, for example, and becomes 1.2.
		generationOffsetMultipler *= 1.2f;

		ActiveMob outputObject = new ActiveMob();
		MobBinder.Add(outputObject);

		// Lanes 0 and 1 are turned 180° to face oncoming traffic.
		int orientation =  track < 2 ? 1 : 0;
		Quaternion orientationRotation = Quaternion.Euler(0, 180 * orientation, 0);
		Vector3 generationVector = Vector3.right * CarMovement.TrackToX(track) + Vector3.forward * (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z + spawnOffset);

		if (!trailer) {
			Mob free = trucksContainer.GetFree(true);
			free.GFX.transform.position = generationVector;
			free.GFX.transform.rotation = transform.rotation * orientationRotation;
			outputObject.truck = free;
		} else {
			Mob freeTruck = semiTrucksContainer.GetFree(true);
			freeTruck.GFX.transform.position = generationVector;
			freeTruck.GFX.transform.rotation = transform.rotation * orientationRotation;
			outputObject.truck = freeTruck;
			if (dropping) {
				Mob freeTrailer = droppingTrailersContainer.GetFree(true);
				// The trailer sits zOffset along the truck's forward direction and is parented to
				// the truck graphics, so it follows the truck.
				freeTrailer.GFX.transform.position = generationVector + freeTruck.transform.forward * freeTruck.zOffset;
				freeTrailer.GFX.transform.rotation = transform.rotation * orientationRotation;
				outputObject.droppingTrailer = freeTrailer;
				freeTrailer.transform.parent = freeTruck.GFX.transform;
			} else {
				Mob freeTrailer = trailersContainer.GetFree(true);
				freeTrailer.GFX.transform.position = generationVector + freeTruck.transform.forward * freeTruck.zOffset;
				freeTrailer.GFX.transform.rotation = transform.rotation * orientationRotation;
				outputObject.trailer = freeTrailer;
				freeTrailer.transform.parent = freeTruck.GFX.transform;
			}
		}

		// Rotating Vector3.right by 180° about y gives −x, so this flips the truck's x scale in
		// the south lanes.
		outputObject.truck.GFX.transform.localScale = Vector3.up * outputObject.truck.GFX.transform.localScale.y +
			orientationRotation * Vector3.right * outputObject.truck.GFX.transform.localScale.x +
				Vector3.forward *  outputObject.truck.GFX.transform.localScale.z;

		_lastTruckTime[track] = Time.time;
		// Example: 2 × 1.2 × 1.0 × 130 / (100 × 0.5) = 6.24 s in lane 2 with Speed 100. The random
		// factor ranges from 0.75 to 1.25. This uses Speed itself, not speedPlayerScale.
		_truckInterval[track] = floatGenerationOffsetMultipler * generationOffsetMultipler * ((float)_rand.NextDouble() / 2f + 0.75f) * offsetBetweenSpawns / (SingletonBehaviour<PlayerManager>.instance.Speed * LaneMultipler(track));

		_mobs.Add(outputObject);
		_lanePopulation[track]++;
		mobCount++;
	}

	/// <summary>
	/// Works like AddTruck but takes one car from the police pool. It uses no trailer, no scale
	/// flip and no 1.2 factor.
	/// </summary>
	private void AddPolice(int track, float generationOffsetMultipler = 1) {
		if (policeContainer.free == false)
			return;

		ActiveMob outputObject = new ActiveMob();
		MobBinder.Add(outputObject);

		int orientation =  track < 2 ? 1 : 0;
		Quaternion orientationRotation = Quaternion.Euler(0, 180 * orientation, 0);
		Vector3 generationVector = Vector3.right * CarMovement.TrackToX(track) + Vector3.forward * (SingletonBehaviour<PlayerManager>.instance.player.transform.position.z + spawnOffset);

		Mob free = policeContainer.GetFree(true);
		free.GFX.transform.position = generationVector;
		free.GFX.transform.rotation = transform.rotation * orientationRotation;
		outputObject.police = free;

		_lastTruckTime[track] = Time.time;
		_truckInterval[track] = floatGenerationOffsetMultipler * generationOffsetMultipler * ((float)_rand.NextDouble() / 2f + 0.75f) * offsetBetweenSpawns / (SingletonBehaviour<PlayerManager>.instance.Speed * LaneMultipler(track));
		
		_mobs.Add(outputObject);
		_lanePopulation[track]++;
		mobCount++;
	}

	/// <summary>
	/// Lanes 0 and 3 are slowed by slowLaneMultipler. With the defaults lane 0 gives 0.5 × 0.7 =
	/// 0.35 and lane 1 gives 0.5. Any lane outside 0–3 returns −1.
	/// </summary>
	private float LaneMultipler(int i) {
		switch(i) {
		case 0: return southVelocityMultipler * slowLaneMultipler;
		case 1: return southVelocityMultipler;
		case 2: return northVelocityMultipler;
		case 3: return northVelocityMultipler * slowLaneMultipler;
		default: return -1.0f;
		};
	}
}
