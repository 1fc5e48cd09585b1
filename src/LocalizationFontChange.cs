/*
 * Switches a label to the built-in Arial font in bold for any language but English, then shrinks
 * it. The first advancedFontChanges entry whose language matches, ignoring case, sets the size
 * factor and an optional new position. Otherwise LABEL_SIZE_MULTIPLIER and newLocalPosition apply.
 */
using UnityEngine;

public class LocalizationFontChange : MonoBehaviour {

    [System.Serializable]
    public class AdvancedFontChange {
        public float sizeMultiplier;
        public string language;
        public bool changePosition;
        public Vector2 newPosition;
    }

	private UILabel label;
    public bool changeLabelLocalPosition = false;
    public float LABEL_SIZE_MULTIPLIER = 0.6f;
    public Vector2 newLocalPosition = Vector2.zero;
	public AdvancedFontChange[] advancedFontChanges;
    
	void Awake(){
		label = GetComponent<UILabel>();
	}

	void Start () {
		if (Localization.language == Language.ENGLISH) {
			return;
		}
		if (label == null) {
			return;
		}

		Font font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
		label.trueTypeFont = font;
		label.fontStyle = FontStyle.Bold;

		if(advancedFontChanges != null){
			for(int i = 0; i < advancedFontChanges.Length ;i++){
				if(Localization.language.ToLower() == advancedFontChanges[i].language.ToLower()){
					// The new size is truncated to an int, e.g. size 31 at 0.6 becomes 18.
					label.fontSize = (int)(label.fontSize * advancedFontChanges[i].sizeMultiplier);
					if(advancedFontChanges[i].changePosition){
						transform.localPosition = advancedFontChanges[i].newPosition;
					}
					return;
				}
			}
		}

		label.fontSize = (int)(label.fontSize * LABEL_SIZE_MULTIPLIER);

		if(changeLabelLocalPosition){
			transform.localPosition = newLocalPosition;
		}

	}
}
