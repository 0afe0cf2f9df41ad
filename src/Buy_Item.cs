/*
 * On click, if the GameManager's coins cover CurrentCost, it subtracts the cost and sends AddItem
 * to Obj when Obj is set. Otherwise nothing happens.
 */
using UnityEngine;

public class Buy_Item : MonoBehaviour 
{
	GameManager m_GameManager;
	
	public GameObject Obj;
	
	public int CurrentCost;

	void Start () 
	{
		m_GameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	public void Click()
	{
		if(m_GameManager.GetCoins() >= CurrentCost)
		{
			m_GameManager.SubCoins(CurrentCost);
			
			if(Obj)
			{
				Obj.SendMessage("AddItem");
			}
		}
	}
}
