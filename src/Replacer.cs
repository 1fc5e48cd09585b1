/*
 * On Start, destroys objToReplace and puts an instance of highPolyObject in its place, with the
 * same position, rotation and scale. It parents the instance here, hands its Animation to NPC_AI,
 * and applies the materials copied earlier from rend.
 */
using UnityEngine;

public class Replacer : MonoBehaviour { 
    public Object highPolyObject;
    private NPC_AI ai;
    private Animation cachedAnimation;
    public Footsteps ftstp;
    private Footsteps cashedFTSTP;

public GameObject objToReplace;
private Vector3 defPosition;
private Quaternion defRotation;
private Vector3 defScale;
public Renderer rend;
private Material[] mats;

void  Start (){
    ai = gameObject.GetComponent<NPC_AI>();
    cashedFTSTP = cashedFTSTP;
    cachedAnimation = ai.animation_;
// Materials are copied before replace runs and then assigned to the new skinned mesh.
mats = rend.materials;
replace();
}

private void replace(){
    defPosition = objToReplace.transform.position;
 defRotation = objToReplace.transform.rotation;
defScale = objToReplace.transform.localScale;

Destroy(objToReplace);
// The cast returns null if highPolyObject is not a GameObject, and the lines that follow
// dereference the result.
GameObject theHighPolyCharacter = Instantiate(highPolyObject, defPosition, defRotation) as GameObject;
theHighPolyCharacter.transform.parent = transform;

ai.animation_ = theHighPolyCharacter.animation;
SkinnedMeshRenderer smr = theHighPolyCharacter.GetComponentInChildren<SkinnedMeshRenderer>();
smr.materials = mats;
// The scale is applied after parenting, so the stored local scale is interpreted relative to this
// transform.
theHighPolyCharacter.transform.localScale = defScale;
}
}
