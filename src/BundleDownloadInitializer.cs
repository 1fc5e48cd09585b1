/*
 * A component whose Awake does nothing.
 */
using UnityEngine;

public class BundleDownloadInitializer : MonoBehaviour {

    void Awake()
    {
    }
}
