/*
 * Extends Points so that a hit can break an object and pay out points at once, instead of waiting
 * for it to be moved. Two layer masks decide which colliding layers crash the object on any
 * contact and which only above a minimum relative speed. Other hits, and all hits after points
 * were added, only play the normal rate-limited sound. A crash sends points, fractures through
 * customFracture when one is attached, and plays a crash sound.
 */
using UnityEngine;
public class PointsOnCollision: Points {
	
	public LayerMask instantPointsMask; // crashes automatically on collision
	public LayerMask conditionalPointsMask; // crashes on velocity
	public float minVelocityToConditionalPoints = 3f; // if collision is between two layers
	private float minVeloSqr;
	
	
   private customFracture fracture;
   
   public bool useDefaulSoundOnCrashIfNone = false;
   public enum CrashSounds { None=0, GlassCrash,CeramicCrash,MetalCrash,ElectronicCrash, BookCrash};
   public CrashSounds crashSound = CrashSounds.None;
   
   // copies values from an objects with points 
   public void copyValues(PointsOnCollision points){
      instantPointsMask=points.instantPointsMask;
      conditionalPointsMask=points.conditionalPointsMask;
      minVelocityToConditionalPoints=points.minVelocityToConditionalPoints;
      color=points.color;
      PointsForMess=points.PointsForMess;
      soundOnCollision=points.soundOnCollision;
      maxVolumeSpeed=points.maxVolumeSpeed;
      crashSound=points.crashSound;
      displayName=points.displayName;
      timeBetweenSounds=points.timeBetweenSounds;
      startPosition=points.startPosition;  // fixes the problem where pooled balloons are assigned to the same spot no matter what they are instantiated on
   }
   
   public new void Awake() {
      base.Awake();
		fracture = gameObject.GetComponent<customFracture>();
		// Squared so it compares directly with sqrMagnitude: a minimum of 3 gives 9.
		minVeloSqr = minVelocityToConditionalPoints * minVelocityToConditionalPoints;
   }
   
   protected virtual void OnCollisionEnter(Collision col) {
       if(!GameState.Instance.initializedScene) return;
       float vel = col.relativeVelocity.sqrMagnitude;
       // Same 0 to 1 volume as the base class, capped after dividing: speed 2 gives 4/5 = 0.8.
       float vol = vel/maxVolumeSpeed;
       if(vol > 1) vol =1;
       
       if(!addedPoints)
       {	
			int layer = col.gameObject.layer;
			// Tests the collider's layer bit in the mask, e.g. layer 8 is bit value 256.
			if((1 << layer & instantPointsMask.value) != 0) {
				crashObject(vol);
			}
			else if((1 << layer & conditionalPointsMask.value) != 0) {
				// With the default minimum of 3, a hit at speed 3.5 (12.25 > 9) crashes; one at
				// 2.9 does not.
				if(vel > minVeloSqr) {
					crashObject(vol);
				}
			}
			else tryToPlaySound(vol);
       } 
       else   tryToPlaySound(vol);   
  }
   
   public void crashObject(){
      crashObject(1);
   }

   public virtual void crashObject(float vol ) {
		sendPointsInfo();
		// A fractured object plays its crash sound at full volume, whatever the impact.
		if(fracture!=null) {
			fracture.fractureObject();
			playCrashSound(1);
		}
		else {
			playCrashSound(vol);
		}
    }
   
    /// <summary>
    /// Skips sendPointsInfo, so addedPoints and the score are left untouched.
    /// </summary>
    public void crashObjectWithoutAddingPoints(float vol) {
        if (fracture != null) {
            fracture.fractureObject();
            playCrashSound(1);
        } else {
            playCrashSound(vol);
        }
    }

	public void playCrashSound(float vol) {
		// The enum name selects the sound group; with None, the collision sound plays only if the
		// fallback flag is set, otherwise nothing plays.
		if(crashSound != CrashSounds.None) {
		   SoundManager.PlayCappedSFX(
				SoundManager.LoadFromGroup(crashSound.ToString())
				, Points.soundCappedID
						, SoundManager.GetVolumeSFX() * vol
							, SoundManager.GetPitchSFX(), _transform.position);
		}
		else if(useDefaulSoundOnCrashIfNone) playSound(vol);
	}
	   
 	new void OnCollisionExit(Collision col) {
		
    }
   

   public override bool isBaseClass()
   {
      return false;
   }
   
   
}
