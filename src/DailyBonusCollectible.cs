/*
 * When an object on the layer named Player enters this trigger, it tells DailyBonusController that
 * the daily reward was reached.
 */
using UnityEngine;

public class DailyBonusCollectible : MonoBehaviour {

    void OnTriggerEnter (Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player")) {
            DailyBonusController.dailyRewardEntered();
        }
    }
}
