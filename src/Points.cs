/*
 * Awards points once an object has been knocked away from where it started, and plays rate-limited
 * collision sounds. The first collision or separation after the scene is initialized starts a
 * repeating poll that compares the current position with the one recorded in Awake. Once that
 * distance exceeds messDistance, points go to a Combo on the parent or grandparent, or else to
 * PointController. The addedPoints flag stops a second payout, and subclasses can clear it and
 * restart the poll through the protected helpers.
 */
using UnityEngine;

public class Points : MonoBehaviour {
	public enum materialType { 
		Book,
		Metal,
		Wood,
		Ceramic,
		Plastic,
		Glass,
		Paper,
		Organic,
		Electronic,
		BalloonPop
	};
	
	protected bool addedPoints = false;
	public int PointsForMess= 1;
	public float messDistance = 0.1f;
	/// <summary>
	/// Awake recomputes this from messDistance, so the initializer only matters before Awake;
	/// comparing squared lengths avoids a square root (messDistance 0.1 gives 0.01).
	/// </summary>
	protected float messDistanceSqr = 0.01f;
	protected Vector3 startPosition;
	public float timeBetweenSounds=0.2f;
	public Points.materialType soundOnCollision;
	protected Transform _transform;
	
	protected float last_time = 0;
	
	private Combo combo;

	public bool displayGrandparent=false;
	
	public float maxVolumeSpeed = 5; // maximum volume value

	public Color color = Color.white;
	public string displayName=string.Empty;

    public static string soundCappedID = "RigidbodySounds";

	protected virtual void OnCollisionEnter(Collision col) {
		if(!GameState.Instance.initializedScene) return;

		if(!addedPoints) StartCheck();
		// The limit is applied to the squared speed before dividing, so volume runs from 0 to 1:
		// relative speed 2 gives 4/5 = 0.8, and speed 3 gives 9, clamped to 5, so volume 1.
		float vel=col.relativeVelocity.sqrMagnitude;
		if(vel>maxVolumeSpeed) {
			vel=maxVolumeSpeed;
		}
		tryToPlaySound(vel/maxVolumeSpeed);
	}
	
	void OnCollisionExit(Collision col) {
		if(!GameState.Instance.initializedScene) return;
		if(!addedPoints) StartCheck();
	}
	
	protected void tryToPlaySound(float vol) {
		// A sound plays only when more than timeBetweenSounds seconds have passed since last_time;
		// playSound stamps last_time as well.
		if(Time.time>last_time+timeBetweenSounds) {
			last_time = Time.time;
			playSound(vol);
		}
	}
	
	public void Awake() {
		refreshParent();
		addedPoints = false;
		messDistanceSqr = messDistance*messDistance;
		// Backdating by two seconds lets the first collision be heard at once whenever
		// timeBetweenSounds is under 2.
		last_time = Time.time - 2;
		_transform = transform;
		startPosition = _transform.position;
		startRotation = _transform.rotation;
		// Looks up the parent again 0.1 to 1.1 seconds later, so a Combo attached after Awake is
		// still found.
		Invoke("refreshParent",Random.value + 0.1f);
		if(string.IsNullOrEmpty(displayName)) {
			displayName = gameObject.name;
		}
	}
	
	private void refreshParent()
	{
		// Checks the parent, then the grandparent; with no parent at all, combo keeps whatever it
		// held before.
		Transform ParentObj = transform.parent;
		if (ParentObj != null)
		{
			combo = ParentObj.GetComponent<Combo>();
			if(combo == null) {
				ParentObj = ParentObj.parent;
				
				if(ParentObj != null) {
					combo = ParentObj.GetComponent<Combo>();
				}
			}	
		}
	}
	
	public void correctStartPosition() {
		startPosition = _transform.position;
	}
	
	private void StartCheck() {
		// First check within 0.1 s, then every 0.5 s until it cancels itself.
		InvokeRepeating("checkMess", Random.Range(0 ,0.1f),0.5f);
	}
	
	private void checkMess() {
		//is equal to zero for all objects at the beginning
		if((startPosition - _transform.position).sqrMagnitude > messDistanceSqr)
			 { 
			// Points are sent at most once per move away, then polling stops; correctStartPosition
			// moves the reference point used here.
			sendPointsInfo();
			CancelInvoke("checkMess");
		}
	}
	
	public virtual void sendPointsInfo() {
		if(addedPoints) return;
		// Scales by the controller's multiplier and rounds, e.g. 3 × 1.4 = 4.2 gives 4; without a
		// controller the raw value is used.
		int points = PointController.Instance != null ? Mathf.RoundToInt(PointsForMess* PointController.Instance.pointMultiplier) : PointsForMess;
		string dname = displayName;
		if(dname == null || dname == string.Empty) {
			dname = _transform.name;
			displayName = dname;
		}
		
		// Set before dispatch so any later call returns at the top.
		addedPoints = true;
	  // A Combo takes precedence; PointController only receives points when there is no combo.
	  if(combo != null)	{
			combo.objectHit(points, dname, color);
		}
		else if(PointController.Instance != null){
			PointController.Instance.addPoints(points, dname, color, true);
	         }
	       
			
	}
	
	public void playSound(float vol) {
	    SoundManager.PlayCappedSFX(
			SoundManager.LoadFromGroup(soundOnCollision.ToString())
				, soundCappedID
				, SoundManager.GetVolumeSFX() * vol
					, SoundManager.GetPitchSFX(), _transform.position);
		
		last_time = Time.time;
	}
	
	public void playSoundVelocity(float velo) {
	    // Unlike collisions, this uses plain rather than squared speed: velo 2.5 with
	    // maxVolumeSpeed 5 gives 0.5. It ignores timeBetweenSounds but still stamps last_time.
	    float fvol = velo/maxVolumeSpeed;
		if(fvol>1) {
			fvol=1;
		}
		else if(fvol<0) {
			fvol=0;
		}

	    SoundManager.PlayCappedSFX(
			SoundManager.LoadFromGroup(soundOnCollision.ToString())
				, soundCappedID
					, SoundManager.GetVolumeSFX() * fvol
						, SoundManager.GetPitchSFX(), _transform.position);
		
	    last_time = Time.time;
	}

    public Vector3 StartPosition { get { return startPosition; } }

    protected Quaternion startRotation;
	public Quaternion StartRotation {
		get { return startRotation; }
	}
		
	#region public methods

    public virtual bool isBaseClass() { return true; }
	
	/// <summary>
	/// Cancels first so repeated calls keep a single poll; together with restartAddedPoints this
	/// lets an object score again.
	/// </summary>
	protected void restartCheckMess() {
		CancelInvoke("checkMess");
		InvokeRepeating("checkMess", Random.Range(0 ,0.1f),0.5f);
	}

	protected void restartAddedPoints() {
		addedPoints = false;
	}

	#endregion
}
