/*
 * Spawns zero to three gems at distinct spawn points in Start. One random draw sets the count, and
 * a rule for one named map can lower it based on the stored gem count. The loop then puts each gem
 * at a spawn point and removes that point from the list, so no point is used twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GemSpawner : MonoBehaviour {
    public UnityEngine.Object gemObject;
    public List<Transform> spawnPoints;
    public float spawnProbability = 0.8f;
    public float spawn2Probability = 0.17f;
    public float spawn3Probability = 0.05f;

	void Start () {
        float randSel = UnityEngine.Random.value;
        int gemQuantity = 0;
        // The thresholds are checked smallest first, so the defaults give three gems with chance
        // 0.05, two with 0.12, one with 0.63 and none with 0.2.
        if (randSel < spawn3Probability) {
            gemQuantity = 3;
        } else if (randSel < spawn2Probability) { 
            gemQuantity = 2; 
        } else if (randSel < spawnProbability) { 
            gemQuantity = 1;
        } 
        if (UnityEngine.Application.loadedLevelName == "GoatMapFree") { // reduce probability of spawn, based on number of owned gems
            int gemsCount = PlayerPrefs.GetInt("GEMS", 100);
            // Above 20 stored gems nothing spawns, and a missing key counts as 100. With 9 to 20
            // gems, one gem spawns when four times the draw is below spawnProbability, 0.2 of the
            // time by default. Below 9, the normal count stands.
            if (gemsCount > 20) {
                return;
            } else if (gemsCount >= 9) {
                float rand = 4 * randSel;
                if (rand < spawnProbability) {
                    gemQuantity = 1;
                } else {
                    return;
                }
            }
        }
        if (gemQuantity == 0) return;
        while (gemQuantity>0 && spawnPoints.Count > 0)
        {
            // With more points than gems left, a random point is taken; otherwise points are used
            // in list order, so two gems and two points fill both.
            if (spawnPoints.Count > gemQuantity)
            {
                int selectedPoint = UnityEngine.Random.Range(0, spawnPoints.Count);
                spawnGemInPosition(spawnPoints[selectedPoint].position);
                spawnPoints.RemoveAt(selectedPoint);
                gemQuantity--;
            }
            else
            {
                spawnGemInPosition(spawnPoints[0].position);
                spawnPoints.RemoveAt(0);
                gemQuantity--;
            }
        }
	}

    private void spawnGemInPosition(Vector3 gemPosition)
    {
        GameObject gem = Instantiate(gemObject) as GameObject;
        gem.transform.position = gemPosition;
    }
}
