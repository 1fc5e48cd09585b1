/*
 * In multiplayer mode, converts the single-player scene into a networked one during Awake. It
 * removes single-player controllers, the tutorial, door, interaction and replay objects, replaces
 * base Points and all PointsOnCollision components with network counterparts, collects reset
 * scripts and lowers combo thresholds. Start then hands the captured music player to
 * MultiplayerGameflowController. Fractured objects register snapshots through
 * registerNewFracturePoints, and ResetScene uses all stored lists to clear loose chunks, return
 * surviving objects to their start poses, rebuild or restore fractured objects, and reset combos
 * and other scripts. Outside multiplayer mode it destroys the NetworkControllers object and
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MultiplayerSceneInitializer : MonoBehaviour
{
	/// <summary>
	/// Thresholds read by initializeCombos to decide how much to lower a combo's requirement; the
	/// amounts subtracted (3, 2, 1) are written in that method, not derived from these values.
	/// </summary>
	const int REQUIRED_ITEMS_SMALL_COMBO = 3;
	const int REQUIRED_ITEMS_MEDIUM_COMBO = 6;
	const int REQUIRED_ITEMS_LARGE_COMBO = 9;
	private ObjectInitializer objectInitializer;
	private MusicPlayer musicPlayer;	
	/// <summary>
	/// Filled from a scene search in initializeAllLists and cleared at its end, once each original
	/// component has been replaced and destroyed.
	/// </summary>
	private List<PointsOnCollision> allPointsOnCollisionOnScene;	//guardado en awake
	private List<Points> allPointsOnScene;
	/// <summary>
	/// Network replacements created in initializeAllLists; entries whose objects were destroyed
	/// read as null and are removed by resetNormalObjects.
	/// </summary>
	public List<NetworkPointsOnCollision> allNetworkPointsOnCollisionOnScene;	//guardado en awake
	public List<NetworkPoints> allNetworkPointsOnScene;//guardado en awake	
	/// <summary>
	/// Filled by registerNewFracturePoints; each entry is the snapshot resetFracturedObjects uses
	/// to rebuild or restore a fractured object.
	/// </summary>
	public List<FracturePoints> allFracturePointsOnScene;	//guardado en awake
	/// <summary>
	/// Every MonoBehaviour implementing ResetObjectInterface found on converted objects;
	/// resetOtherObjects calls reset() on each.
	/// </summary>
	public List<ResetObjectInterface> allObjectsToReset; //guardado en awake
	public List<Combo> combos;
		
	/// <summary>
	/// Serializable snapshot of a fractured object's scoring and sound settings plus its start
	/// transform, copied from its PointsOnCollision so the object can be recreated after it breaks.
	/// </summary>
	[System.Serializable]
	public class FracturePoints
	{		
		public Object fracturedObject;
		public customFracture customFractureReference;
		public LayerMask instantPointsMask;
		public LayerMask conditionalPointsMask;
		public float minVelocityToConditionalPoints = 3.0f;
		public int PointsForMess = 1;
		public bool useDefaulSoundOnCrashIfNone = false;
		public PointsOnCollision.CrashSounds crashSound;
		public Points.materialType soundOnCollision;
		public float timeBetweenSounds = 0.2f;
		public float maxVolumeSpeed = 5.0f;
		public Color color = Color.white;
		public string displayName = string.Empty;
		public Vector3 startPosition;
		public Vector3 startScale;
		public Quaternion startRotation;
		public Transform startParent;
		public int minimumQualityToChange;
		public Material newMaterial;
		
		public FracturePoints(PointsOnCollision points,  FractureReplace fracture, Vector3 localScale, Quaternion startRotation, Transform startParent, customFracture customFractureReference, int minimumQualityToChange = 1, Material newMaterial = null)
		{						
			fracturedObject = fracture.fracturedObject;
			this.customFractureReference = customFractureReference;
			// If a mask includes the Player layer, the OtherPlayers layer is added to it so remote
			// players trigger the same points.
			int playerLayerIndex = LayerMask.NameToLayer("Player");
			int otherPlayerLayerIndex = LayerMask.NameToLayer("OtherPlayers");
			instantPointsMask = points.instantPointsMask;
			conditionalPointsMask = points.conditionalPointsMask;
			// Example: with Player on layer 8 and OtherPlayers on layer 9, a mask of 256 has bit 8
			// set and becomes 256 | 512 = 768.
			if ((1 << playerLayerIndex & instantPointsMask.value) != 0)
			{
				instantPointsMask |= 1 << otherPlayerLayerIndex;
			}
			if ((1 << playerLayerIndex & conditionalPointsMask.value) != 0)
			{
				conditionalPointsMask |= 1 << otherPlayerLayerIndex;
			}

				// Callers without a custom color pass 1 and leave newMaterial null.
				this.minimumQualityToChange = minimumQualityToChange;
				this.newMaterial = newMaterial;
				minVelocityToConditionalPoints = points.minVelocityToConditionalPoints;
				color = points.color;
				PointsForMess = points.PointsForMess;
				soundOnCollision = points.soundOnCollision;
				maxVolumeSpeed = points.maxVolumeSpeed;
				crashSound = points.crashSound;
				displayName = points.displayName;
				timeBetweenSounds = points.timeBetweenSounds;							
				// Position comes from the component's stored StartPosition, while scale, rotation
				// and parent come from the caller's arguments.
				startPosition = points.StartPosition;
				startScale = localScale;
				this.startRotation = startRotation;
				this.startParent = startParent;
		}
	}

	/// <summary>
	/// Assigned only in Awake, and only when GameState.MultiplayerMode is true.
	/// </summary>
	private static MultiplayerSceneInitializer instance;
	public static MultiplayerSceneInitializer Instance
	{
		get
		{
			return instance;
		}
	}



	/// <summary>
	/// Destroyed at the end of multiplayer Awake, after the point lists are built.
	/// </summary>
	public List<GameObject> additionalObjectsToDestroy;
	// Use this for initialization
	void Awake()
	{
		if (GameState.MultiplayerMode)
		{
			MultiplayerSceneInitializer.instance = this;
			
			// Se obtiene algunas referencias necesario en varios componentes
			GameflowController gameflow = FindObjectOfType<GameflowController>();
			objectInitializer = gameflow.initializer;
			musicPlayer = gameflow.musicPlayer;
			
			// Borrado de elementos del gameflow para un correcto funcionamiento
			if (gameflow != null)
			{
				// Each time-challenge activator's GameObject is destroyed, walking the array from
				// the end.
				for (int i = gameflow.timeChallengeActivators.Length - 1; i >= 0; i--)
				{
					Destroy(gameflow.timeChallengeActivators[i].gameObject);
				}
			}
			Destroy(gameflow.gameObject);
						
			TutorialSingleton tutorialInstance = FindObjectOfType<TutorialSingleton>();
			if (tutorialInstance != null)
			{
				Destroy(tutorialInstance.gameObject);
			}
			Destroy(FindObjectOfType<DoorController>().gameObject);
			Destroy(FindObjectOfType<InteractionController>().gameObject);			
			// Interaction components are removed one by one, leaving their GameObjects, whereas
			// the door, interaction controller and replayer lose their whole objects.
			Interaction[] interactionScripts = FindObjectsOfType<Interaction>();
			for (int i = interactionScripts.Length - 1; i >= 0; i--)
			{
				Destroy(interactionScripts[i]);
			}
			Destroy(FindObjectOfType<EveryplayReplayer>().gameObject);
			
			// Obtiene el script ObjectInitializer de no encontrarse en la escena
			if (objectInitializer == null)
			{
				objectInitializer = FindObjectOfType<ObjectInitializer>();
			}

			// Runs in Awake so the network point components exist before any Start method runs.
			initializeAllLists();
			
			for (int i = 0; i < additionalObjectsToDestroy.Count; i++)
			{
				Destroy(additionalObjectsToDestroy[i]);
			}
		}
		else
		{
			// Single-player path: the network controller object and this component are removed so
			// none of the conversion happens.
			Destroy(GameObject.Find("NetworkControllers"));
			Destroy(this);
		}
	}
	
	void Start()
	{
		// Repeats the mode check so the multiplayer gameflow is only initialized in multiplayer
		// mode.
		if (GameState.MultiplayerMode)
		{
			initializeGameflowController();
		}
	}
	
	void initializeGameflowController()
	{
		MultiplayerGameflowController.Instance.initialize(musicPlayer);
	}
	
	/*
	 * Se obtiene la informacion de los objetos para crear los equivalentes
	 * en red y eliminar los originales de los no necesarios
	 * 
	 */ 
	void initializeAllLists()
	{
		// Se obtiene los puntos instanciados en la escena
		allPointsOnCollisionOnScene = new List<PointsOnCollision>(FindObjectsOfType<PointsOnCollision>());
		allPointsOnScene = new List<Points>(FindObjectsOfType<Points>());			
		allNetworkPointsOnCollisionOnScene = new List<NetworkPointsOnCollision>();
		allNetworkPointsOnScene = new List<NetworkPoints>();
		allFracturePointsOnScene = new List<FracturePoints>();
		allObjectsToReset = new List<ResetObjectInterface>();
		combos = new List<Combo>(FindObjectsOfType<Combo>());
		
		

		
		// recorre todos los elementos de la lista
		for (int i = 0; i < allPointsOnScene.Count; i++)
		{
			GameObject gameObject = allPointsOnScene[i].gameObject;
			
			// Only components for which isBaseClass() is true are converted and destroyed; any
			// other Points component is left in place.
			if (allPointsOnScene[i].isBaseClass())	// Si el componente hardcodeado es el original y no ha sido cambiado 
			{
				// setBaseClassVariables copies the original's settings before the original is
				// destroyed at the end of this block.
				NetworkPoints networkPoints = gameObject.AddComponent<NetworkPoints>();								
				networkPoints.setBaseClassVariables(allPointsOnScene[i]);								
				allNetworkPointsOnScene.Add(networkPoints);				
				
				// NetworkInitRigidbody is added once per object; an existing one is kept.
				if (gameObject.GetComponent<NetworkInitRigidbody>() == null)
				{
					gameObject.AddComponent<NetworkInitRigidbody>();
				}
				
				MonoBehaviour[] components = gameObject.GetComponents<MonoBehaviour>();
				ResetObjectInterface[] resetScripts;
				// Reflection over each component's interfaces finds every ResetObjectInterface
				// implementer on the object, so ResetScene can reset them later.
				resetScripts = components.Where(item => item.GetType().GetInterfaces().Any(k => k == typeof(ResetObjectInterface))).Select(item => (ResetObjectInterface)item).ToArray();
				if (resetScripts != null)
				{
					for (int j = 0; j < resetScripts.Length; j++)
					{
						allObjectsToReset.Add(resetScripts[j]);
					}
				}

				Destroy(allPointsOnScene[i]);
				
			}
		}

		for (int i = 0; i < allPointsOnCollisionOnScene.Count; i++)
		{
			GameObject gameObject = allPointsOnCollisionOnScene[i].gameObject;
			// Unlike the Points loop, every PointsOnCollision is converted without a base-class
			// check.
			NetworkPointsOnCollision networkPointsOnCollision = gameObject.AddComponent<NetworkPointsOnCollision>();								
			networkPointsOnCollision.setBaseClassVariables(allPointsOnCollisionOnScene[i]);								
			allNetworkPointsOnCollisionOnScene.Add(networkPointsOnCollision);
			
			// Objects carrying FractureReplace get no NetworkInitRigidbody.
			if ((gameObject.GetComponent<NetworkInitRigidbody>() == null) && (gameObject.GetComponent<FractureReplace>() == null))
			{				
				gameObject.AddComponent<NetworkInitRigidbody>();
			}
			
			MonoBehaviour[] components = gameObject.GetComponents<MonoBehaviour>();
			if (components != null)
			{
				ResetObjectInterface[] resetScripts;
				resetScripts = components.Where(item => item.GetType().GetInterfaces().Any(k => k == typeof(ResetObjectInterface))).Select(item => (ResetObjectInterface)item).ToArray();
				if (resetScripts != null)
				{
					for (int j = 0; j < resetScripts.Length; j++)
					{
						allObjectsToReset.Add(resetScripts[j]);
					}
				}
			}

			Destroy(allPointsOnCollisionOnScene[i]);
		}		
		
		initializeCombos();
		
		// Se limpia toda la informacion original
		allPointsOnScene.Clear();
		allPointsOnCollisionOnScene.Clear();					
	}
	
	void initializeCombos()
	{
		// Lowers each combo's requirement: 9 or more loses 3, 6 to 8 loses 2, 3 to 5 loses 1,
		// fewer than 3 stays the same. For example 9 becomes 6, 7 becomes 5, 4 becomes 3 and 2
		// stays 2.
		int combosRequiredItems = 0;
		for (int i = 0; i < combos.Count; i++)
		{
			combosRequiredItems = combos[i].requiredItems;
			if (combosRequiredItems >= REQUIRED_ITEMS_LARGE_COMBO)
			{				
				combos[i].requiredItems -= 3;
			}
			else if(combosRequiredItems >= REQUIRED_ITEMS_MEDIUM_COMBO)
			{				
				combos[i].requiredItems -= 2;
			}
			else if(combosRequiredItems >= REQUIRED_ITEMS_SMALL_COMBO)
			{
				combos[i].requiredItems--;
			}
		}
	}							
 
	/// <summary>
	/// Stores a FracturePoints snapshot of the object and swaps its PointsOnCollision for a
	/// NetworkPointsOnCollision. With no custom color the snapshot uses minimum quality 1 and no
	/// material. The new component is not added to allNetworkPointsOnCollisionOnScene;
	/// resetFracturedObjects handles this object through the snapshot.
	/// </summary>
	public void registerNewFracturePoints(PointsOnCollision points,  FractureReplace fractureReplace, Vector3 localScale, Quaternion startRotation, Transform startParent, customFracture customFractureReference, ChangeCustomColor customColor)
	{
		if (customColor != null)
		{
			allFracturePointsOnScene.Add(new FracturePoints(points, fractureReplace, localScale, startRotation, startParent, customFractureReference, customColor.minimumQualityToChange, customColor.newMaterial));
		}
		else
		{
			allFracturePointsOnScene.Add(new FracturePoints(points, fractureReplace, localScale, startRotation, startParent, customFractureReference, 1));
		}
		GameObject gameObject = points.gameObject;

		NetworkPointsOnCollision pointsOnCollision = gameObject.AddComponent<NetworkPointsOnCollision>();
		pointsOnCollision.setBaseClassVariables(points);
		Destroy(points);
	}

	/// <summary>
	/// Loose chunks are cleared first, then surviving point objects and fractured objects are
	/// restored, and finally combos and the collected reset scripts are reset.
	/// </summary>
	public void ResetScene()
	{
		clearAllChunks();
		resetNormalObjects();
		resetFracturedObjects();
		resetCombos();
		resetOtherObjects();
	}
	
	void resetCombos()
	{
		for (int i = 0; i < combos.Count; i++)
		{
			combos[i].reset();
		}
	}

	void resetOtherObjects()
	{
		for (int i = 0; i < allObjectsToReset.Count; i++)
		{
			allObjectsToReset[i].reset();
		}
	}
	
	void clearAllChunks()
	{
		// Only detached chunks are destroyed; chunks still attached stay part of their object.
		FracturedChunk[] fracturedChunks = FindObjectsOfType<FracturedChunk>();
		for (int i = fracturedChunks.Length - 1; i >= 0; i--)
		{
			if (fracturedChunks[i].IsDetachedChunk)
			{
				Destroy(fracturedChunks[i].gameObject);
			}
		}
	}
	
	// Resetea y reubica todos los puntos que no han sido destruidos.
	void resetNormalObjects()
	{
		// Walks backwards so RemoveAt does not skip entries; destroyed objects compare equal to
		// null and are dropped from the list for good.
		for (int i = allNetworkPointsOnCollisionOnScene.Count - 1; i >= 0; i--)
		{
			if (allNetworkPointsOnCollisionOnScene[i] != null)
			{
				allNetworkPointsOnCollisionOnScene[i].Reset();
				allNetworkPointsOnCollisionOnScene[i].transform.position = allNetworkPointsOnCollisionOnScene[i].StartPosition;
				allNetworkPointsOnCollisionOnScene[i].transform.rotation = allNetworkPointsOnCollisionOnScene[i].StartRotation;
				allNetworkPointsOnCollisionOnScene[i].Reset();
			} else {
				allNetworkPointsOnCollisionOnScene.RemoveAt(i);
			}
		}
		
		for (int i = allNetworkPointsOnScene.Count - 1; i >= 0; i--)
		{
			if (allNetworkPointsOnScene[i] != null)
			{
				allNetworkPointsOnScene[i].Reset();
				allNetworkPointsOnScene[i].transform.position = allNetworkPointsOnScene[i].StartPosition;
				allNetworkPointsOnScene[i].transform.rotation = allNetworkPointsOnScene[i].StartRotation;
				allNetworkPointsOnScene[i].Reset();
			} else {
				allNetworkPointsOnScene.RemoveAt(i);
			}
		}		
		
	}
	
	// Si no se encuentra la clase en la escena se debe instanciar como nuevo
	// Caso contrario se debe resetear el objeto para restaurar los puntos
	// y sonidos basicos establecidos al crearse el objeto
	void resetFracturedObjects()
	{
		for (int i = 0; i < allFracturePointsOnScene.Count; i++)
		{			
			if (allFracturePointsOnScene[i] != null)
			{
				// A null reference means the fractured object is gone, so a fresh copy is
				// instantiated from fracturedObject at the stored position and rotation.
				if (allFracturePointsOnScene[i].customFractureReference == null)
				{
					GameObject gameObjectInstance;
					// The as cast yields null if fracturedObject is not a GameObject; then nothing
					// is built and the reference stays null, so the next reset tries again.
					gameObjectInstance = Instantiate(allFracturePointsOnScene[i].fracturedObject, allFracturePointsOnScene[i].startPosition, allFracturePointsOnScene[i].startRotation) as GameObject;			
					if (gameObjectInstance != null)
					{
						gameObjectInstance.transform.parent = allFracturePointsOnScene[i].startParent;
						gameObjectInstance.name = allFracturePointsOnScene[i].displayName;
						gameObjectInstance.transform.localScale = allFracturePointsOnScene[i].startScale;
						
						PointsOnCollision points = gameObjectInstance.GetComponent<PointsOnCollision>();
						customFracture newCustomFracture = gameObjectInstance.GetComponent<customFracture>();
						// Storing the new customFracture makes the next ResetScene restore this
						// instance instead of creating another.
						allFracturePointsOnScene[i].customFractureReference = newCustomFracture;

						// The stored material is applied only when the current quality level
						// reaches the minimum; for example, minimum 1 with QualityLevel 2 applies
						// it.
						if((allFracturePointsOnScene[i].newMaterial != null) && 
								(allFracturePointsOnScene[i].minimumQualityToChange <= QualityController.Instance.QualityLevel))
						{
							ChangeColorFractured customColor = gameObjectInstance.GetComponent<ChangeColorFractured>();
							if(customColor)
							{
								if(customColor.changeOutsideColor)
								{
									customColor.changeColorOutside(allFracturePointsOnScene[i].newMaterial);
								}
								if(customColor.changeInsideColor)
								{
									customColor.changeColorInside(allFracturePointsOnScene[i].newMaterial);
								}
							}
						}
						
						// The saved settings are copied onto the new PointsOnCollision, then it is
						// replaced by a network component, as in registerNewFracturePoints but
						// without adding a second snapshot.
						if (points != null)
						{
							points.instantPointsMask = allFracturePointsOnScene[i].instantPointsMask;
							points.conditionalPointsMask = allFracturePointsOnScene[i].conditionalPointsMask;
							points.minVelocityToConditionalPoints = allFracturePointsOnScene[i].minVelocityToConditionalPoints;
							points.color = allFracturePointsOnScene[i].color;
							points.PointsForMess = allFracturePointsOnScene[i].PointsForMess;
							points.soundOnCollision = allFracturePointsOnScene[i].soundOnCollision;
							points.maxVolumeSpeed = allFracturePointsOnScene[i].maxVolumeSpeed;
							points.crashSound = allFracturePointsOnScene[i].crashSound;
							points.displayName = allFracturePointsOnScene[i].displayName;
							points.timeBetweenSounds = allFracturePointsOnScene[i].timeBetweenSounds;
							
							NetworkPointsOnCollision networkPointsOnCollision = gameObjectInstance.AddComponent<NetworkPointsOnCollision>();								
							networkPointsOnCollision.setBaseClassVariables(points);								
							networkPointsOnCollision.Reset();
							
							Destroy(points);
						}						
					}
				}
				else
				{
					// The object still exists, so it is moved, rescaled and reparented to its
					// stored start state; this relies on the NetworkPointsOnCollision that
					// registerNewFracturePoints added.
					Transform customFractureTransform = allFracturePointsOnScene[i].customFractureReference.transform;
					customFractureTransform.GetComponent<NetworkPointsOnCollision>().Reset();
					customFractureTransform.position = allFracturePointsOnScene[i].startPosition;
					customFractureTransform.rotation = allFracturePointsOnScene[i].startRotation;
					customFractureTransform.localScale = allFracturePointsOnScene[i].startScale;
					customFractureTransform.parent = allFracturePointsOnScene[i].startParent;
					customFractureTransform.GetComponent<NetworkPointsOnCollision>().Reset();
				}
			}
		}

	}
}
