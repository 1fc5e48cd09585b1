/*
 * Serializable record of one A/B test assignment: its id, chosen variant, analytics dimension
 * slot, and whether it runs for existing and new players.
 */
using UnityEngine;
using System;

/// <summary>This class represents an ABTest</summary>
[System.Serializable]
public class ABTest
{
	public bool isActive;
	public bool isActiveForNew;
	public string id;
	public string variant;
	public int dimension = -1;
	
	
	public ABTest(string t_id, string t_variant, int t_dimension, bool active, bool activeForNew) {
		id = t_id;
		variant = t_variant;
		dimension = t_dimension;
		isActive = active;
		isActiveForNew = activeForNew;
	}

	/// <summary>
	/// The default builds the disabled placeholder that ABTestSettings returns when no test is
	/// found.
	/// </summary>
	public ABTest() {
		id = ABTestSettings.DISABLED_TEST_ID;
		variant = ABTestSettings.INACTIVE_VARIANT;
		dimension = -1;
		isActive = false;
		isActiveForNew = false;
	}
}
