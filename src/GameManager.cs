using UnityEngine;

/// <summary>
/// The state of a game that the shop, bomber and ship scripts read: whether it is playing or over,
/// the coins, and how many ships have been destroyed.
/// </summary>
public class GameManager : MonoBehaviour
{
	public bool isPlaying = true;
	public bool isGameOver = false;
	public int Coins;
	public int ShipsDestroyed;

	public int GetCoins()
	{
		return Coins;
	}

	/// <summary>
	/// Takes the amount off the coins; every Cash display then shows the new value.
	/// </summary>
	public void SubCoins(int amount)
	{
		Coins -= amount;
		foreach (Cash cash in FindObjectsOfType(typeof(Cash)) as Cash[])
		{
			cash.Refresh();
		}
	}

	public void AddShipsDestroyed()
	{
		ShipsDestroyed++;
	}
}
