/*
 * Draws a solid yellow editor gizmo sphere of radius Rad at this object's position.
 */
using UnityEngine;

public class DrawSphere_Editor : MonoBehaviour
{

    public float Rad = 10f;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, Rad);

    }
}
