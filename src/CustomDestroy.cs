/*
 * Destroys a list of objects on request; if the list is null at start, it defaults to holding only
 * this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomDestroy : MonoBehaviour {
    public List<GameObject> objectsToDestroy;
    void Start() {
        if( objectsToDestroy == null ) {
            objectsToDestroy = new List<GameObject>();
            objectsToDestroy.Add(gameObject);
        }
    }

    public void destroyObjects() {
        for( int i = 0; i < objectsToDestroy.Count; i++ ) {
            Destroy(objectsToDestroy[i]);
        }
    }
}
