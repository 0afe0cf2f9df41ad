/*
 * Reports this ship to the MotherShip found at Start each time the object is disabled.
 */
using UnityEngine;

public class RemoveMe : MonoBehaviour {
	private MotherShip m_MotherShip;
	void Start () {
		m_MotherShip = FindObjectOfType(typeof(MotherShip)) as MotherShip;
	}
	
	void OnDisable () {
		m_MotherShip.RemoveShip(transform);
		
	}
}
