using UnityEngine;

public class DropDown : MonoBehaviour
{

	public GameObject Pause_Button;
	public GameManager m_GameManager;
	
	bool isOpen = false;
	
	void Start () 
	{
		m_GameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	/// <summary>
	/// isOpen tracks the menu state. While playing, a click with isOpen false sends Init. While
	/// paused, a click with isOpen true sends Continue. Each such click flips isOpen.
	/// </summary>
	public void  Click()
	{
		if(Pause_Button && m_GameManager.isPlaying == true)
		{
			if(isOpen == false)
				Pause_Button.SendMessage("Init");
		
			isOpen = true == isOpen ? false : true;
		}
		
		else if(Pause_Button && m_GameManager.isPlaying == false)
		{
			if(isOpen == true)
				Pause_Button.SendMessage("Continue");
		
			isOpen = true == isOpen ? false : true;
		}
	}
}
