using UnityEngine;

/// <summary>
/// Only a marker: GameOver finds every object carrying this component and destroys it.
/// </summary>
public class DestroyMe : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
