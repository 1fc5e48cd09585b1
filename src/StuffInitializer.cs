using UnityEngine;

/// <summary>
/// Stuff initializer - initializes character's items
/// </summary>
public class StuffInitializer : MonoBehaviour 
{
	/// <summary>
	/// Original's gameobject
	/// </summary>
	private Transform hat, collar, glasses;
	private Transform[] shoes;
	
	/// <summary>
	/// The stats.
	/// Handles references to character's items
	/// </summary>
	private CharacterStats stats;
	
	/// <summary>
	/// Sets the player.
	/// </summary>
	/// <param name="stats">Character's Stats script</param>
	public void setPlayer(CharacterStats stats){
		this.stats = stats;
	}
	
	/// <summary>
	/// Initializes the stuff - from prefs keys
	/// </summary>
	public void initializeStuff(){

		// -1 is the fallback when nothing is saved; each initializer returns early on it, leaving
		// that slot empty.
		initializeHat(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat, -1));
		initializeGlasses(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Glasses, -1));
		initializeCollar(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Collar, -1));
		initializeShoes(PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Shoes, -1));
	}
	
	#region Initialize staff
	/// <summary>
	/// Initialize a hat.
	/// </summary>
	/// <param name="index"> Index of a hat in the list of all hats</param>
	public void initializeHat(int index){
		// Item scale follows the saved Character selection, or character 0 when none is stored.
		initializeHat(index, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0));
	}
	
	/// <summary>
	/// Initialize a hat.
	/// </summary>
	/// <param name="index"> Index of a hat in the list of all hats </param>
	/// <param name="catIndex"> Index of a character for which the hat is initialized (to get it's scale) </param>
	public void initializeHat(int index, int catIndex){
		// -1 means nothing selected, so any hat already on the grip stays.
		if(index == -1)
			return;
		// Only the child named "hat" is replaced, which is why the new one is renamed below;
		// without that rename, repeated calls would stack hats.
		Transform oldHat = stats.hatGrip.FindChild("hat");
		if(oldHat != null)
			Destroy(oldHat.gameObject);
		
		GameObject hat = Instantiate(
				StuffSingleton.Instance.hats[index].Prefab,
				Vector3.zero,
				Quaternion.identity
			) as GameObject;
		hat.transform.parent = stats.hatGrip;
		hat.transform.localRotation = Quaternion.Euler(StuffSingleton.Instance.hats[index].Rotation);
		// Negating the first centre point puts that point on the grip; e.g. a centre at (0, 0.2,
		// 0) places the hat at (0, -0.2, 0).
		hat.transform.localPosition = -StuffSingleton.Instance.hats[index].CenterPoint[0].localPosition;
		// Each character has its own hat scale, so the same hat fits characters of different
		// sizes.
		hat.transform.localScale = Vector3.one * MainCharacters.Instance.characters[catIndex].hatScale;
		hat.name = "hat";
		
		this.hat = hat.transform;
	}

	/// <summary>
	/// Initialize a glasses.
	/// </summary>
	/// <param name="index"> Index of a glasses in the list of all glasses</param>
	public void initializeGlasses(int index){
		initializeGlasses(index, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0));
	}

	/// <summary>
	/// Initialize a glasses.
	/// </summary>
	/// <param name="index"> Index of a glasses in the list of all glasses</param>
	/// <param name="catIndex"> Index of a character for which the glasses is initialized (to get it's scale) </param>
	public void initializeGlasses(int index, int catIndex){
		if(index == -1)
			return;
		// Same replace-by-name rule as the hat: the new object is renamed "glasses" so the next
		// call finds it.
		Transform oldGlasses = stats.glassesGrip.FindChild("glasses");
		if(oldGlasses != null)
			Destroy(oldGlasses.gameObject);
		
		GameObject glasses = Instantiate(
				StuffSingleton.Instance.glasses[index].Prefab,
			    Vector3.zero,
			    Quaternion.identity
			) as GameObject;
		glasses.transform.parent = stats.glassesGrip;
		glasses.transform.localRotation = Quaternion.Euler(StuffSingleton.Instance.glasses[index].Rotation);
		glasses.transform.localPosition = -StuffSingleton.Instance.glasses[index].CenterPoint[0].localPosition;
		glasses.transform.localScale = Vector3.one * MainCharacters.Instance.characters[catIndex].glassesScale;
		glasses.name = "glasses";
		
		this.glasses = glasses.transform;
	}

	/// <summary>
	/// Initialize a collar.
	/// </summary>
	/// <param name="index"> Index of a collar in the list of all collars</param>
	public void initializeCollar(int index){
		initializeCollar(index, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0));
	}

	/// <summary>
	/// Initialize a collar.
	/// </summary>
	/// <param name="index"> Index of a collar in the list of all collars</param>
	/// <param name="catIndex"> Index of a character for which the collar is initialized (to get it's scale) </param>
	public void initializeCollar(int index, int catIndex){
		if(index == -1)
			return;
		// Same replace-by-name rule as the hat: the new object is renamed "collar" so the next
		// call finds it.
		Transform oldCollar = stats.collarGrip.FindChild("collar");
		if(oldCollar != null)
			Destroy(oldCollar.gameObject);
		
		GameObject collar = Instantiate(
				StuffSingleton.Instance.collars[index].Prefab,
				Vector3.zero,
				Quaternion.identity
			) as GameObject;
		collar.transform.parent = stats.collarGrip;
		collar.transform.localRotation = Quaternion.Euler(StuffSingleton.Instance.collars[index].Rotation);
		collar.transform.localPosition = -StuffSingleton.Instance.collars[index].CenterPoint[0].localPosition;
		collar.transform.localScale = Vector3.one * MainCharacters.Instance.characters[catIndex].collarScale;
		collar.name = "collar";
		
		this.collar = collar.transform;
	}

	/// <summary>
	/// Initialize shoes.
	/// </summary>
	/// <param name="index"> Index of shoes in the list of all shoes</param>
	public void initializeShoes(int index){
		initializeShoes(index, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0));
	}

	/// <summary>
	/// Initialize shoes.
	/// </summary>
	/// <param name="index"> Index of shoes in the list of all shoes</param>
	/// <param name="catIndex"> Index of a character for which the shoes are initialized (to get it's scale) </param>
	public void initializeShoes(int index, int catIndex){
		if(index == -1)
			return;
		if(this.shoes != null)
			foreach(Transform oldShoe in this.shoes)
				if(oldShoe != null)
					Destroy(oldShoe.gameObject);
		GameObject shoes = Instantiate(
				StuffSingleton.Instance.shoes[index].Prefab,
				Vector3.zero,
				Quaternion.identity
			) as GameObject;
		// The shoes prefab must carry a ShoesList; its four children are re-parented to the foot
		// grips, and the spawned root is then destroyed.
		ShoesList list = shoes.GetComponent<ShoesList>();
		
		//shoes front left
		list.frontLeft.transform.parent = stats.shoesFrontLeft;
		list.frontLeft.transform.localRotation = Quaternion.Euler(StuffSingleton.Instance.shoes[index].Rotation);
		// Each foot uses its own centre point: 0 front left, 1 front right, 2 back left, 3 back
		// right, so the item needs at least four.
		list.frontLeft.transform.localPosition = -StuffSingleton.Instance.shoes[index].CenterPoint[0].localPosition;
		list.frontLeft.transform.localScale = Vector3.one * MainCharacters.Instance.characters[catIndex].shoesScale;
		
		
		//shoes front right
		list.frontRight.transform.parent = stats.shoesFrontRight;
		list.frontRight.transform.localRotation = Quaternion.Euler(StuffSingleton.Instance.shoes[index].Rotation);
		list.frontRight.transform.localPosition = -StuffSingleton.Instance.shoes[index].CenterPoint[1].localPosition;
		// Negative X mirrors the left shoe model for the right feet; e.g. shoesScale 0.5 gives
		// (-0.5, 0.5, 0.5).
		list.frontRight.transform.localScale = new Vector3(-1,1,1)*MainCharacters.Instance.characters[catIndex].shoesScale;
		
		//shoes back left
		list.backLeft.transform.parent = stats.shoesBackLeft;
		list.backLeft.transform.localRotation = Quaternion.Euler(StuffSingleton.Instance.shoes[index].Rotation);
		list.backLeft.transform.localPosition = -StuffSingleton.Instance.shoes[index].CenterPoint[2].localPosition;
		list.backLeft.transform.localScale = Vector3.one * MainCharacters.Instance.characters[catIndex].shoesScale;
		
		//shoes back right
		list.backRight.transform.parent = stats.shoesBackRight;
		list.backRight.transform.localRotation = Quaternion.Euler(StuffSingleton.Instance.shoes[index].Rotation);
		list.backRight.transform.localPosition = -StuffSingleton.Instance.shoes[index].CenterPoint[3].localPosition;
		list.backRight.transform.localScale = new Vector3(-1,1,1)*MainCharacters.Instance.characters[catIndex].shoesScale;
		
		this.shoes = new Transform[]{ list.frontLeft.transform, list.frontRight.transform, list.backLeft.transform, list.backRight.transform };
		Destroy(shoes);
	}
	#endregion
	
	/// <summary>
	/// Initialize all stuff with number
	/// </summary>
	/// <param name="characterNr">Index in characters list</param>
	/// <param name="collarNr">Index in collar list</param>
	/// <param name="glassesNr">Index in glasses list</param>
	/// <param name="hatNr">Index in hat list</param>
	/// <param name="shoesNr">Index in shoes list, -1 for none</param>
	public void initializeStaffWithNumber(int characterNr, int collarNr, int glassesNr, int hatNr, int shoesNr = -1){
		// The given character index sets the item scale instead of the saved selection; shoes
		// default to -1 and are skipped unless given.
		initializeCollar(collarNr, characterNr);
		initializeGlasses(glassesNr, characterNr);
		initializeHat(hatNr, characterNr);
		initializeShoes(shoesNr, characterNr);
	}
}
