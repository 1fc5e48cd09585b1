/*
 * Sets Gizmos.color once, then draws a solid or wire cube or sphere at center; a type matching
 * none of the four cases draws nothing but still leaves the gizmo color changed.
 */
using UnityEngine;

namespace ExitGames.Client.GUI
{
    /// <summary>
    /// Draws a debug gizmo of the given type.
    /// </summary>
    public class GizmoTypeDrawer 
    {
        public static void Draw(Vector3 center, GizmoType type, Color color, float size)
        {
            Gizmos.color = color;

            switch (type)
            {
                case GizmoType.Cube:
                        Gizmos.DrawCube(center, Vector3.one * size);
                    break;
                case GizmoType.Sphere:
                        // Size acts as a diameter here, so half of it is the radius and a size-2
                        // sphere is as wide as a size-2 cube.
                        Gizmos.DrawSphere(center, size * 0.5f);
                    break;

                case GizmoType.WireCube:
                        Gizmos.DrawWireCube(center, Vector3.one * size);
                    break;

                case GizmoType.WireSphere:
                        Gizmos.DrawWireSphere(center, size * 0.5f);
                    break;
            }
        }
    }
}
