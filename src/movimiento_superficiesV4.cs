/*
 * Deflects an aircraft's rudder, ailerons and elevators one degree per frame while their keys are
 * held, and eases each surface back to neutral once the key is released. Update reads the keys,
 * rotates the surface and counts the deflection in one counter per direction, capped at GradosMax.
 * Releasing a key starts a coroutine that first unwinds the opposite direction's counter and then
 * its own, rotating back up to two degrees per frame. The counters are the only record of
 * deflection and are shared by Update and every running coroutine, so each rotation must be paired
 * with a matching counter change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;

[Serializable]
public class movimiento_superficiesV4 : MonoBehaviour
{
    public GameObject Elevadores;
    public GameObject Timon;
    public GameObject FlapRight;
    public GameObject FlapLeft;
    /// <summary>
    /// This is the cap in degrees for each direction, because each held frame adds exactly one
    /// degree and one count.
    /// </summary>
    public int GradosMax= 20;
    /// <summary>
    /// izquierda counts rudder turns of +1 on Y and derecha counts turns of -1. Both can be nonzero
    /// at once, and the net angle is their difference.
    /// </summary>
    public int izquierda;
    public int derecha;
    /// <summary>
    /// Elevator counters: arribaElev counts turns of -1 degree and abajoElev counts turns of +1.
    /// </summary>
    public int arribaElev;
    public int abajoElev;
    /// <summary>
    /// Aileron counters: derechaAler turns FlapRight +1 and FlapLeft -1, and izquierdaAler does the
    /// reverse, so the two flaps always move in opposite senses.
    /// </summary>
    public int derechaAler;
    public int izquierdaAler;
    
    public void Update()
    {
        #pragma warning disable 219, 168
        {
            // Holding both keys of a pair moves the surface neither way. Because the step is per
            // frame, the deflection rate depends on frame rate; for example, 20 frames of q reach
            // the default cap of 20 degrees.
            if (Input.GetKey("q") && !Input.GetKey("e") && izquierda < GradosMax)
            {
                this.Timon.transform.Rotate(0, 1, 0);
                izquierda++;
            }
            // GetKeyUp is true only on the release frame, so each release starts one return
            // coroutine. Quick repeated presses can leave several coroutines running on the same
            // counters.
            if (Input.GetKeyUp("q"))
            {
                this.StartCoroutine(this.DoKeyQ());
            }
            if (Input.GetKey("e") && !Input.GetKey("q") && derecha < GradosMax)
            {
                this.Timon.transform.Rotate(0, -1, 0);
                derecha++;
            }
            if (Input.GetKeyUp("e"))
            {
                this.StartCoroutine(this.DoKeyE());
            }
            if (Input.GetKey("right") && !Input.GetKey("left") && derechaAler < GradosMax)
            {
                this.FlapRight.transform.Rotate(0, 1, 0);
                this.FlapLeft.transform.Rotate(0, -1, 0);
                derechaAler++;
            }
            if (Input.GetKeyUp("right"))
            {
                this.StartCoroutine(this.DoKeyRight());
            }
            if (Input.GetKey("left") && !Input.GetKey("right") && izquierdaAler < GradosMax)
            {
                this.FlapRight.transform.Rotate(0, -1, 0);
                this.FlapLeft.transform.Rotate(0, 1, 0);
                izquierdaAler++;
            }
            if (Input.GetKeyUp("left"))
            {
                this.StartCoroutine(this.DoKeyLeft());
            }
            if (Input.GetKey("up") && !Input.GetKey("down") && arribaElev < GradosMax)
            {
                this.Elevadores.transform.Rotate(0, -1, 0);
                arribaElev++;
            }
            if (Input.GetKeyUp("up"))
            {
                this.StartCoroutine(this.DoKeyUp());
            }
            if (Input.GetKey("down") && !Input.GetKey("up") && abajoElev < GradosMax)
            {
                this.Elevadores.transform.Rotate(0, 1, 0);
                abajoElev++;
            }
            if (Input.GetKeyUp("down"))
            {
                this.StartCoroutine(this.DoKeyDown());
            }
        }
        #pragma warning restore 219, 168
    }
    
    /// <summary>
    /// Returns the elevators after down is released. The loops run one after the other, so
    /// arribaElev is cleared before abajoElev.
    /// </summary>
    public IEnumerator DoKeyDown()
    {
        #pragma warning disable 219, 168
        {
            // Each loop gives back at most 10 steps of 2 degrees, 20 in all, one step per frame;
            // for example, a counter of 7 unwinds as 2, 2, 2, 1 over four frames.
            for (int i = 0; i < 10 && this.arribaElev > 0; i++)
            {
                yield return null;
                // Counted after the wait: an odd deflection ends with a 1-degree step, and a counter
                // that another return has already cleared takes none.
                int step = Mathf.Min(2, arribaElev);
                this.Elevadores.transform.Rotate(0, step, 0);
                arribaElev -= step;
            }
            // Undoes the +1 turns with -step, so the elevators are back where they started once
            // both counters reach zero.
            for (int i = 0; i < 10 && this.abajoElev > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, abajoElev);
                this.Elevadores.transform.Rotate(0, -step, 0);
                abajoElev -= step;
            }
        }
        #pragma warning restore 219, 168
    }
    
    /// <summary>
    /// Mirror of DoKeyDown for the up key, with abajoElev cleared before arribaElev.
    /// </summary>
    public IEnumerator DoKeyUp()
    {
        #pragma warning disable 219, 168
        {
            for (int i = 0; i < 10 && this.abajoElev > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, abajoElev);
                this.Elevadores.transform.Rotate(0, -step, 0);
                abajoElev -= step;
            }
            for (int i = 0; i < 10 && this.arribaElev > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, arribaElev);
                this.Elevadores.transform.Rotate(0, step, 0);
                arribaElev -= step;
            }
        }
        #pragma warning restore 219, 168
    }
    
    /// <summary>
    /// After right is released, izquierdaAler unwinds first and then derechaAler, and each flap
    /// reverses its own held rotation.
    /// </summary>
    public IEnumerator DoKeyRight()
    {
        #pragma warning disable 219, 168
        {
            for (int i = 0; i < 10 && this.izquierdaAler > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, izquierdaAler);
                this.FlapRight.transform.Rotate(0, step, 0);
                this.FlapLeft.transform.Rotate(0, -step, 0);
                izquierdaAler -= step;
            }
            for (int i = 0; i < 10 && this.derechaAler > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, derechaAler);
                this.FlapRight.transform.Rotate(0, -step, 0);
                this.FlapLeft.transform.Rotate(0, step, 0);
                derechaAler -= step;
            }
        }
        #pragma warning restore 219, 168
    }
    
    public IEnumerator DoKeyLeft()
    {
        #pragma warning disable 219, 168
        {
            for (int i = 0; i < 10 && this.derechaAler > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, derechaAler);
                this.FlapRight.transform.Rotate(0, -step, 0);
                this.FlapLeft.transform.Rotate(0, step, 0);
                derechaAler -= step;
            }
            for (int i = 0; i < 10 && this.izquierdaAler > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, izquierdaAler);
                this.FlapRight.transform.Rotate(0, step, 0);
                this.FlapLeft.transform.Rotate(0, -step, 0);
                izquierdaAler -= step;
            }
        }
        #pragma warning restore 219, 168
    }
    
    /// <summary>
    /// Returns the rudder after q is released, clearing derecha first and then izquierda.
    /// </summary>
    public IEnumerator DoKeyQ()
    {
        #pragma warning disable 219, 168
        {
            for (int i = 0; i < 10 && this.derecha > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, derecha);
                this.Timon.transform.Rotate(0, step, 0);
                derecha -= step;
            }
            for (int i = 0; i < 10 && this.izquierda > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, izquierda);
                this.Timon.transform.Rotate(0, -step, 0);
                izquierda -= step;
            }
        }
        #pragma warning restore 219, 168
    }
    
    /// <summary>
    /// Runs the same loops as DoKeyQ, but clears izquierda first.
    /// </summary>
    public IEnumerator DoKeyE()
    {
        #pragma warning disable 219, 168
        {
            for (int i = 0; i < 10 && this.izquierda > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, izquierda);
                this.Timon.transform.Rotate(0, -step, 0);
                izquierda -= step;
            }
            for (int i = 0; i < 10 && this.derecha > 0; i++)
            {
                yield return null;
                int step = Mathf.Min(2, derecha);
                this.Timon.transform.Rotate(0, step, 0);
                derecha -= step;
            }
        }
        #pragma warning restore 219, 168
    }
}
