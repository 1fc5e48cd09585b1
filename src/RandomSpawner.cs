/*
 * Spawns one of two objects at this transform when the component starts: a primary object chosen
 * by a random roll, or a fallback otherwise. Awake scales the odds in single player when the
 * primary prefab carries a gem or gold script, and in multiplayer destroys the spawner when either
 * prefab does. Start loads spawn and use counters from prefs, forces the fallback when a limit is
 * reached or quality is too low, and tryToSpawn then spawns at once or after a delay. With
 * saveInPrefs, each spawn raises the saved spawn count; addUsedCount stores the use count.
 */
using UnityEngine;

public class RandomSpawner : MonoBehaviour {
	
	public bool isSpawnQualityDependant;
	public int minimumQuality;

	public bool isSpawnRandom = true;
	
	public float spawnChanceFirstTime = 1.0f;	
	public float spawnChanceNextTime = 1.0f;
	
	public bool isObjectAPrefab;
	public Object objectToSpawn;
	
	public bool isSecondaryObjectAPrefab;
	public Object objectToSpawnIfNot;
	
	public bool spawnAfterTime;
	public bool isSpawnTimeRandom = true;
	public float minSpawnTime;
	public float maxSpawnTime = 60.0f;
	
	public bool isFirstSpawn = true;
	
	private int spawnCount = 0;
	
	public int maxSpawnCount = 0;
	public int maxUsedCount = 0;
	private int usedCount = 0;
	
	public bool saveInPrefs;
	public string prefsID;
	public bool isLevelExclusive;
	
	public GameObject helperToHide;
	
	bool spawnSecondary = false;
	
	bool hasSpawnedPrimary = false;
	bool hasSpawnedSecondary = false;
	
