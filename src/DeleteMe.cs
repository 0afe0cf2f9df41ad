/*
 * Declares a component with a single private flag and no behaviour.
 */
using UnityEngine;

public class DeleteMe : MonoBehaviour {
	
	bool val = true;
}
