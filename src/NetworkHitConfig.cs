/*
 * Holds compile-time tuning constants for hit force, stun duration and points; the class has no
 * behaviour of its own.
 */
using UnityEngine;

public class NetworkHitConfig : MonoBehaviour
{
    public const float BASE_FORCE_MAGNITUDE = 6f;
    public const float MATH_POW = 0.625f;
    public const float STUN_DURATION_MULTIPLIER = 0.25f;
    public const float FINAL_FORCE_MULTIPLIER = 1.0f;
    public const float FORCE_TO_MASS_FACTOR_FOR_FULL_POINTS = 2f;
}
