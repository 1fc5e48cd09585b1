/*
 * Resizes and repositions the EasyJoystick on the same object according to the screen's physical
 * diagonal in inches, computed from the pixel size and Screen.dpi.
 */
using UnityEngine;

public class JoyStickScale : MonoBehaviour {
    public Vector2 TabletOffset;
    public Vector2 SmallPhoneOffset;
    public double TabletInchSizeThreshold = 8.0;
    public float TabletAreaRadius = 100f;
    public float TabletTouchRadius = 90f;

    // Small phones: Phone 4 and smaller
    public double SmallPhoneInchSizeThreshold = 4.5 + 0.1;
    public float SmallPhoneAreaRadius = 140f;
    public float SmallPhoneTouchRadius = 115f;

    private EasyJoystick joystick;
    void Awake() {
        joystick = GetComponent<EasyJoystick>();
    }

    void Start() {
        float widthInches = Screen.width / Screen.dpi;
        float heightInches = Screen.height / Screen.dpi;
        double DiagonalDISize = Mathf.Sqrt(Mathf.Pow(widthInches, 2) + Mathf.Pow(heightInches, 2));

        // A zero vector counts as unset, so offsets left at zero get these defaults.
        if (TabletOffset.sqrMagnitude == 0) {
            TabletOffset = new Vector2(-70f, 70f);
        }
        if (SmallPhoneOffset.sqrMagnitude == 0) {
            SmallPhoneOffset = new Vector2(-115f, 120f);
        }

        // Example: 1536 x 2048 pixels at 264 dpi gives about 5.82 x 7.76 inches, a 9.7 inch
        // diagonal, so the tablet values apply. Diagonals between the two thresholds leave the
        // joystick's own settings unchanged.
        if (DiagonalDISize > TabletInchSizeThreshold) {
            joystick.ZoneRadius = TabletAreaRadius;
            joystick.TouchSize = TabletTouchRadius;
            joystick.JoystickPositionOffset = TabletOffset;
        } else if (DiagonalDISize < SmallPhoneInchSizeThreshold) {
            joystick.ZoneRadius = SmallPhoneAreaRadius;
            joystick.TouchSize = SmallPhoneTouchRadius;
            joystick.JoystickPositionOffset = SmallPhoneOffset;
        }
    }
}
