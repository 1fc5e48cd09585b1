/*
 * Inspector-serialised animation data: clip names with their playback speeds for each state, plus
 * a speed-modification flag.
 */
using UnityEngine;

[System.Serializable]
public class NpcStateAnimation
{
    public string STATE_ANIMATION_NAME = string.Empty;
    public float baseSpeed = 1;

    public string ALT_ANIMATION_NAME = string.Empty;
    public float altBaseSpeed = 1;
}

[System.Serializable]
public class NPC_AnimationData 
{
    public bool modifyAnimationSpeed;
}
