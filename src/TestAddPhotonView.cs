/*
 * Runs in edit mode: ticking RUN in the Inspector makes the next Update clear the flag and call
 * addPhotonView once. That pass goes over every Points component in the scene and skips objects
 * with a FractureReplace. It adds a PhotonView where there is none, and on objects that already
 * have one and carry two Points components, resolve removes one of the two.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class TestAddPhotonView : MonoBehaviour {
	private const bool USE_DEBUGG_LOGS = true;
	private List<Points> allPointsOnScene;
	public bool RUN;
	
	public void addPhotonView()
	{
		// Holds one entry per component, so an object with two Points appears twice.
		allPointsOnScene = new List<Points> (FindObjectsOfType<Points> ());
		bool firstPointIsBaseClass =true, secondPointIsBaseClass=true;
		Points[] tempPoints;
		PointsOnCollision pTemp;
		for (int handlingPoints = 0; handlingPoints < allPointsOnScene.Count; handlingPoints++) {
			// An entry whose component was removed earlier in this pass compares equal to null and
			// is skipped.
			if (allPointsOnScene [handlingPoints] == null) {
				continue;
			}
			if (allPointsOnScene [handlingPoints].gameObject.GetComponent<FractureReplace> () == null) {
					if (allPointsOnScene [handlingPoints].GetComponent<PhotonView> () != null) {
						tempPoints = allPointsOnScene [handlingPoints].gameObject.GetComponents<Points> ();
						// Only an exact pair is resolved; more than two components are logged as
						// an error and left as they are.
						if (tempPoints.Length == 2) {
									if (tempPoints [0].GetType () == typeof(Points)) {
											Debug.Log ("<color=lime> tempPoints[0] == Points </color>");
											firstPointIsBaseClass = true;
						} else if (tempPoints [0].GetType () == typeof(PointsOnCollision)) {
											Debug.Log ("<color=lime> tempPoints[0] == PointsOnCollision </color>");
											firstPointIsBaseClass = false;
									}
					
									if (tempPoints [1].GetType () == typeof(Points)) {
											Debug.Log ("<color=lime> tempPoints[1] == Points </color>");
											secondPointIsBaseClass = true;
						} else if (tempPoints [1].GetType () == typeof(PointsOnCollision)) {
											Debug.Log ("<color=lime> tempPoints[1] == PointsOnCollision </color>");
											secondPointIsBaseClass = false;
									}
									resolve (firstPointIsBaseClass, secondPointIsBaseClass, tempPoints [0], tempPoints [1]);
					} else if (tempPoints.Length > 2) {
										Debug.LogError ("<color=lime> MORE THAN 2 POINTS. Name: [" + allPointsOnScene [handlingPoints].gameObject.name + "] Position: [" + allPointsOnScene [handlingPoints].transform.position + "] </color>");
								}
					} else {
						// The same object's second entry, if any, then finds this view and takes
						// the branch above.
						allPointsOnScene[handlingPoints].gameObject.AddComponent<PhotonView>();
						Debug.Log ("<color=lime> Photon View == NULL </color>");
					}
			} else {
					Debug.Log ("<color=lime> Fracture Replace != null </color>");
			}
	
		}
	}

	/// <summary>
	/// When one component is the base Points and the other a PointsOnCollision, the base one is
	/// removed; when both have the same type, p2 is removed.
	/// </summary>
	private void resolve (bool firstPointIsBaseClass, bool secondPointIsBaseClass, Points p1, Points p2)
	{
		if ((firstPointIsBaseClass) && (secondPointIsBaseClass)) {
			// DestroyImmediate is used because this runs in edit mode, where Destroy is not
			// allowed.
			DestroyImmediate (p2);
		} else if ((!firstPointIsBaseClass) && (secondPointIsBaseClass)) {
			DestroyImmediate (p2);
		} else if ((firstPointIsBaseClass) && (!secondPointIsBaseClass)) {
			DestroyImmediate (p1);
		} else if ((!firstPointIsBaseClass) && (!secondPointIsBaseClass)) {
			DestroyImmediate (p2);
		}
	}


	// Update is called once per frame
	void Update () {
	
		if (RUN) {
						RUN = false;
						addPhotonView ();
				}
	}
}
