/*
 * Turns four assigned objects about their local y axis from the keyboard. While a key is held, the
 * object turns one degree per rendered frame; once its keys are released, it eases back two
 * degrees per frame. Update reads the keys, applies each deflection and counts it in one of six
 * per-direction counters. A release starts a coroutine that walks both counters of that pair back
 * to zero. The counters are the only record of how far each object has turned, so every rotation
 * is paired with a matching counter change. Returns run alongside Update and alongside each other,
 * sharing those counters.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Unity calls Update once per frame and resumes the coroutines that Update starts on the same main
/// thread, so counter reads and writes from Update and from every running return never happen at
/// the same moment.
/// </summary>
public class AircraftControls : MonoBehaviour
{
	/// <summary>
	/// Turned by the arrow keys: up turns it by -1 degree a frame, down by +1.
	/// </summary>
	public GameObject PivotElevadores;
	/// <summary>
	/// Turned by q at +1 degree a frame and by e at -1 degree a frame.
	/// </summary>
	public GameObject Timon;
	/// <summary>
	/// FlapRight and FlapLeft always turn together by equal and opposite amounts. The right arrow
	/// turns FlapRight +1 and FlapLeft -1, the left arrow does the reverse, and every return step
	/// and clamp keeps the same pairing.
	/// </summary>
	public GameObject FlapRight;
	public GameObject FlapLeft;
	/// <summary>
	/// Cap on each counter, in degrees. Each return takes at most ten two-degree steps per counter,
	/// so it brings back at most 20 degrees; with a larger cap the rest of a deflection stays in
	/// place after release.
	/// </summary>
	public int GradosMax;
	/// <summary>
	/// Each of the six counters holds the degrees turned in one direction. Update adds 1 per frame
	/// up to GradosMax, and the returns subtract 2 per frame and clamp back to 0. Both counters of
	/// a pair can be nonzero at once, and the object's net turn is their difference: izquierda 6
	/// and derecha 4 leave Timon 2 degrees toward the q side.
	/// </summary>
	public int izquierda;
	public int derecha;
	public int arribaElev;
	public int abajoElev;
	public int derechaAler;
	public int izquierdaAler;
	
	/// <summary>
	/// Sets the default cap. Unity writes serialized Inspector values after construction, so a
	/// value saved on the component replaces this 20.
	/// </summary>
	public AircraftControls() {
		GradosMax = 20;
	}
	
	/// <summary>
	/// The six key blocks are independent of each other. A key only deflects while the opposite key
	/// of its pair is up, so holding both keys of a pair leaves that object where it is.
	/// </summary>
	public virtual void Update() {
		// The cap is tested before the increment, so the counter stops exactly at GradosMax. With
		// a cap of 20, the twentieth held frame moves it from 19 to 20 and later frames do
		// nothing.
		if (Input.GetKey ("q") && !Input.GetKey ("e") && this.izquierda < this.GradosMax) {
			this.Timon.transform.Rotate (0,1,0);
			this.izquierda = this.izquierda+1;
		}
		
		// A return starts only when q is released while e is also up. Releasing q while e is held
		// starts nothing; the deflection stays until e is released, and that later return clears
		// both counters.
		if (Input.GetKeyUp ("q") && !Input.GetKey ("q") && !Input.GetKey ("e")) {
			// Every release starts a new coroutine. It can run alongside an earlier return, or
			// while Update deflects the surface again. Each run turns back what it overshoots, so
			// overlapping runs only return the surface faster.
			StartCoroutine(this.DoKeyQ());
		}
		
		// Mirrors the q block in the opposite direction. derecha counts these frames so that
		// DoKeyQ and DoKeyE can undo them with +2 steps.
		if (Input.GetKey ("e") && !Input.GetKey ("q")  && this.derecha < this.GradosMax) {
			this.Timon.transform.Rotate (0,-1,0);
			this.derecha = this.derecha+1;
		}
		
		// Same rule as for q: no return starts while q is still down.
		if (Input.GetKeyUp ("e") && !Input.GetKey ("q") && !Input.GetKey ("e")) {
			StartCoroutine(this.DoKeyE());
		}
		
		// Both flaps turn in the same frame and share one counter, derechaAler, so a return has to
		// move them together to keep them mirrored.
		if (Input.GetKey ("right") && !Input.GetKey ("left") && this.derechaAler < this.GradosMax) {
			this.FlapRight.transform.Rotate (0,1,0);
			this.FlapLeft.transform.Rotate (0,-1,0);
			this.derechaAler = this.derechaAler+1;
		}
		
		// Starts DoKeyRight, which undoes izquierdaAler before derechaAler. Nothing starts while
		// the left arrow is down.
		if (Input.GetKeyUp ("right") && !Input.GetKey ("right") && !Input.GetKey ("left")) {
			StartCoroutine(this.DoKeyRight());
		}
		
		// Opposite of the right-arrow block: FlapRight turns -1 and FlapLeft +1, counted in
		// izquierdaAler.
		if (Input.GetKey ("left") && !Input.GetKey ("right")  && this.izquierdaAler < this.GradosMax) {
			this.FlapRight.transform.Rotate (0,-1,0);
			this.FlapLeft.transform.Rotate (0,1,0);
			this.izquierdaAler = this.izquierdaAler+1;
		}
		
		if (Input.GetKeyUp ("left") && !Input.GetKey ("left") && !Input.GetKey ("right")) {
			StartCoroutine(this.DoKeyLeft());
		}
		
		// Because up turns by -1 and down by +1, the returns use +2 steps to undo arribaElev and
		// -2 steps to undo abajoElev.
		if (Input.GetKey ("up") && !Input.GetKey ("down")  && this.arribaElev < this.GradosMax) {
			this.PivotElevadores.transform.Rotate (0,-1,0);
			this.arribaElev = this.arribaElev+1;
		}
		
		if (Input.GetKeyUp ("up") && !Input.GetKey ("up") && !Input.GetKey ("down")) {
			StartCoroutine(this.DoKeyUp());
		}
		
		if (Input.GetKey ("down") && !Input.GetKey ("up")  && this.abajoElev < this.GradosMax) {
			this.PivotElevadores.transform.Rotate (0,1,0);
			this.abajoElev = this.abajoElev+1;
		}
		
		// DoKeyDown and DoKeyUp differ only in which of the two counters they clear first.
		if (Input.GetKeyUp ("down") && !Input.GetKey ("down") && !Input.GetKey ("up")) {
			StartCoroutine(this.DoKeyDown());
		}
	}
	
	/// <summary>
	/// Returns PivotElevadores to its starting angle by undoing arribaElev and then abajoElev, two
	/// degrees per frame. Each of the ten guarded steps waits one frame, then turns and subtracts
	/// 2. A step whose counter is already 0 or less is skipped with no wait, so a full 20-degree
	/// deflection takes ten frames and an empty counter takes none.
	/// </summary>
	public virtual IEnumerator DoKeyDown() {
		if (this.arribaElev>0) {
			// The first step lands on the frame after the release. The counter is read before the
			// wait, so the step still runs if another return drove it to 0 during that frame.
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			// With arribaElev at 7, the steps leave 5, 3, 1 and then -1, having turned 8 degrees;
			// the block after the tenth step turns back the extra degree and sets 0.
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		// An odd deflection ends one degree past neutral, and so does a second return run on the
		// same counter: the overshoot is turned back at once.
		if (this.arribaElev<0) {
			// Each arribaElev step turned +2, so rotating by the negative counter removes exactly
			// the overshoot: a counter of -1 turns back -1.
			this.PivotElevadores.transform.Rotate (0,this.arribaElev,0);
			this.arribaElev = 0;
		}
		// No wait separates this from the clamp above, so when arribaElev was already 0 the first
		// abajoElev step still lands on the frame after the release.
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev<0) {
			// abajoElev steps turned -2 each, so minus the negative counter undoes the overshoot:
			// -1 gives +1.
			this.PivotElevadores.transform.Rotate (0,-this.abajoElev,0);
			this.abajoElev = 0;
		}
	}
	
	/// <summary>
	/// Same stepping as DoKeyDown in the reverse order: abajoElev is undone first, then arribaElev.
	/// </summary>
	public virtual IEnumerator DoKeyUp() {
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,-2,0);
			this.abajoElev = this.abajoElev-2;
		}
		if (this.abajoElev<0) {
			this.PivotElevadores.transform.Rotate (0,-this.abajoElev,0);
			this.abajoElev = 0;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		if (this.arribaElev>0) {
			yield return null;
			this.PivotElevadores.transform.Rotate (0,2,0);
			this.arribaElev = this.arribaElev-2;
		}
		// After this clamp both counters read 0 unless Update raised one during the return; the
		// object's remaining turn always equals the counters' difference.
		if (this.arribaElev<0) {
			this.PivotElevadores.transform.Rotate (0,this.arribaElev,0);
			this.arribaElev = 0;
		}
	}
	
	/// <summary>
	/// Undoes izquierdaAler and then derechaAler, moving both flaps in the same step so they stay
	/// mirrored on every frame of the return.
	/// </summary>
	public virtual IEnumerator DoKeyRight() {
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler<0) {
			// Each izquierdaAler step turned FlapRight +2 and FlapLeft -2, so the clamp turns each
			// flap back by the overshoot with the matching sign: at -1 that is -1 for FlapRight
			// and +1 for FlapLeft.
			this.FlapRight.transform.Rotate (0,this.izquierdaAler,0);
			this.FlapLeft.transform.Rotate (0,-this.izquierdaAler,0);
			this.izquierdaAler = 0;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		// Clamp for derechaAler: at -1, FlapRight turns +1 and FlapLeft -1, undoing the last -2/+2
		// step's extra degree.
		if (this.derechaAler<0) {
			this.FlapRight.transform.Rotate (0,-this.derechaAler,0);
			this.FlapLeft.transform.Rotate (0,this.derechaAler,0);
			this.derechaAler = 0;
		}
	}
	
	/// <summary>
	/// Mirror of DoKeyRight: clears derechaAler first, then izquierdaAler.
	/// </summary>
	public virtual IEnumerator DoKeyLeft() {
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,-2,0);
			this.FlapLeft.transform.Rotate (0,2,0);
			this.derechaAler = this.derechaAler-2;
		}
		if (this.derechaAler<0) {
			this.FlapRight.transform.Rotate (0,-this.derechaAler,0);
			this.FlapLeft.transform.Rotate (0,this.derechaAler,0);
			this.derechaAler = 0;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler>0) {
			yield return null;
			this.FlapRight.transform.Rotate (0,2,0);
			this.FlapLeft.transform.Rotate (0,-2,0);
			this.izquierdaAler = this.izquierdaAler-2;
		}
		if (this.izquierdaAler<0) {
			this.FlapRight.transform.Rotate (0,this.izquierdaAler,0);
			this.FlapLeft.transform.Rotate (0,-this.izquierdaAler,0);
			this.izquierdaAler = 0;
		}
	}
	
	/// <summary>
	/// Undoes derecha with +2 steps and then izquierda with -2 steps on Timon. Both counters are
	/// handled because both can be nonzero at once. For example, hold e to derecha 10, press q too,
	/// release e (no return while q is down), hold q until izquierda is 6, then release q. This run
	/// then spends five frames on derecha and three on izquierda.
	/// </summary>
	public virtual IEnumerator DoKeyQ() {
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha<0) {
			// derecha steps turned +2, so a derecha of -1 turns Timon back by -1 here.
			this.Timon.transform.Rotate (0,this.derecha,0);
			this.derecha = 0;
		}
		// If q is pressed again during these steps, Update keeps adding 1 per frame against the 2
		// removed here, so the ten steps can end with izquierda still above 0.
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda<0) {
			// izquierda steps turned -2, so at -1 Timon turns back +1.
			this.Timon.transform.Rotate (0,-this.izquierda,0);
			this.izquierda = 0;
		}
	}
	
	/// <summary>
	/// Mirror of DoKeyQ for the e release: izquierda is undone first, then derecha.
	/// </summary>
	public virtual IEnumerator DoKeyE() {
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda>0) {
			yield return null;
			this.Timon.transform.Rotate (0,-2,0);
			this.izquierda = this.izquierda-2;
		}
		if (this.izquierda<0) {
			this.Timon.transform.Rotate (0,-this.izquierda,0);
			this.izquierda = 0;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		if (this.derecha>0) {
			yield return null;
			this.Timon.transform.Rotate (0,2,0);
			this.derecha = this.derecha-2;
		}
		// After this clamp derecha is 0 unless Update raised it during the run. Anything above 20
		// degrees, or added during the run, stays until a later release starts another return.
		if (this.derecha<0) {
			this.Timon.transform.Rotate (0,this.derecha,0);
			this.derecha = 0;
		}
	}
	
	public virtual void Main() {}
}
