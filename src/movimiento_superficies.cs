/*
 * Turns a rudder, a pair of flaps and an elevator about their local Y axis from the keyboard, and
 * springs each back to neutral when its key is released. Update adds one degree per frame while a
 * key is held, and a counter for each direction records how many degrees have been applied, up to
 * GradosMax. Releasing a key starts a coroutine that unwinds both counters of that surface in
 * 2-degree steps every 0.05 seconds, opposite direction first. The counters are the only record of
 * deflection, so every rotation must change its counter to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class movimiento_superficies : MonoBehaviour
{
    public GameObject Elevadores;

    public GameObject Timon;

    public GameObject FlapRight;

    public GameObject FlapLeft;

    public int GradosMax;

    /// <summary>
    /// Degrees the rudder is turned +Y by q; derecha holds the -Y degrees from e. Update raises
    /// them and DoKeyQ and DoKeyE lower them.
    /// </summary>
    public int izquierda;

    public int derecha;

    /// <summary>
    /// Elevator counters: arribaElev holds degrees rotated -Y by up, and abajoElev holds degrees
    /// rotated +Y by down.
    /// </summary>
    public int arribaElev;

    public int abajoElev;

    /// <summary>
    /// Each held frame of right or left turned both flaps one degree in opposite directions, so one
    /// counter per direction covers the pair.
    /// </summary>
    public int derechaAler;

    public int izquierdaAler;

    public movimiento_superficies()
    {
        // Default cap of 20 degrees per direction. Each unwinding loop takes at most ten steps of
        // at most 2 degrees, so it returns at most 20 degrees.
        GradosMax = 20;
    }

    public virtual void Update()
    {
        // One degree per frame, so deflection speed follows the frame rate. Holding both opposing
        // keys moves neither way, and once the cap is reached further frames do nothing.
        if (Input.GetKey("q") && !Input.GetKey("e") && izquierda < GradosMax)
        {
            Timon.transform.Rotate(0, 1, 0);
            izquierda++;
        }
        // A coroutine starts on every release, so quick taps can leave several running on the same
        // counters at once.
        if (Input.GetKeyUp("q"))
            StartCoroutine(DoKeyQ());
        if (Input.GetKey("e") && !Input.GetKey("q") && derecha < GradosMax)
        {
            Timon.transform.Rotate(0, -1, 0);
            derecha++;
        }
        if (Input.GetKeyUp("e"))
            StartCoroutine(DoKeyE());
        // FlapRight and FlapLeft always turn by equal and opposite amounts, which keeps the pair
        // mirrored.
        if (Input.GetKey("right") && !Input.GetKey("left") && derechaAler < GradosMax)
        {
            FlapRight.transform.Rotate(0, 1, 0);
            FlapLeft.transform.Rotate(0, -1, 0);
            derechaAler++;
        }
        if (Input.GetKeyUp("right"))
            StartCoroutine(DoKeyRight());
        if (Input.GetKey("left") && !Input.GetKey("right") && izquierdaAler < GradosMax)
        {
            FlapRight.transform.Rotate(0, -1, 0);
            FlapLeft.transform.Rotate(0, 1, 0);
            izquierdaAler++;
        }
        if (Input.GetKeyUp("left"))
            StartCoroutine(DoKeyLeft());
        if (Input.GetKey("up") && !Input.GetKey("down") && arribaElev < GradosMax)
        {
            Elevadores.transform.Rotate(0, -1, 0);
            arribaElev++;
        }
        if (Input.GetKeyUp("up"))
            StartCoroutine(DoKeyUp());
        if (Input.GetKey("down") && !Input.GetKey("up") && abajoElev < GradosMax)
        {
            Elevadores.transform.Rotate(0, 1, 0);
            abajoElev++;
        }
        if (Input.GetKeyUp("down"))
            StartCoroutine(DoKeyDown());
    }

    /// <summary>
    /// Returns the elevator after down is released: first any up deflection, then the down
    /// deflection. An iteration whose counter is already zero does not yield, so an empty loop ends
    /// in the same frame. Example: abajoElev = 5 is cleared by steps of 2, 2 and 1 after three
    /// 0.05-second waits.
    /// </summary>
    public virtual IEnumerator DoKeyDown()
    {
        for (int i = 0; i < 10; i++)
        {
            if (arribaElev > 0)
            {
                yield return new WaitForSeconds(0.05f);
                // Counted after the wait: an odd deflection ends with a 1-degree step, and a counter
                // that another return has already cleared takes none.
                int step = Mathf.Min(2, arribaElev);
                Elevadores.transform.Rotate(0, step, 0);
                arribaElev -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (abajoElev > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, abajoElev);
                Elevadores.transform.Rotate(0, -step, 0);
                abajoElev -= step;
            }
        }
    }

    /// <summary>
    /// Mirror of DoKeyDown: clears the down deflection first, then the up one, each step rotating
    /// against the direction Update used.
    /// </summary>
    public virtual IEnumerator DoKeyUp()
    {
        for (int i = 0; i < 10; i++)
        {
            if (abajoElev > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, abajoElev);
                Elevadores.transform.Rotate(0, -step, 0);
                abajoElev -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (arribaElev > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, arribaElev);
                Elevadores.transform.Rotate(0, step, 0);
                arribaElev -= step;
            }
        }
    }

    /// <summary>
    /// Unwinds the flaps after right is released, clearing the left deflection before the right
    /// one.
    /// </summary>
    public virtual IEnumerator DoKeyRight()
    {
        for (int i = 0; i < 10; i++)
        {
            if (izquierdaAler > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, izquierdaAler);
                FlapRight.transform.Rotate(0, step, 0);
                FlapLeft.transform.Rotate(0, -step, 0);
                izquierdaAler -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (derechaAler > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, derechaAler);
                FlapRight.transform.Rotate(0, -step, 0);
                FlapLeft.transform.Rotate(0, step, 0);
                derechaAler -= step;
            }
        }
    }

    /// <summary>
    /// Counterpart of DoKeyRight: clears the right deflection first, then the left.
    /// </summary>
    public virtual IEnumerator DoKeyLeft()
    {
        for (int i = 0; i < 10; i++)
        {
            if (derechaAler > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, derechaAler);
                FlapRight.transform.Rotate(0, -step, 0);
                FlapLeft.transform.Rotate(0, step, 0);
                derechaAler -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (izquierdaAler > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, izquierdaAler);
                FlapRight.transform.Rotate(0, step, 0);
                FlapLeft.transform.Rotate(0, -step, 0);
                izquierdaAler -= step;
            }
        }
    }

    /// <summary>
    /// Centres the rudder after q is released: derecha is undone with +Y steps and izquierda with
    /// -Y steps, the reverse of the signs Update used.
    /// </summary>
    public virtual IEnumerator DoKeyQ()
    {
        for (int i = 0; i < 10; i++)
        {
            if (derecha > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, derecha);
                Timon.transform.Rotate(0, step, 0);
                derecha -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (izquierda > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, izquierda);
                Timon.transform.Rotate(0, -step, 0);
                izquierda -= step;
            }
        }
    }

    /// <summary>
    /// Same as DoKeyQ with the two loops swapped, so the q deflection is cleared before the e
    /// deflection.
    /// </summary>
    public virtual IEnumerator DoKeyE()
    {
        for (int i = 0; i < 10; i++)
        {
            if (izquierda > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, izquierda);
                Timon.transform.Rotate(0, -step, 0);
                izquierda -= step;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (derecha > 0)
            {
                yield return new WaitForSeconds(0.05f);
                int step = Mathf.Min(2, derecha);
                Timon.transform.Rotate(0, step, 0);
                derecha -= step;
            }
        }
    }

    public virtual void Main()
    {
    }
}