	void Awake()
	{
		if (GameState.MultiplayerMode)
		{
			// The check runs only when isObjectAPrefab is set, but looks at both fields; both must
			// hold GameObjects, since the casts throw otherwise.
			if (isObjectAPrefab)
			{
				if (objectToSpawn != null)
				{
					if (((GameObject)objectToSpawn).GetComponent<GoldScript>() != null)
					{
						// DestroyImmediate removes the spawner during Awake, so Start never runs
						// and nothing spawns.
						DestroyImmediate(this.gameObject);
						return;
					}
					else if (((GameObject)objectToSpawn).GetComponent<GemScript>() != null)
					{
						DestroyImmediate(this.gameObject);
						return;
					}
				}
				
				if (objectToSpawnIfNot != null)
				{
					if (((GameObject)objectToSpawnIfNot).GetComponent<GoldScript>() != null)
					{
						DestroyImmediate(this.gameObject);
						return;
					}
					else if (((GameObject)objectToSpawnIfNot).GetComponent<GemScript>() != null)
					{
						DestroyImmediate(this.gameObject);
						return;
					}
				}
			}
		}
		else
		{
			if (isObjectAPrefab && objectToSpawn != null)
			{
				if (((GameObject)objectToSpawn).GetComponent<GemScript>() != null)
				{
					// The scaled chances are not capped, so a result at or above 1 makes a primary
					// spawn close to certain.
					spawnChanceFirstTime *= ConfigData.GEM_PROBABILITY_MULTIPLIER;
					spawnChanceNextTime *= ConfigData.GEM_PROBABILITY_MULTIPLIER;
				}
				else if (((GameObject)objectToSpawn).GetComponent<GoldScript>() != null)
				{
					spawnChanceFirstTime *= ConfigData.GOLD_PROBABILITY_MULTIPLIER;
					spawnChanceNextTime *= ConfigData.GOLD_PROBABILITY_MULTIPLIER;
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		
		spawnSecondary = false;
		
		if (helperToHide != null)
		{
			// The helper object is destroyed before any spawn.
			Destroy(helperToHide);
		}
		
		if (saveInPrefs)
		{
			if (isLevelExclusive)
			{
				// Counters default to 0 when nothing is saved; without saveInPrefs both stay 0, so
				// the limits below cannot trigger at start.
				spawnCount = PrefsKeys.getSpawnCount(prefsID, 0, Levels.Instance.getActiveLevel());
				usedCount = PrefsKeys.getSpawnEventCount(prefsID, 0, Levels.Instance.getActiveLevel());
			}
			else
			{
				spawnCount = PrefsKeys.getSpawnCount(prefsID, 0);
				usedCount = PrefsKeys.getSpawnEventCount(prefsID, 0);
			}
		}
		
		// A limit of 0 means no limit; e.g. maxSpawnCount 3 with 3 saved spawns forces the
		// fallback.
		if (maxSpawnCount > 0 && spawnCount >= maxSpawnCount)
		{
			spawnSecondary = true;
		}
		
		if (maxUsedCount > 0 && usedCount >= maxUsedCount)
		{
			spawnSecondary = true;
		}
		
		// QualityController.Instance must exist whenever the spawn depends on quality.
		if (isSpawnQualityDependant && QualityController.Instance.QualityLevel < minimumQuality)
		{
			spawnSecondary = true;
		}
		
		tryToSpawn();
	}
	
	void tryToSpawn()
	{
		if (spawnSecondary)
		{
			// With no fallback object configured, nothing spawns in this case.
			if (objectToSpawnIfNot == null) {
				return;
			}
			
			if (spawnAfterTime)
			{
				float time = maxSpawnTime;
				
				if (isSpawnTimeRandom)
				{
					// Uniform delay between minSpawnTime and maxSpawnTime; e.g. 10 and 60 with a
					// roll of 0.5 give 35 seconds. Without random timing the delay is
					// maxSpawnTime.
					time = minSpawnTime + Random.value * (maxSpawnTime - minSpawnTime);
				}
				
				Invoke("spawnObject2", time);
			}
			else
			{
				spawnObject2();
			}
		}
		else if ((Random.value < spawnChanceFirstTime && spawnCount == 0) ||
			(Random.value < spawnChanceNextTime && spawnCount > 0))
		{
			// Reached when a roll beats spawnChanceFirstTime with no saved spawns, or
			// spawnChanceNextTime after earlier ones; e.g. a first-time chance of 0.3 gives the
			// primary about 30% of the time.
			if (spawnAfterTime)
			{
				float time = maxSpawnTime;
				
				if (isSpawnTimeRandom)
				{
					time = minSpawnTime + Random.value * (maxSpawnTime - minSpawnTime);
				}
				
				Invoke("spawnObject1", time);
			}
			else
			{
				spawnObject1();
			}
		}
		else
		{
			// A failed roll falls back to the secondary object, if any.
			if (objectToSpawnIfNot == null) {
				return;
			}
			
			if (spawnAfterTime)
			{
				float time = maxSpawnTime;
				
				if (isSpawnTimeRandom)
				{
					time = minSpawnTime + Random.value * (maxSpawnTime - minSpawnTime);
				}
				
				Invoke("spawnObject2", time);
			}
			else
			{
				spawnObject2();
			}
		}
	}
	
	/// <summary>
	/// Parameterless wrappers so Invoke can start a spawn by method name.
	/// </summary>
	public void spawnObject1()
	{
		spawnObject(true);
	}
	
	public void spawnObject2()
	{
		spawnObject(false);
	}
	
	GameObject instantiatePrefab(Object prefabToInstantiate)
	{
		GameObject spawnedPrefab = Instantiate(prefabToInstantiate, transform.position, transform.rotation) as GameObject;
		return spawnedPrefab;
	}
	
	void spawnObject(bool isPrimary)
	{
		GameObject spawnedObject;
		
		if (isPrimary)
		{
			if (isObjectAPrefab)
			{
				spawnedObject = instantiatePrefab(objectToSpawn);
				// Parented to the spawner and zeroed locally, so the copy takes the spawner's pose
				// and moves with it.
				spawnedObject.transform.parent = this.transform;
				spawnedObject.transform.localPosition = Vector3.zero;
				spawnedObject.transform.localRotation = Quaternion.identity;
			}
			else
			{
				// A non-prefab object is an existing scene object that is only activated, not
				// copied; a second spawn reactivates the same object.
				spawnedObject = objectToSpawn as GameObject;
				spawnedObject.SetActive(true);
			}
			
			hasSpawnedPrimary = true;
		}
		else
		{
			if (isSecondaryObjectAPrefab)
			{
				spawnedObject = instantiatePrefab(objectToSpawnIfNot);
				spawnedObject.transform.parent = this.transform;
				spawnedObject.transform.localPosition = Vector3.zero;
				spawnedObject.transform.localRotation = Quaternion.identity;
			}
			else
			{
				spawnedObject = objectToSpawnIfNot as GameObject;
				spawnedObject.SetActive(true);
			}
			
			hasSpawnedSecondary = true;
		}
		
		// Primary and fallback spawns both raise the saved count, so fallback spawns also count
		// toward maxSpawnCount.
		if (saveInPrefs)
		{
			if (isLevelExclusive)
			{
				PrefsKeys.increaseSpawnCount(prefsID, 1, Levels.Instance.getActiveLevel());
			}
			else
			{
				PrefsKeys.increaseSpawnCount(prefsID, 1);
			}
		}
	}
	
	public void addUsedCount(int value)
	{
		// The new use count is written to prefs at once, but it changes the primary-or-fallback
		// choice only on a later Start.
		usedCount += value;
		
		if (isLevelExclusive)
		{
			PrefsKeys.setSpawnEventCount(prefsID, usedCount, Levels.Instance.getActiveLevel());
		}
		else
		{
			PrefsKeys.setSpawnEventCount(prefsID, usedCount);
		}
	}
	
	public bool HasSpawnedPrimary
	{
		get
		{
			return hasSpawnedPrimary;
		}
	}
	
	public bool HasSpawnedSecondary
	{
		get
		{
			return hasSpawnedSecondary;
		}
	}
}
