using UnityEngine;

public class DropDown : MonoBehaviour
{

	public GameObject Pause_Button;
	public GameManager m_GameManager;
	
	bool val = false;
	
	void Start () 
	{
		m_GameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	/// <summary>
	/// val tracks the menu state. While playing, a click with val false sends Init. While paused, a
	/// click with val true sends Continue. Each such click flips val.
	/// </summary>
	public void  Click()
	{
		if(Pause_Button && m_GameManager.isPlaying == true)
		{
			if(val == false)
				Pause_Button.SendMessage("Init");
		
			val = true == val ? false : true;
		}
		
		else if(Pause_Button && m_GameManager.isPlaying == false)
		{
			if(val == true)
				Pause_Button.SendMessage("Continue");
		
			val = true == val ? false : true;
		}
	}
}
