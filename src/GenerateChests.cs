/*
 * Spawns pooled chests from this object's position at random intervals once it is more than 20
 * units ahead of the player. Each chest gets a throw that depends on the generation type. Start
 * turns the weights into fractions, and Update asks ChestManager for a chest and launches it.
 */
using UnityEngine;

public class GenerateChests : MonoBehaviour
{
    public Vector3 spawnPoint = Vector3.zero;
	public float spawnDelay = 1f;
	public float spawnIntervalMin = 1f;
	public float spawnIntervalMax = 2f;
	        
    public ChestType[] chests;      
	public float[] probality;
	
	public static bool generateOnlyGold;
	private System.Random _rand = WorldManager.rand;

	private float _startTime;
	private int _lane;


	public GameObject MB0;

	public ChestManager.ChestGenerationType chestGenType;


	private float currentInterval;
	private float _lastSpawn;
	
	void Start()
	{		
		_startTime = Time.time;
		
		_lane = CarMovement.XToTrack(transform.position.x);
				
		// Plain generators on lanes below 2 disable themselves, so Update never runs for them.
		if (_lane < 2 && chestGenType == ChestManager.ChestGenerationType.plain) { enabled = false; }
	
		currentInterval = spawnIntervalMin;
		
		// Scales the weights to sum to 1. For example, {1, 3} becomes {0.25, 0.75}. If the weights
		// sum to zero, the entries become NaN or infinity.
		float summ = 0;
		
		foreach (float weight in probality)
		{
			summ += weight;
		}
		
		for (int i = 0; i < probality.Length; i++)
		{
			probality[i] /= summ;
		}
	}
		
	void Update()
	{
        if (!MobManager.instance.generationOn) return;
        if ((transform.position.z - PlayerManager.instance.player.transform.position.z) <= 20f) return;
	    // Waits out both the current interval since the last spawn and the initial spawnDelay.
	    if (Time.time <= _lastSpawn + currentInterval || Time.time <= _startTime + spawnDelay) return;
		GameObject go = ChestManager.instance.GenerateForMob(generateOnlyGold, chestGenType);
        if (go == null)
            return;

		go.transform.position = transform.position;
        go.transform.position = transform.TransformPoint(spawnPoint);
		go.transform.localRotation = Quaternion.identity * Quaternion.Euler(0, (float)_rand.NextDouble()*360f, 0) ;
		go.GetComponent<ChestBehaviour>().lane = 0;
		go.GetComponent<ChestBehaviour>().SetUpDynamic();
		// Picks one of five steps from min up to min + 0.8 × range. For min 1 and max 2, that is
		// 1.0, 1.2, 1.4, 1.6 or 1.8 seconds.
		currentInterval = spawnIntervalMin + (spawnIntervalMax - spawnIntervalMin) * (_rand.Next() % 5 / 5f);

		if (chestGenType == ChestManager.ChestGenerationType.plain)
		{
      		go.rigidbody.AddForce(Vector3.up, ForceMode.VelocityChange);
			// The backward kick is (200 / Speed)². At Speed 100 it is 4. The other generation type
			// uses the plain ratio, which is 2 at the same speed.
			go.rigidbody.AddForce(Vector3.back * Mathf.Pow(200f / PlayerManager.instance.Speed, 2), ForceMode.VelocityChange);
		}
		else
		{
			go.rigidbody.AddForce(Vector3.down * 5f, ForceMode.VelocityChange);
			go.rigidbody.AddForce(Vector3.back * Mathf.Pow(200f / PlayerManager.instance.Speed, 1), ForceMode.VelocityChange);
		}
		
		go.rigidbody.AddForce(Vector3.left * 3 * ((4 - _rand.Next() % 4) / 4), ForceMode.VelocityChange);
		go.rigidbody.AddTorque(-Vector3.right * 10, ForceMode.VelocityChange);	

        _lastSpawn = Time.time;
	}

}
