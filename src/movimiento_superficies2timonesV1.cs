/*
 * Tilts five assigned objects from the keyboard and springs them back on release. While a key is
 * held, Update turns the matching objects one degree per frame about their local x axis. When the
 * key is released, a coroutine turns them back two degrees per frame. Each direction has its own
 * degree counter: Update raises it and the coroutines lower it, so a surface's net angle is the
 * difference of its pair of counters. Several coroutines may run at once on the same counters, and
 * the Mathf.Min steps keep every counter from going below zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class movimiento_superficies2timonesV1 : MonoBehaviour
{
    public GameObject Elevadores;

    public GameObject TimonIzquierdo;

    public GameObject TimonDerecho;

    public GameObject FlapRight;

    public GameObject FlapLeft;

    /// <summary>
    /// Upper bound for each of the six counters below; Update stops adding degrees in a direction
    /// once its counter reaches this value.
    /// </summary>
    public int GradosMax;

    /// <summary>
    /// Degrees both rudders have turned under Q; together with derecha (degrees under E), the
    /// rudders' net x rotation is izquierda minus derecha.
    /// </summary>
    public int izquierda;

    public int derecha;

    /// <summary>
    /// Elevator degrees under the up and down arrows; the elevators' net x rotation is abajoElev
    /// minus arribaElev.
    /// </summary>
    public int arribaElev;

    public int abajoElev;

    /// <summary>
    /// Flap degrees under the right and left arrows; FlapRight's net x rotation is derechaAler
    /// minus izquierdaAler, and FlapLeft's is the opposite.
    /// </summary>
    public int derechaAler;

    public int izquierdaAler;

    public movimiento_superficies2timonesV1()
    {
        // A default of 20 matches what one return loop can undo, since each loop runs ten steps of
        // at most two degrees.
        GradosMax = 20;
    }

    public virtual void Update()
    {
        // The opposite key must be up, so holding both keys of a pair moves nothing. After 20
        // frames of Q, izquierda is 20 and further frames do nothing.
        if (Input.GetKey("q") && !Input.GetKey("e") && izquierda < GradosMax)
        {
            TimonIzquierdo.transform.Rotate(1, 0, 0);
            TimonDerecho.transform.Rotate(1, 0, 0);
            izquierda++;
        }
        // The return starts only on release. If Q is held again while it runs, Update raises
        // izquierda while the coroutine lowers it; both change the counter together with the
        // rotation, so the angle stays tied to the counters.
        if (Input.GetKeyUp("q"))
        {
            StartCoroutine_Auto(DoKeyQ());
        }
        if (Input.GetKey("e") && !Input.GetKey("q") && derecha < GradosMax)
        {
            TimonIzquierdo.transform.Rotate(-1, 0, 0);
            TimonDerecho.transform.Rotate(-1, 0, 0);
            derecha++;
        }
        if (Input.GetKeyUp("e"))
        {
            StartCoroutine_Auto(DoKeyE());
        }
        // The two flaps turn in opposite senses, one degree each per frame.
        if (Input.GetKey("right") && !Input.GetKey("left") && derechaAler < GradosMax)
        {
            FlapRight.transform.Rotate(1, 0, 0);
            FlapLeft.transform.Rotate(-1, 0, 0);
            derechaAler++;
        }
        if (Input.GetKeyUp("right"))
        {
            StartCoroutine_Auto(DoKeyRight());
        }
        if (Input.GetKey("left") && !Input.GetKey("right") && izquierdaAler < GradosMax)
        {
            FlapRight.transform.Rotate(-1, 0, 0);
            FlapLeft.transform.Rotate(1, 0, 0);
            izquierdaAler++;
        }
        if (Input.GetKeyUp("left"))
        {
            StartCoroutine_Auto(DoKeyLeft());
        }
        if (Input.GetKey("up") && !Input.GetKey("down") && arribaElev < GradosMax)
        {
            Elevadores.transform.Rotate(-1, 0, 0);
            arribaElev++;
        }
        if (Input.GetKeyUp("up"))
        {
            StartCoroutine_Auto(DoKeyUp());
        }
        if (Input.GetKey("down") && !Input.GetKey("up") && abajoElev < GradosMax)
        {
            Elevadores.transform.Rotate(1, 0, 0);
            abajoElev++;
        }
        if (Input.GetKeyUp("down"))
        {
            StartCoroutine_Auto(DoKeyDown());
        }
    }

    public virtual IEnumerator DoKeyDown()
    {
        // Unwinds the opposite direction first, then this key's own. A loop whose counter is
        // already zero finishes without waiting a frame. Example: after 20 frames of down,
        // releasing down skips the first loop, then the second takes ten frames of -2, taking
        // abajoElev from 20 to 0.
        for (int i = 0; i < 10; i++)
        {
            if (arribaElev > 0)
            {
                yield return null;
                // Counted after the wait: an odd deflection ends with a 1-degree step, and a counter
                // that another return has already cleared takes none.
                int step = Mathf.Min(2, arribaElev);
                Elevadores.transform.Rotate(step, 0, 0);
                arribaElev -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (abajoElev > 0)
            {
                yield return null;
                int step = Mathf.Min(2, abajoElev);
                Elevadores.transform.Rotate(-step, 0, 0);
                abajoElev -= step;
            }
        }
    }

    /// <summary>
    /// Mirrors DoKeyDown, clearing abajoElev before arribaElev; each rotation sign is the reverse
    /// of the one Update used for that counter.
    /// </summary>
    public virtual IEnumerator DoKeyUp()
    {
        for (int i = 0; i < 10; i++)
        {
            if (abajoElev > 0)
            {
                yield return null;
                int step = Mathf.Min(2, abajoElev);
                Elevadores.transform.Rotate(-step, 0, 0);
                abajoElev -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (arribaElev > 0)
            {
                yield return null;
                int step = Mathf.Min(2, arribaElev);
                Elevadores.transform.Rotate(step, 0, 0);
                arribaElev -= step;
            }
        }
    }

    /// <summary>
    /// Clears izquierdaAler and then derechaAler, turning each flap against the sense Update used
    /// when raising that counter.
    /// </summary>
    public virtual IEnumerator DoKeyRight()
    {
        for (int i = 0; i < 10; i++)
        {
            if (izquierdaAler > 0)
            {
                yield return null;
                int step = Mathf.Min(2, izquierdaAler);
                FlapRight.transform.Rotate(step, 0, 0);
                FlapLeft.transform.Rotate(-step, 0, 0);
                izquierdaAler -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (derechaAler > 0)
            {
                yield return null;
                int step = Mathf.Min(2, derechaAler);
                FlapRight.transform.Rotate(-step, 0, 0);
                FlapLeft.transform.Rotate(step, 0, 0);
                derechaAler -= step;
            }
        }
    }

    public virtual IEnumerator DoKeyLeft()
    {
        for (int i = 0; i < 10; i++)
        {
            if (derechaAler > 0)
            {
                yield return null;
                int step = Mathf.Min(2, derechaAler);
                FlapRight.transform.Rotate(-step, 0, 0);
                FlapLeft.transform.Rotate(step, 0, 0);
                derechaAler -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (izquierdaAler > 0)
            {
                yield return null;
                int step = Mathf.Min(2, izquierdaAler);
                FlapRight.transform.Rotate(step, 0, 0);
                FlapLeft.transform.Rotate(-step, 0, 0);
                izquierdaAler -= step;
            }
        }
    }

    /// <summary>
    /// Returns the rudders by clearing derecha first with positive steps, then izquierda with
    /// negative ones, two degrees per frame.
    /// </summary>
    public virtual IEnumerator DoKeyQ()
    {
        for (int i = 0; i < 10; i++)
        {
            if (derecha > 0)
            {
                yield return null;
                int step = Mathf.Min(2, derecha);
                TimonIzquierdo.transform.Rotate(step, 0, 0);
                TimonDerecho.transform.Rotate(step, 0, 0);
                derecha -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (izquierda > 0)
            {
                yield return null;
                int step = Mathf.Min(2, izquierda);
                TimonIzquierdo.transform.Rotate(-step, 0, 0);
                TimonDerecho.transform.Rotate(-step, 0, 0);
                izquierda -= step;
            }
        }
    }

    /// <summary>
    /// Same as DoKeyQ with the order swapped, so izquierda is cleared first.
    /// </summary>
    public virtual IEnumerator DoKeyE()
    {
        for (int i = 0; i < 10; i++)
        {
            if (izquierda > 0)
            {
                yield return null;
                int step = Mathf.Min(2, izquierda);
                TimonIzquierdo.transform.Rotate(-step, 0, 0);
                TimonDerecho.transform.Rotate(-step, 0, 0);
                izquierda -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (derecha > 0)
            {
                yield return null;
                int step = Mathf.Min(2, derecha);
                TimonIzquierdo.transform.Rotate(step, 0, 0);
                TimonDerecho.transform.Rotate(step, 0, 0);
                derecha -= step;
            }
        }
    }

    public virtual void Main()
    {
    }
}
