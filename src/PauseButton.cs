using UnityEngine;

/// <summary>
/// Sits on the pause button's object: DropDown sends it Init to pause the game and Continue to
/// resume it.
/// </summary>
public class PauseButton : MonoBehaviour
{
	GameManager m_GameManager;
	
	void Start ()
	{
		m_GameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	void Init ()
	{
		m_GameManager.isPlaying = false;
	}
	
	void Continue ()
	{
		m_GameManager.isPlaying = true;
	}
}
