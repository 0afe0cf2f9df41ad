/*
 * Part of a MonoBehaviour that also runs in edit mode and requires a GUIText on its object.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
[RequireComponent(typeof(GUIText))]
public partial class HealthbarFull : MonoBehaviour
{
    /// <summary>
    /// Has an empty body, so calls do nothing.
    /// </summary>
    public virtual void Main()
    {
    }
}
