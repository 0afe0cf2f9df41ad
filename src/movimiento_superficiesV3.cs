/*
 * Lets the keyboard deflect a control surface (rudder, paired flaps and elevators) one degree per
 * frame while a key is held, and returns it to neutral after the key is released. Update turns the
 * surface and raises a per-direction counter, capped at GradosMax. On release it starts a
 * coroutine that reads those same counters and turns the surface back in 2-degree steps, 0.05 s
 * apart. The coroutine then cancels any overshoot past zero. The counters are the only record of
 * each surface's deflection, so Update and every coroutine running at that moment share them.
 */
using UnityEngine;
using System.Collections;
using System;
[Serializable]
public class movimiento_superficiesV3 : MonoBehaviour {
	
	/// <summary>
	/// All four surfaces are turned only with Transform.Rotate about the Y axis, in the object's
	/// local space, by whole degrees. The two flaps always turn by equal amounts in opposite
	/// senses.
	/// </summary>
	public GameObject Elevadores;
	public GameObject Timon;
	public GameObject FlapRight;
	public GameObject FlapLeft;
	
	/// <summary>
	/// Cap on each counter while a key is held, so the greatest deflection in one direction is
	/// GradosMax degrees. A return run has ten guarded 2-degree steps, so it takes at most 20 off a
	/// counter.
	/// </summary>
	public int GradosMax;
	/// <summary>
	/// Unsigned degree counts for the rudder. Holding q turns Timon +1 and raises izquierda;
	/// holding e turns it -1 and raises derecha. Both can be non-zero at once, and Timon's net
	/// angle from neutral is izquierda minus derecha.
	/// </summary>
	public int izquierda;
	public int derecha;
	/// <summary>
	/// Elevator counts: up turns Elevadores -1 and raises arribaElev, down turns it +1 and raises
	/// abajoElev.
	/// </summary>
	public int arribaElev;
	public int abajoElev;
	/// <summary>
	/// Flap counts: right turns FlapRight +1 and FlapLeft -1 and raises derechaAler; left does the
	/// opposite and raises izquierdaAler.
	/// </summary>
	public int derechaAler;
	public int izquierdaAler;
	
		/// <summary>
		/// Sets the starting cap of 20. A value serialized on the component replaces it when Unity
		/// loads the object.
		/// </summary>
		public movimiento_superficiesV3()
	{
		GradosMax = 20;
	}

	/// <summary>
	/// Runs once per frame, so hold speed depends on frame rate: at 60 frames per second, a full
	/// 20-degree deflection takes a third of a second. Each surface's hold branches exclude each
	/// other, so pressing both of its keys freezes that surface until one is released.
	/// </summary>
	public void Update(){
		// The cap test comes before the rotation, so with GradosMax 20 the twentieth frame brings
		// izquierda to 20 and later frames do nothing.
		if(Input.GetKey("q") && !Input.GetKey("e")&& izquierda < GradosMax){
			Timon.transform.Rotate(0, 1, 0);
			izquierda++;
		}
		// GetKeyUp is true only in the frame of release, so each release starts exactly one new
		// coroutine. An earlier run that is still going keeps running alongside it on the same
		// counters.
		if(Input.GetKeyUp("q"))
			StartCoroutine(DoKeyQ());
		// Mirror of the q branch with the opposite sign, counted in derecha rather than by
		// lowering izquierda.
		if(Input.GetKey("e") && !Input.GetKey("q") && derecha < GradosMax){
			Timon.transform.Rotate(0, -1, 0);
			derecha++;
		}
		if(Input.GetKeyUp("e"))
			StartCoroutine(DoKeyE());
		// The flaps turn against each other by one degree each per frame, and the single counter
		// derechaAler records the pair.
		if(Input.GetKey("right") && !Input.GetKey("left") && derechaAler < GradosMax ){
			FlapRight.transform.Rotate(0, 1, 0);
			FlapLeft.transform.Rotate(0, -1, 0);
			derechaAler++;
		}
		if(Input.GetKeyUp("right"))
			StartCoroutine(DoKeyRight());
		// Reverse of the right-key branch; it also stops at GradosMax.
		if(Input.GetKey("left") && !Input.GetKey("right") && izquierdaAler < GradosMax ){
			FlapRight.transform.Rotate(0, -1, 0);
			FlapLeft.transform.Rotate(0, 1, 0);
			izquierdaAler++;
		}
		if(Input.GetKeyUp("left"))
			StartCoroutine(DoKeyLeft());
		// Up turns the elevators by -1, the opposite sign to down; the return runs depend on this
		// pairing of sign and counter.
		if(Input.GetKey("up") && !Input.GetKey("down") && arribaElev < GradosMax ){
			Elevadores.transform.Rotate(0, -1, 0);
			arribaElev++;
		}
		if(Input.GetKeyUp("up"))
			StartCoroutine(DoKeyUp());
		if(Input.GetKey("down") && !Input.GetKey("up") && abajoElev < GradosMax ){
			Elevadores.transform.Rotate(0, 1, 0);
			abajoElev++;
		}
		if(Input.GetKeyUp("down"))
			StartCoroutine(DoKeyDown());
	}
	
