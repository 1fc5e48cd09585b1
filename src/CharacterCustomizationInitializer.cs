/*
 * Spawns a display-only copy of one MainCharacters entry during Awake and parents it under this
 * object. The copy loses its collision handler, rigidbody and collider, and takes its walking
 * stats and material from the CharacterData entry. Its CharacterStats and
 * InteractionAnimationManager are cached for the getters. Start zeroes the local position again
 * once all Awake calls have run.
 */
using UnityEngine;

public class CharacterCustomizationInitializer : MonoBehaviour {

	public int characterNumber;
	public float characterScale = 1;
	public float yRotation = 180;
    private CharacterStats stats;
	private InteractionAnimationManager interactionAnimationManager;
	private Transform charTransform;

	void Awake () {
		// characterNumber indexes MainCharacters.Instance.characters and must be within its range.
		GameObject character = InitializeCharacter(MainCharacters.Instance.characters[characterNumber]);
		if(character)
			charTransform = character.transform;
	}

	void Start() {
		charTransform.localPosition = Vector3.zero;
	}

    public GameObject  InitializeCharacter(CharacterData playerCharacter) {
		GameObject character = null;
        character = Instantiate(playerCharacter.characterPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        // DestroyImmediate removes the handler at once. Destroy on the rigidbody and collider only
        // takes effect at the end of the frame, so the collider is disabled first to keep it
        // inactive until then.
        DestroyImmediate(character.GetComponent<CollisionHandler>());
		Destroy(character.rigidbody);
        character.collider.enabled = false;
        Destroy(character.collider);

        character.transform.parent = this.transform;
		character.transform.localScale = Vector3.one * characterScale;
		interactionAnimationManager = character.GetComponent<InteractionAnimationManager>();
        stats = character.GetComponent<CharacterStats>();
        // Stats and material come from the CharacterData entry and overwrite whatever the prefab
        // carries.
        stats.walkStats.data = playerCharacter.stats;
        stats.characterRenderer.material = playerCharacter.material;
        character.transform.rotation = Quaternion.Euler(0, yRotation, 0);
        character.transform.localPosition = Vector3.zero;
        character.name = "character";

		return character;
    }

    public int getMainCharacterSingletonIndex() {
        return characterNumber;
    }

	public CharacterStats getStats() {
		return stats;
	}

	public InteractionAnimationManager getInteractionAnimationManager() {
		return interactionAnimationManager;
	}
}
