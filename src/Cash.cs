/*
 * Shows the GameManager's coin count as "$" followed by the number; the text changes only when
 * Refresh runs.
 */
using UnityEngine;
using UnityEngine.UI; 

public class Cash : MonoBehaviour
{
	public Text m_Text;
	public GameManager m_GameManager;
	
	void  Start()
	{
		Refresh();
	}
	
	public void  Refresh()
	{
		if(m_Text)
		{
			m_Text.text = "$" + m_GameManager.GetCoins().ToString();
		}
	}
}
