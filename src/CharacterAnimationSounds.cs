/*
 * Plays one of three configured character sounds at this object's current position through
 * CharacterSounds.playCustomSound.
 */
using UnityEngine;

public class CharacterAnimationSounds : MonoBehaviour
{
    public AnimationSoundSerialized scratchSound;

    public AnimationSoundSerialized scratchShortSound;

    public AnimationSoundSerialized crySound;

    Transform transform_;

    // Use this for initialization
    void Start()
    {
        // Caches the transform; the play methods read transform_, so they need Start to have run.
        transform_ = transform;
    }

    public void playCrySound()
    {
        CharacterSounds.playCustomSound(crySound, transform_.position);
    }

    public void playScratchShortSound()
    {
        CharacterSounds.playCustomSound(scratchShortSound, transform_.position);
    }

    public void playScratchSound()
    {
        CharacterSounds.playCustomSound(scratchSound, transform_.position);
    }

}
