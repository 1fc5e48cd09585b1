/*
 * Plays the clip named by open or close on this object's legacy Animation component.
 */
using UnityEngine;

public class EyeWink : MonoBehaviour 
{
    public string open;
    public string close;

    public void openEyes()
    {
        animation.Play(open);
    }

    public void closeEyes()
    {
        animation.Play(close);
    }
}
