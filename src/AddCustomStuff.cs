/*
 * Grants a cosmetic stuff reward, either when addStuff is called or when a collider on a masked
 * layer enters this object's trigger. Depending on the flags, it puts the item on a
 * StuffInitializer, writes its unlocked, visible and selected state to prefs, or hands the reward
 * to GameplayResources. Afterwards it counts one use on a RandomSpawner parent and can play a
 * sound.
 */
using UnityEngine;

public class AddCustomStuff : MonoBehaviour{
	
	public RewardData rewardToGive;
	public bool isInstant = true;
	public bool isSelecting;
	public bool isUnlocking = true;
	public StuffInitializer stuffInitializer;
	public bool useTrigger;
	public bool destroyOnCollision;
	public LayerMask triggerMask;
	
	public bool playSound;
	public AnimationSoundSerialized sound;
	public void addStuff(){
		
		// Rewards of any other type leave everything untouched, including the spawner count and
		// the sound.
		if(rewardToGive.type != RewardData.RewardType.Stuff){
			return;
		}
		
		if(isInstant){
			if(stuffInitializer != null){
				if(rewardToGive.stuffType == PrefsKeys.StuffType.Hat){
					stuffInitializer.initializeHat(rewardToGive.stuffIndex);
				}else if(rewardToGive.stuffType == PrefsKeys.StuffType.Glasses){
					stuffInitializer.initializeGlasses(rewardToGive.stuffIndex);
				}else if(rewardToGive.stuffType == PrefsKeys.StuffType.Collar){
					stuffInitializer.initializeCollar(rewardToGive.stuffIndex);
				}
			}
			if(isUnlocking){
				PrefsKeys.saveStuffKey(rewardToGive.stuffType,rewardToGive.stuffIndex, PrefsKeys.StuffKey.Unlocked, true);
				PrefsKeys.saveStuffKey(rewardToGive.stuffType,rewardToGive.stuffIndex, PrefsKeys.StuffKey.Visible, true);
				if(isSelecting){
					PrefsKeys.setSelectedStuff(rewardToGive.stuffType,rewardToGive.stuffIndex);
				}
			}
		}else{
			// Unlocking without selecting goes through GameplayResources instead of writing prefs
			// directly.
			if(isUnlocking){
				if(isSelecting){
					PrefsKeys.saveStuffKey(rewardToGive.stuffType,rewardToGive.stuffIndex, PrefsKeys.StuffKey.Unlocked, true);
					PrefsKeys.saveStuffKey(rewardToGive.stuffType,rewardToGive.stuffIndex, PrefsKeys.StuffKey.Visible, true);
					PrefsKeys.setSelectedStuff(rewardToGive.stuffType,rewardToGive.stuffIndex);
				}else{
					GameplayResources.Instance.addReward(rewardToGive, PrefsKeysMain.ResourcesSource.None, false, false);
				}
			}
		}
		
		
		Transform t = this.transform.parent as Transform;
		if(t != null){
			RandomSpawner rs = t.GetComponent<RandomSpawner>();
			if(rs!=null){
				rs.addUsedCount(1);
			}
		}
		
		if(playSound && sound!=null){
			CharacterSounds.playCustomSound(sound, this.gameObject.transform.position);
		}
	}
	
	void OnTriggerEnter(Collider col){
		if(!useTrigger){
			return;
		}
		
		// Turns the layer index into a one-bit mask: layer 8 gives 256, which is in the mask only
		// when bit 8 of triggerMask is set.
		int layerInMask = 1 << col.gameObject.layer;
		if((layerInMask & (triggerMask.value) ) != 0){
			addStuff();
			
			if(destroyOnCollision){
				Destroy(this.gameObject);
			}
		}
	}
}
