/*
 * Moves its object along its local forward axis at Speed units per second. Inside FixedUpdate,
 * Time.deltaTime gives the fixed timestep.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[Serializable]
public class spherespeed : MonoBehaviour
{
    public int Speed = 10;
    
    public void FixedUpdate()
    {
        #pragma warning disable 219, 168
        {
            this.transform.Translate(Vector3.forward * Time.deltaTime * this.Speed);
        }
        #pragma warning restore 219, 168
    }
}
