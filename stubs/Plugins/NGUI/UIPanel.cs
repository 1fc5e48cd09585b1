// Stand-in for NGUI's UIPanel, UIRoot and UICamera: the panel keeps its alpha and depth; no drawing, no event camera.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
}

public class UIRoot : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
}
