/*
 * Holds four Inspector-assigned transforms, one per foot position, with no behaviour of its own.
 */
using UnityEngine;

public class ShoesList : MonoBehaviour
{
    public Transform frontLeft;
    public Transform frontRight;
    public Transform backLeft;
    public Transform backRight;
}
