/*
 * Holds a list of SwapShader entries and switches them all to their swapped shaders or back. Awake
 * registers this controller with each entry, Start swaps automatically when autoSwap is set, and
 * swapSwapShaders replaces an entry in the list. Null entries are skipped by every loop.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwapShaderController : MonoBehaviour {
    public bool autoSwap;
    public bool swapOnEnable;
    public bool swapOnce = true;

    public List<SwapShader> swapShaders;
    /// <summary>
    /// Set true by SwapAll; RevertAll does not change it.
    /// </summary>
    private bool swapped;

    public bool Swapped
    {
        get { return swapped; }
    }

    void Awake()
    {
        registerControllerInSwappers();
    }

	// Use this for initialization
	void Start () {
	    if (autoSwap)
        {
            SwapAll();
        }
	}

    public void SwapAll()
    {
        StaticHelpers.Log("SwapShader.SwapAll " + gameObject.name);
        // With no list, returns before swapped is set.
        if (swapShaders == null)
        {
            return;
        }
        swapped = true;
        for (int i = 0; i < swapShaders.Count; i++)
        {
            if (swapShaders[i] != null)
            {
                swapShaders[i].Swap();
            }
        }
    }

    public void RevertAll()
    {
        if (swapShaders == null)
        {
            return;
        }
        for (int i = 0; i < swapShaders.Count; i++)
        {
            if (swapShaders[i] != null)
            {
                swapShaders[i].Revert();
            }
        }
    }

    public void registerControllerInSwappers()
    {
        if (swapShaders == null)
        {
            return;
        }
        for (int i = 0; i < swapShaders.Count; i++)
        {
            if (swapShaders[i] != null)
            {
                swapShaders[i].registerController(this);
            }
        }
    }

    public void swapSwapShaders(SwapShader oldSwapper, SwapShader newSwapper)
    {
        // The old entry is removed if present and the new one is appended at the end, so list
        // order can change.
        if (swapShaders != null && swapShaders.Contains(oldSwapper))
        {
            swapShaders.Remove(oldSwapper);
        }
        swapShaders.Add(newSwapper);
    }
}
