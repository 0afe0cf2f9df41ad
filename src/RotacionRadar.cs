/*
 * Spins its object about its own vertical axis at velocidadRotacion degrees per second,
 * independent of frame rate through Time.deltaTime.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[Serializable]
public class RotacionRadar : MonoBehaviour
{
    public int velocidadRotacion= 5;
    
    public void Update()
    {
        #pragma warning disable 219, 168
        {
            transform.Rotate(0f, velocidadRotacion * Time.deltaTime, 0f);
        }
        #pragma warning restore 219, 168
    }
}
