/*
 * Configures a networked character from the five values passed when its Photon object was
 * instantiated: a character index and four stuff indices. After checking the data and the index,
 * it copies the chosen character prefab's data onto this object. It then registers this player's
 * stats with the scene's StuffInitializer and scales the animation manager. Only after that are
 * the stuff indices applied.
 */
using System.Linq;
using UnityEngine;

public class NetworkCharacterInitializer : MonoBehaviour
{
    private PhotonView photonView;

    private void Awake()
    {
        this.photonView = this.GetComponent<PhotonView>();

        object[] data = this.photonView.instantiationData;
        // The casts below read indices 0 to 4, so fewer than five entries would throw.
        if (data == null || data.Length < 5)
        {
            Debug.LogError("Invalid character instantiation data");
            return;
        }

        // Each entry must be a boxed int; any other type makes the cast throw
        // InvalidCastException.
        int characterIndex = (int)this.photonView.instantiationData[0];
        int stuffIndex1 = (int)this.photonView.instantiationData[1];
        int stuffIndex2 = (int)this.photonView.instantiationData[2];
        int stuffIndex3 = (int)this.photonView.instantiationData[3];
        int stuffIndex4 = (int)this.photonView.instantiationData[4];

        // Rejects indices outside the characters array before it is used below.
        if (characterIndex < 0 || characterIndex >= MainCharacters.Instance.characters.Count())
        {
            Debug.LogError("Invalid character index: " + characterIndex);
            return;
        }

        MainCharacterInitializer.setCharacterDataFromPrefab(base.gameObject, MainCharacters.Instance.characters[characterIndex]);

        StuffInitializer stuffInitializer = FindObjectOfType<StuffInitializer>();
        // The player is set on the shared StuffInitializer before initializeStaffWithNumber is
        // called.
        stuffInitializer.setPlayer(base.gameObject.GetComponent<CharacterStats>());

        MultiplayerAnimationManager multiplayerAnimationManager = base.gameObject.GetComponent<MultiplayerAnimationManager>();
        multiplayerAnimationManager.InitializeScale(MainCharacters.Instance.characters[characterIndex].scale);

        stuffInitializer.initializeStaffWithNumber(characterIndex, stuffIndex1, stuffIndex2, stuffIndex3, stuffIndex4);
    }
}
