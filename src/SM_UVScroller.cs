/*
 * Scrolls the main texture of one material slot on its renderer. It adds to an offset on each axis
 * at speedX and speedY units per second.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[Serializable]
public class SM_UVScroller : MonoBehaviour
{
    public int targetMaterialSlot;
    public float speedY= 0.5f;
    public float speedX;
    private float timeWentX;
    private float timeWentY;

    public void Start()
    {
    }

    public void Update()
    {
        #pragma warning disable 219, 168
        {
            // The offsets keep growing without reset; for example, at the default 0.5, Y reaches
            // 1.0 after two seconds.
            this.timeWentY += Time.deltaTime * this.speedY;
            this.timeWentX += Time.deltaTime * this.speedX;
            // targetMaterialSlot must index an existing material on this renderer.
            this.GetComponent<Renderer>().materials[this.targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(this.timeWentX, this.timeWentY));
        }
        #pragma warning restore 219, 168
    }
}
