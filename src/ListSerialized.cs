/*
 * Component that only holds an editable list of movement animation entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListSerialized : MonoBehaviour
{
    public List<MovementAnimationSerialized> list;

}
