/*
 * Keeps a bomb count shown as "X" followed by the number. A click during play spends one bomb and
 * arms a pending placement, and the next left mouse press drops the bomb prefab at the point under
 * the cursor. AddItem, when received as a message, raises the count by one.
 */
using UnityEngine;
using UnityEngine.UI; 

public class BombManager : MonoBehaviour
{
	public Text BombNumber;
	public int bombNumber;
	
	public GameObject BombPref;
	int Spawn = 0;
	GameManager m_GameManager;
	
	public AudioClip Sound;
	
	void  Start()
	{
		BombNumber.text = "X" + bombNumber.ToString();
		m_GameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	void  AddItem()
	{
		bombNumber ++;
		BombNumber.text = "X" + bombNumber.ToString();
	}
	
	void  UpdateNumber()
	{
		BombNumber.text = "X" + bombNumber.ToString();
	}
	
	public void  Click()
	{
		if(!m_GameManager.isPlaying)
		{
			return ;
		}
		if(bombNumber > 0)
		{
			bombNumber --;
			Invoke("EnableBomb", 0.0f);
			UpdateNumber();
			if(Sound)
			{
				GetComponent<AudioSource>().PlayOneShot(Sound);
			}
		}
	}
	
	void  EnableBomb()
	{
		Spawn++;
	}
	
	void  Update()
	{
		// Spawn counts armed placements, so several clicks queue several drops, one per mouse
		// press.
		if(Spawn > 0)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 clickedPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z));
				// Only x and z of the projected point are used, and the height is fixed at 0.1.
				Instantiate(BombPref, new Vector3(clickedPos.x, 0.1f, clickedPos.z), transform.rotation);
				Spawn--;
			}
		}
	}
}
