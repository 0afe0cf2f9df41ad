using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J17 to J23: the shop, the bomber mode, game over and ads.
public class GameTests : SceneTest
{
	static GameManager Manager(int coins)
	{
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.Coins = coins;
		return manager;
	}

	static Text Label(string name)
	{
		return new GameObject(name).AddComponent<Text>();
	}

	[Fact]
	public void PurchasePaysAndSendsAddItemAndCashShowsTheCoins()
	{
		GameManager manager = Manager(100);
		GameObject cashObject = Inactive("Cash");
		Cash cash = cashObject.AddComponent<Cash>();
		cash.m_Text = Label("CashText");
		cash.m_GameManager = manager;
		GameObject bombs = Inactive("Bombs");
		BombManager bombManager = bombs.AddComponent<BombManager>();
		bombManager.BombNumber = Label("BombText");
		bombManager.bombNumber = 2;
		GameObject shop = Inactive("Shop");
		Buy_Item buy = shop.AddComponent<Buy_Item>();
		buy.Obj = bombs;
		buy.CurrentCost = 30;
		cashObject.SetActive(true);
		bombs.SetActive(true);
		shop.SetActive(true);
		Host.Step(0.02f);
		Assert.Equal("$100", cash.m_Text.text);

		buy.Click();
		Assert.Equal(70, manager.GetCoins());
		Assert.Equal("$70", cash.m_Text.text);
		Assert.Equal("X3", bombManager.BombNumber.text);

		buy.CurrentCost = 71;
		buy.Click();
		Assert.Equal(70, manager.GetCoins());
		Assert.Equal("$70", cash.m_Text.text);
		Assert.Equal(3, bombManager.bombNumber);
		NoErrors();
	}

	[Fact]
	public void GameOverShowsTheTextRemovesDestroyMeAndShowsTheMenuAfterTimeOut()
	{
		GameManager manager = Manager(0);
		GameObject text = new GameObject("GameOverText");
		text.tag = "GameOver";
		GameObject menuObject = Inactive("Menu");
		menuObject.tag = "Menu";
		Menu menu = menuObject.AddComponent<Menu>();
		menu.MenuObj = Inactive("MenuPanel", menuObject);
		menuObject.SetActive(true);
		menu.MenuObj.SetActive(false);
		GameObject doomed = new GameObject("Doomed");
		doomed.AddComponent<DestroyMe>();
		GameObject kept = new GameObject("Kept");

		GameOver gameOver = new GameObject("GameOver").AddComponent<GameOver>();
		Host.Step(0.02f);
		Assert.True(manager.isGameOver);
		Assert.True(text.activeSelf);
		Assert.True(doomed == null);
		Assert.False(kept == null);
		Host.Run(3.9f);
		Assert.False(menu.MenuObj.activeSelf);
		Host.Run(0.2f);
		Assert.True(menu.MenuObj.activeSelf);
		Assert.True(gameOver == null);

		menu.HideMenu();
		Assert.False(menu.MenuObj.activeSelf);
		NoErrors();
	}

	[Fact]
	public void GetXpsShowsTheSavedXpsOnEnable()
	{
		PlayerPrefs.SetInt("XPS", 42);
		GameObject go = Inactive("Xps");
		GetXps xps = go.AddComponent<GetXps>();
		xps.m_Text = Label("XpsText");
		go.SetActive(true);
		Assert.Equal("42/100", xps.m_Text.text);

		go.SetActive(false);
		PlayerPrefs.SetInt("XPS", 7);
		go.SetActive(true);
		Assert.Equal("7/100", xps.m_Text.text);
	}
}