	/// <summary>
	/// Returns the elevators after the down key is released. It first unwinds abajoElev, then
	/// arribaElev, so either direction is brought back whichever key was let go. The body matches
	/// DoKeyUp step for step.
	/// </summary>
	public IEnumerator DoKeyDown(){
	
	// Each guarded step waits 0.05 s first, then turns 2 degrees back and lowers the counter by 2.
	// The counter is read at each step, so a key held again during the wait changes how many steps
	// remain. Example: abajoElev 5 gives steps to 3, 1 and -1, that is -6 degrees against +5, and
	// the check below then turns +1.
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	// An odd deflection ends one degree past neutral, and so does a second return run on the
	// same counter: the overshoot is turned back at once.
	if(abajoElev < 0){
		Elevadores.transform.Rotate(0, -abajoElev, 0);
		abajoElev = 0;
	}

	// This phase starts only after the abajoElev steps have finished. A surface with both counts
	// set therefore moves back one direction at a time.
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	// The last up step turned one degree too far in the + sense. A negative arribaElev used as the
	// angle turns that degree back, for example -1 gives Rotate(0, -1, 0).
	if(arribaElev < 0){
		Elevadores.transform.Rotate(0, arribaElev, 0);
		arribaElev = 0;
	}
	}

	/// <summary>
	/// Triggered by releasing the up key, with the same order and arithmetic as DoKeyDown:
	/// abajoElev first, then arribaElev, each with its own overshoot check.
	/// </summary>
	public IEnumerator DoKeyUp(){
	
	
		
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	if(abajoElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, -2, 0);
		abajoElev -=2;
	}
	// A negative abajoElev means one extra -2 step, so -abajoElev is positive and undoes the extra
	// degree.
	if(abajoElev < 0){
		Elevadores.transform.Rotate(0, -abajoElev, 0);
		abajoElev = 0;
	}
	
	
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	if(arribaElev > 0){
		yield return new WaitForSeconds (.05f);
		Elevadores.transform.Rotate(0, 2, 0);
		arribaElev -=2;
	}
	// Same sign rule as the arribaElev check in DoKeyDown.
	if(arribaElev < 0){
		Elevadores.transform.Rotate(0, arribaElev, 0);
		arribaElev = 0;
	}
	
	}
	//right
	public IEnumerator DoKeyRight(){
	
	// Returns the flaps after the right key is released. izquierdaAler is unwound first, with
	// FlapRight +2 and FlapLeft -2, because the left key turned them -1 and +1. Then derechaAler
	// is unwound. Example: izquierdaAler 4 takes two steps and 0.1 s, and ends at 0 with no
	// overshoot.
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	// The flaps are corrected in opposite senses. With izquierdaAler -1, FlapRight turns -1 and
	// FlapLeft +1, which cancels the extra half step of the last pair.
	if(izquierdaAler < 0){
		FlapRight.transform.Rotate(0, izquierdaAler, 0);
		FlapLeft.transform.Rotate(0, -izquierdaAler, 0);
		izquierdaAler = 0;
	}
	// The derechaAler phase begins only after the izquierdaAler phase is done. Its steps turn
	// FlapRight -2 and FlapLeft +2, which undoes the right key's +1/-1 per frame.
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	// With derechaAler -1, FlapRight turns +1 and FlapLeft -1, the opposite of the izquierdaAler
	// correction.
	if(derechaAler < 0){
		FlapRight.transform.Rotate(0, -derechaAler, 0);
		FlapLeft.transform.Rotate(0, derechaAler, 0);
		derechaAler = 0;
	}
	}
	//left
	public IEnumerator DoKeyLeft(){
	
	// Triggered by releasing the left key; the same two phases and corrections as DoKeyRight, in
	// the same order.
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	if(izquierdaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, 2, 0);
		FlapLeft.transform.Rotate(0, -2, 0);
		izquierdaAler-=2;
	}
	// Same sign rule as in DoKeyRight: FlapRight takes the negative count and FlapLeft its
	// negation.
	if(izquierdaAler < 0){
		FlapRight.transform.Rotate(0, izquierdaAler, 0);
		FlapLeft.transform.Rotate(0, -izquierdaAler, 0);
		izquierdaAler = 0;
	}
	// Right-deflection unwinding, run after the left count has reached zero.
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	if(derechaAler > 0){
		yield return new WaitForSeconds (.05f);
		FlapRight.transform.Rotate(0, -2, 0);
		FlapLeft.transform.Rotate(0, 2, 0);
		derechaAler-=2;
	}
	// Cancels the overshoot of the last right-side step for both flaps at once.
	if(derechaAler < 0){
		FlapRight.transform.Rotate(0, -derechaAler, 0);
		FlapLeft.transform.Rotate(0, derechaAler, 0);
		derechaAler = 0;
	}
	}
	//q
	public IEnumerator DoKeyQ(){
	
	// Returns the rudder after q is released. derecha is unwound first with +2 steps, then
	// izquierda with -2 steps. Example: after q was held 7 frames, izquierda 7 takes four steps to
	// -1 over 0.2 s and turns -8 degrees; the check at the end turns +1, so the net change is -7.
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	// derecha counted -1 turns, so a one-degree overshoot was an extra +1. Rotating by the
	// negative derecha takes it back.
	if(derecha < 0){
		Timon.transform.Rotate(0, derecha, 0);
		derecha = 0;
	}

	// Runs only after the derecha steps are done, so the rudder returns one direction at a time.
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	// izquierda counted +1 turns, so its overshoot is undone with the positive -izquierda.
	if(izquierda < 0){
		Timon.transform.Rotate(0, -izquierda, 0);
		izquierda = 0;
	}
	}
	//E
	public IEnumerator DoKeyE(){
	
	// Triggered by releasing e, with the same order and arithmetic as DoKeyQ: derecha first, then
	// izquierda.
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	if(derecha > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, 2, 0);
		derecha-=2;
	}
	// Same correction as in DoKeyQ: a negative derecha used directly as the angle.
	if(derecha < 0){
		Timon.transform.Rotate(0, derecha, 0);
		derecha = 0;
	}

	// Left-deflection unwinding, reached only once derecha has fallen to zero or below and been
	// reset.
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	if(izquierda > 0){
		yield return new WaitForSeconds (.05f);
		Timon.transform.Rotate(0, -2, 0);
		izquierda-=2;
	}
	// Final correction; after it both rudder counters are zero or still positive, and they stay
	// positive only if a key added more during the waits.
	if(izquierda < 0){
		Timon.transform.Rotate(0, -izquierda, 0);
		izquierda = 0;
	}
	}	
}
