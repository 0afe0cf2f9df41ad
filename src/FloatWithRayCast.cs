/*
 * Holds an object at least 101 units up and, when ground lies within 101 units below, lifts it so
 * it stays 101 units above that surface.
 */
using UnityEngine;
 
public class FloatWithRayCast : MonoBehaviour
{
    private float _maxDistance = 100f + 1f;
 
    void Start()
    {
        if (transform.position.y <= 100f)
        {
            transform.position = new Vector3(transform.position.x, 100f + 1, transform.position.z);
        }
    }
 
    void Update()
    {
        // The clamp also runs every frame, so the object never stays at or below y = 100.
        if (transform.position.y <= 100f)
        {
            transform.position = new Vector3(transform.position.x, 100f + 1, transform.position.z);
        }        
 
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, _maxDistance))
        {
            float distance = hit.distance;
            // Lifts by the shortfall. For example, a hit 40 units down gives an offset of 61,
            // leaving the object 101 above the hit point.
            float offset = _maxDistance - distance;
            Vector3 newPosition = new Vector3(transform.position.x, transform.position.y + offset, transform.position.z);
 
            transform.position = newPosition;
        }
    }
}
