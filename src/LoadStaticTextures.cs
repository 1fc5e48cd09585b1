/*
 * Declares an empty component marked to run in the editor too.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class LoadStaticTextures : MonoBehaviour {

}
