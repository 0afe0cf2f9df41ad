using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
[RequireComponent(typeof(GUIText))]
public class HealthbarFull : MonoBehaviour
{
    public HealthbarFull()
    {
        this.HealthBarFullWidth = 500f;
        this.offset = Vector3.up;
        this.clampBorderSize = 0.05f;
        this.useMainCamera = true;
    }

    public virtual void gDepth()
    {
        UnityEngine.GUI.depth = 0;
        if (UnityEngine.Camera.main)
        {
            Vector3 vector = UnityEngine.Camera.main.WorldToScreenPoint(this.target.position + this.offset);
            float y = vector.y;
            // Screen space has y=0 at the bottom, but GUI rects put y=0 at the top, so the height
            // is subtracted before the rect is built.
            y = UnityEngine.Screen.height - y;
            vector.y = y;
            // A negative z means the target is behind the camera; drawing then would mirror the
            // bar onto the screen.
            if (vector.z >= 0f)
            {
                // Width is a tenth of HealthBarFullWidth: the default 500 gives 50 pixels, and a
                // health of 100 gives 10.
                Rect position = new Rect(vector.x - 20f, vector.y - 30f, this.HealthBarFullWidth / 10f, 3f);
                UnityEngine.GUI.DrawTexture(position, this.HealthBarFull, ScaleMode.ScaleAndCrop, false, 0f);
            }
        }
    }

    public virtual void Main()
    {
    }

    public virtual void OnGUI()
    {
        this.gDepth();
    }

    public virtual void setHealthBar(float val)
    {
        // This value is used as the bar width and shown as the percent text, so one number drives
        // both.
        this.HealthBarFullWidth = val;
        ((GUIText) base.GetComponent(typeof(GUIText))).text = RuntimeServices.op_Addition(val.ToString(), "%");
    }

    public virtual void Start()
    {
        ((GUIText) base.GetComponent(typeof(GUIText))).text = RuntimeServices.op_Addition("100", "%");
        UnityEngine.GUI.depth = 0;
    }

    public Texture2D HealthBarFull;
    public float HealthBarFullWidth;
    public bool clampToScreen;
    public float clampBorderSize;
    public UnityEngine.Camera cam;
    public Transform camTransform;
    public UnityEngine.Camera cameraToUse;
    public Vector3 offset;
    public Transform target;
    public Vector3 thisTransform;
    public bool useMainCamera;
}
