/*
 * Converts a character's walking and attack data into fill amounts for three stat bars. setStats
 * clamps each value into the range 0.05 to 1.
 */
using UnityEngine;

public class CharacterStatsController : MonoBehaviour {
	
	public UISprite PowerStats;
	public UISprite JumpStats;
	public UISprite SpeedStats;

	public void setStatsFromCharacter(CharacterData charData) {
		WalkingStatsSerializable st = charData.stats;
		
		// Example: RUN_SPEED 6.6 gives (6.6 - 1.6) / 10 = 0.5. Any speed below 1.6 becomes 0.1 /
		// 10 = 0.01, which setStats raises to 0.05.
		float speed = st.RUN_SPEED - 1.6f;
		if(speed < 0)
			speed = 0.1f;
		speed /= 10f;

		// Jump gains above 0.4 are compressed to a quarter slope. Example: JUMP_SPEED 6 gives 2,
		// then 0.4 + 1.6 / 4 = 0.8, then / 0.75 ≈ 1.07, which setStats clamps to 1.
		float jump = (st.JUMP_SPEED - 4);
		if(jump > 0.4f)
			jump = 0.4f + ((jump - 0.4f) / 4);
		jump /= 0.75f;

		// Example: force 50 × mass 200 = 10000, square root 100, minus 25 = 75, divided by 400 =
		// 0.1875. A product of zero or less skips the square root and ends at 0.
		float mass = charData.attackStats.force * charData.mass;	// (  (props.force * mass) ^ 0.5 - 25  ) / 400
		if(mass > 0)
			mass = Mathf.Sqrt(mass);
		mass -= 25;
		mass /= 400;

		if(mass < 0)
			mass = 0;

		setStats(mass, jump, speed);
	}

	/// <summary>
	/// Values above 1 become 1, and values below 0.05 are raised to 0.05.
	/// </summary>
	public void setStats(float power, float jump, float speed) {
		if(power > 1)
			power = 1;
		else if(power < 0.05f)
			power = 0.05f;

		if(jump > 1)
			jump = 1;
		else if(jump < 0.05f)
			jump = 0.05f;

		if(speed > 1)
			speed = 1;
		else if(speed < 0.05f)
			speed = 0.05f;

		PowerStats.fillAmount = power;
		JumpStats.fillAmount = jump;
		SpeedStats.fillAmount = speed;
	}
}
