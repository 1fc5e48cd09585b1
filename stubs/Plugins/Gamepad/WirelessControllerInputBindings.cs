// Stand-in for the wireless gamepad SDK's WirelessControllerInputBindings: the base whose button handlers a subclass overrides; presses come from the host calling them.
using UnityEngine;

public class WirelessControllerInputBindings : MonoBehaviour
{
	public virtual void Button2Down()
	{
	}

	public virtual void Button4Down()
	{
	}

	public virtual void ButtonLBDown()
	{
	}

	public virtual void ButtonRBDown()
	{
	}
}
