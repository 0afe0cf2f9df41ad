using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public partial class HealthbarEmpty : MonoBehaviour {
}
