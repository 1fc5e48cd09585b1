/*
 * Plays a footstep sound whose group depends on the configured ground type. It plays through its
 * own AudioSource when that is enabled and present, and otherwise as a capped positional effect.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour
{
	public enum GroundType
	{
        Floor,
        Grass,
        Ground
	}

	public GroundType groundType = Footsteps.GroundType.Floor;
    private Transform _transform;

    public bool useAudioSource;
    public AudioSource audioSource_;
    public float volume = 1;

	/// <summary>
	/// Start must run before playFootstepSound, because the transform is cached here.
	/// </summary>
	void Start()
	{
        _transform = transform;
        if (audioSource_ == null)
        {
            audioSource_ = audio;
        }
	}

	public void playFootstepSound()
	{
        string audioGroup = GAMESounds.footstepsFloorGroup;	
		
        if (groundType == Footsteps.GroundType.Grass)
		{
            audioGroup = GAMESounds.footstepsGrassGroup;
		}
		else if (groundType == Footsteps.GroundType.Ground)
		{
            audioGroup = GAMESounds.footstepsGroundGroup;
		}

        // Both the flag and a non-null source are required. If either is missing, the sound falls
        // back to the capped effect at the cached position, with its volume scaled by the SFX
        // setting.
        if (audioSource_ != null && useAudioSource)
        {
            SoundManager.PlaySFX(audioSource_, SoundManager.LoadFromGroup(audioGroup), false, 0, volume);

            return;
        }

        SoundManager.PlayCappedSFX(SoundManager.LoadFromGroup(audioGroup), GAMESounds.CAPPED_ID, 
			SoundManager.GetVolumeSFX()*volume, SoundManager.GetPitchSFX(), _transform.position);
	}

}
