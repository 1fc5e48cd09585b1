/*
 * Breaks cargo when it touches a layer in instantPointsMask. The body becomes non-kinematic, the
 * fracture component splits it and a crash sound plays. A combo hit is reported if a Combo exists,
 * and the linked walk-away change is started.
 */
using UnityEngine;

public class CargoCollision : MonoBehaviour {
    public LayerMask instantPointsMask;
    private customFracture fracture;
    private Rigidbody _rigidbody;
    private Transform _transform;
    private Combo _combo;
    public enum CrashSounds { None, GlassCrash, CeramicCrash, MetalCrash,ElectronicCrash,BookCrash };
    public CrashSounds crashSound;
    public bool useDefaulSoundOnCrashIfNone;

    public CustomCargoStateChange walkAwayActivate;

    public static string soundCappedID = "RigidbodySounds";

    void Awake() {
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody>();
        _combo = GetComponent<Combo>();
        fracture = gameObject.GetComponent<customFracture>();
    }

    void OnCollisionEnter(Collision col) {
        int layer = col.gameObject.layer;
        // Tests the colliding object's layer bit against the mask; e.g. layer 8 matches only when
        // bit 1 << 8 (256) is set.
        if( (1 << layer & instantPointsMask.value) != 0 ) {
            _rigidbody.isKinematic = false;
            crashObject(1);
            if (_combo != null){
                _combo.objectHit(0, gameObject.name);  
            }

            walkAwayActivate.changeToWalkAway();
        }
    }
    public void crashObject(float vol){
        if (fracture != null) {
            fracture.fractureObject();
            playCrashSound(1);
        }
    }
    public void playCrashSound(float vol){
        // The enum name doubles as the sound group name, so None plays nothing.
        if (crashSound != CrashSounds.None) {
            SoundManager.PlayCappedSFX(SoundManager.LoadFromGroup(crashSound.ToString()), soundCappedID, SoundManager.GetVolumeSFX() * vol, SoundManager.GetPitchSFX(), _transform.position);
        }
    }
}
