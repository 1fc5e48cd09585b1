using UnityEngine;

/// <summary>
/// A settings control under a SettingsGUIReceiverParent: the parent passes the stored value down
/// with init, and the control reports the player's change back with notifyParent.
/// </summary>
public interface SettingsGUIReceiver
{
	void init(int intValue);
	void init(string stringValue);
	void init(float floatValue);
}
