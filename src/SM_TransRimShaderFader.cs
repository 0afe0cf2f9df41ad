/*
 * Fades the renderer's "_AllPower" shader value down from startStr each frame. It writes to the
 * renderer's own material instance, not the shared material.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[Serializable]
public class SM_TransRimShaderFader : MonoBehaviour
{
    public float startStr= 2;
    public float speed= 3;
    private float timeGoes;
    private float currStr;

    public void Update()
    {
        #pragma warning disable 219, 168
        {
            // The rate is also scaled by startStr, so the defaults 2 and 3 bring the value to zero
            // after a third of a second.
            this.timeGoes += Time.deltaTime * this.speed * this.startStr;
            this.currStr = this.startStr - this.timeGoes;
            this.GetComponent<Renderer>().material.SetFloat("_AllPower", currStr);
        }
        #pragma warning restore 219, 168
    }
}
