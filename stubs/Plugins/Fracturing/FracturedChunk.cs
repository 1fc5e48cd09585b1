// Stand-in for Ultimate Fracturing's FracturedChunk: a chunk of a fractured object that says whether it has come off.
using UnityEngine;

public class FracturedChunk : MonoBehaviour
{
	public bool IsDetachedChunk;
}
