using UnityEngine;

/// <summary>
/// Destroys this character when a player-layer object hits it, reporting points and a name to a
/// Combo on the parent.
/// </summary>
public class DieOnCollision : MonoBehaviour {
	
	public LayerMask playerLayer;
	public AnimationSoundSerialized dieSound;
	
	public bool canDie = true;
	public bool playSound = true;
	public float delay = 0.25f;
	
	Combo combo;
	
	public int points = 1;
	public string name;
	
	void Start()
	{
		if (transform.parent != null)
		{
			combo = transform.parent.gameObject.GetComponent<Combo>();
		}
		
		if (name == null)
		{
			name = string.Empty;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		int objectLayerMask = 1 << collision.collider.gameObject.layer;
		
		if ((objectLayerMask & playerLayer.value) != 0)
		{
			die();
		}
	}
	
	public void die()
	{
		if (!canDie) {
			return;
		}
		
		// Removed from the parent's NPC list before destruction so the list holds no destroyed
		// entries.
		GameObject parent = transform.parent != null ? transform.parent.gameObject : null;
		if (parent != null) {
			NPCController controller = parent.GetComponent<NPCController>();
			if (controller != null) {
				controller.npcs.Remove(gameObject.GetComponent<NPC_AI>());
			}
		}
		
		if (dieSound != null)
		{
			// this sound is played by character sounds controller instead of playing it by this object
			// so the sound is not lost if this object is destroyed
			CharacterSounds.playCustomSound(dieSound, transform.position);
		}
		
		if (combo != null)
		{
			combo.objectHit(points, name);
		}
		
		// Everything above runs before Destroy, which takes effect at the end of the frame.
		Destroy(this.gameObject);
	}
	
	public void enableDeath()
	{
		canDie = true;
	}

	/// Enables the Death of the NPC if the scene is not a cinematic
	public void enableDeathIfNotCinematic()
	{
		// Kinematic bodies, such as those driven by a cutscene, are left unable to die.
		if (rigidbody.isKinematic)
		{
			return;
		}

		if (!GameState.Instance.cinematicAcive)
		{
			canDie = true;
		}
	}
	
	public void enableDeathDelay()
	{
		Invoke("enableDeath", delay);
	}
	

	public void disableDeath()
	{
		canDie = false;
	}

}
