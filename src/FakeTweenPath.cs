using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// First attempt at path making class for NPC
/// </summary>
public class FakeTweenPath : MonoBehaviour {

    public List<Transform> tweenPoints;
    public bool moveDown;
    public bool loop;

    private bool directionDown;
   
	// Use this for initialization
	void Start () {
        // The start direction is copied so getNextPoint can flip it without changing the
        // configured moveDown.
        directionDown = moveDown;
	}

    /// <summary>
    /// Return nearest path point to given point
    /// </summary>
    /// <param name="fromPoint"></param>
    /// <returns></returns>
    public int getNearestPoint(Vector3 fromPoint)
    {
        // Distances are squared, so this start value only wins for points closer than about 31623
        // units; farther points all leave -1.
        float minDistance = 1000000000f;
        float distance = 0;
        // Returns -1 for an empty list, which getPoint cannot take as an index.
        int nearestPoint = -1;

        for (int i = 0; i < tweenPoints.Count; i++)
        {
            distance = (tweenPoints[i].position - fromPoint).sqrMagnitude;
            if (distance < minDistance)
            {
                minDistance = distance;
                nearestPoint = i;
            }
        }

        return nearestPoint;
    }

    /// <summary>
    /// Return world point for given index point
    /// </summary>
    /// <param name="pt"></param>
    /// <returns></returns>
    public Vector3 getPoint(int pt)
    {
        return tweenPoints[pt].position;
    }


    /// <summary>
    /// Return index for next point, depending on path direction
    /// </summary>
    /// <param name="pt"></param>
    /// <returns></returns>
    public int getNextPoint(int pt)
    {

        if (directionDown)
        {
            pt--;
        }
        else
        {
            pt++;
        }

        // Without loop the path bounces: from the last index n-1 the step goes to n, minus 2 gives
        // n-2, and the direction turns down.
        if (pt >= tweenPoints.Count)
        {
            if (loop)
            {
                pt = 0;
            }
            else
            {
                pt -= 2;
                directionDown = true;
            }
        }
        else if (pt < 0)
        {
            if (loop)
            {
                pt = tweenPoints.Count - 1;
            }
            else
            {
                // Going below 0 without loop bounces to index 1 and turns upward; a one-point path
                // gives an index out of range.
                pt = 1;
                directionDown = false;
            }
        }
        return pt;
    }
	

}
