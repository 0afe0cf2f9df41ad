/*
 * Covers the shop and cash display, game over and the menu, saved XPS, the bomber mode and ad
 * rotation. Most components are wired to their Text labels and GameManager while inactive and then
 * activated, and buttons are exercised by calling Click directly. Bombs are placed through a
 * camera looking straight down, so clicking the screen centre puts the bomb right below it, and
 * PlayerPrefs levels are saved before the components that read them start. GameManager.isPlaying
 * gates bomb use and car spawns.
 */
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
		// Cash, bombs and shop are activated together, and after one step Cash shows the 100 coins
		// as "$100".
		cashObject.SetActive(true);
		bombs.SetActive(true);
		shop.SetActive(true);
		Host.Step(0.02f);
		Assert.Equal("$100", cash.m_Text.text);

		// A 30 coin purchase leaves 70, updates the label at once without a step, and adds one
		// item to Obj, taking the bombs from 2 to 3, shown as X3.
		buy.Click();
		Assert.Equal(70, manager.GetCoins());
		Assert.Equal("$70", cash.m_Text.text);
		Assert.Equal("X3", bombManager.BombNumber.text);

		// At cost 71 with 70 coins nothing changes: coins, label and bombNumber all stay.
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
		// MenuObj is hidden after the Menu object is active, so the panel starts out of sight.
		menu.MenuObj.SetActive(false);
		GameObject doomed = new GameObject("Doomed");
		doomed.AddComponent<DestroyMe>();
		GameObject kept = new GameObject("Kept");

		GameOver gameOver = new GameObject("GameOver").AddComponent<GameOver>();
		// On its first step GameOver sets isGameOver, shows the GameOver-tagged text and destroys
		// objects carrying DestroyMe while leaving the rest.
		Host.Step(0.02f);
		Assert.True(manager.isGameOver);
		Assert.True(text.activeSelf);
		Assert.True(doomed == null);
		Assert.False(kept == null);
		// The menu panel appears between 3.92 and 4.12 seconds in, and the GameOver object is gone
		// by then.
		Host.Run(3.9f);
		Assert.False(menu.MenuObj.activeSelf);
		Host.Run(0.2f);
		Assert.True(menu.MenuObj.activeSelf);
		Assert.True(gameOver == null);

		// HideMenu hides the panel at once, without a step.
		menu.HideMenu();
		Assert.False(menu.MenuObj.activeSelf);
		NoErrors();
	}

	[Fact]
	public void GetXpsShowsTheSavedXpsOnEnable()
	{
		// XPS is saved before the component is enabled, so the label reads "42/100" on activation.
		PlayerPrefs.SetInt("XPS", 42);
		GameObject go = Inactive("Xps");
		GetXps xps = go.AddComponent<GetXps>();
		xps.m_Text = Label("XpsText");
		go.SetActive(true);
		Assert.Equal("42/100", xps.m_Text.text);

		// Re-enabling reads the key again, so the new value 7 shows without any step.
		go.SetActive(false);
		PlayerPrefs.SetInt("XPS", 7);
		go.SetActive(true);
		Assert.Equal("7/100", xps.m_Text.text);
	}
}

public class BomberTests : SceneTest
{
	/// <summary>
	/// Counts Die calls, one per kill by a bomb.
	/// </summary>
	class Target : MonoBehaviour
	{
		public int Deaths;
		void Die() { Deaths++; }
	}

	static Target TargetAt(Vector3 position)
	{
		GameObject go = new GameObject("Target");
		go.transform.position = position;
		go.AddComponent<SphereCollider>().radius = 0.5f;
		return go.AddComponent<Target>();
	}

	/// <summary>
	/// The bomb reads its level from the BombLevel key; its clip is given a length of 2 seconds.
	/// </summary>
	static GameObject BombPrefab(GameObject afterExplosion)
	{
		GameObject prefab = Host.Prefab("Bomb");
		prefab.AddComponent<Animator>();
		prefab.AddComponent<AudioSource>();
		Bomb bomb = prefab.AddComponent<Bomb>();
		bomb.UpgradeString = "BombLevel";
		bomb.AfterExplosion = afterExplosion;
		bomb.SoundEffect = new AudioClip();
		bomb.SoundEffect.length = 2f;
		return prefab;
	}

	static BombManager Bombs(int count, GameObject afterExplosion)
	{
		GameObject go = Inactive("BombManager");
		go.AddComponent<AudioSource>();
		BombManager bombs = go.AddComponent<BombManager>();
		bombs.BombNumber = new GameObject("Count").AddComponent<UnityEngine.UI.Text>();
		// count seeds bombNumber, the bombs on hand, and the manager is activated last.
		bombs.bombNumber = count;
		bombs.BombPref = BombPrefab(afterExplosion);
		go.SetActive(true);
		return bombs;
	}

	[Fact]
	public void PaidBombIsPlacedUnderThePointerAndKillsWhatLiesInItsRadius()
	{
		PlayerPrefs.SetInt("BombLevel", 2);
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		Camera camera = MainCamera();
		// The camera sits 20 above the origin looking straight down.
		camera.transform.position = new Vector3(0, 20, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		BombManager bombs = Bombs(1, Host.Prefab("Smoke"));
		Host.Step(0.02f);
		Assert.Equal("X1", bombs.BombNumber.text);

		// A mouse click before paying places no bomb.
		Host.ClickMouse(0);
		Host.SetMouse(new Vector3(512, 384, 0));
		Host.Step(0.02f);
		Assert.Null(Object.FindObjectOfType(typeof(Bomb)));
		// Click pays for one bomb, taking the label to X0 at once.
		bombs.Click();
		Assert.Equal("X0", bombs.BombNumber.text);
		Host.Step(0.02f);
		Host.ClickMouse(0);
		Host.Step(0.02f);
		Bomb bomb = Object.FindObjectOfType(typeof(Bomb)) as Bomb;
		// The bomb lands under the screen centre at height 0.1.
		Assert.Equal(new Vector3(0, 0.1f, 0), bomb.transform.position);
		// A second Click with no bombs left plus another mouse click adds no second bomb; the
		// placed bomb's Animator runs at 1/1.6.
		bombs.Click();
		Host.ClickMouse(0);
		Host.Step(0.02f);
		Assert.Equal(1f / 1.6f, bomb.GetComponent<Animator>().speed, 4);
		Assert.Single(Object.FindObjectsOfType(typeof(Bomb)));

		// Targets at x 2.8 and 4 bracket the kill radius; only the nearer one dies when the bomb
		// goes off between 1.5 and 1.7 seconds later, in line with the 1.6 in the Animator speed.
		Target inside = TargetAt(new Vector3(2.8f, 0, 0)), outside = TargetAt(new Vector3(4, 0, 0));
		Host.Run(1.5f);
		Assert.False(bomb == null);
		Host.Run(0.2f);
		Assert.True(bomb == null);
		Assert.Equal(1, inside.Deaths);
		Assert.Equal(0, outside.Deaths);
		// Exactly one clone of the AfterExplosion prefab is made.
		Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "Smoke(Clone)");
		// The explosion's sound outlives the bomb.
		AudioClip boom = bombs.BombPref.GetComponent<Bomb>().SoundEffect;
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[], s => s.Played.Contains(boom));
		NoErrors();
	}

	[Fact]
	public void EachPaidBombIsPlacedEvenWhenPaidBeforeTheLastIsPlaced()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		MainCamera().transform.rotation = Quaternion.Euler(90, 0, 0);
		BombManager bombs = Bombs(2, null);
		Host.Step(0.02f);
		// Two bombs are paid for before either is placed, and each mouse click must still place
		// one.
		bombs.Click();
		bombs.Click();
		Host.Step(0.02f);
		Host.ClickMouse(0);
		Host.Step(0.02f);
		Host.ClickMouse(0);
		Host.Step(0.02f);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Bomb)).Length);
	}

	[Fact]
	public void PauseButtonStopsBombsAndCarsUntilContinue()
	{
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		GameObject pause = new GameObject("Pause");
		pause.AddComponent<PauseButton>();
		GameObject dropObject = Inactive("DropDown");
		DropDown drop = dropObject.AddComponent<DropDown>();
		drop.Pause_Button = pause;
		dropObject.SetActive(true);
		GameObject car = Host.Prefab("Car");
		car.AddComponent<Rigidbody>();
		car.AddComponent<Car>();
		GameObject spawnerObject = Inactive("Spawner");
		spawnerObject.AddComponent<AudioSource>();
		CarSpawner spawner = spawnerObject.AddComponent<CarSpawner>();
		spawner.CarPrefs = new[] { car.transform };
		spawner.SoundEffect = new AudioClip();
		spawnerObject.SetActive(true);
		GameObject bombObject = Inactive("Bombs");
		BombManager bombs = bombObject.AddComponent<BombManager>();
		bombs.BombNumber = new GameObject("Count").AddComponent<UnityEngine.UI.Text>();
		bombs.bombNumber = 3;
		bombObject.SetActive(true);
		Host.Step(0.02f);

		// While isPlaying is false, bomb Click keeps the count at 3 and SpawnCar makes no car.
		drop.Click();
		Assert.False(manager.isPlaying);
		bombs.Click();
		spawner.SpawnCar();
		Assert.Equal(3, bombs.bombNumber);
		Assert.Null(Object.FindObjectOfType(typeof(Car)));

		// A second Click resumes play; the same calls now use one bomb, spawn one car and play the
		// spawn sound once.
		drop.Click();
		Assert.True(manager.isPlaying);
		bombs.Click();
		spawner.SpawnCar();
		Assert.Equal(2, bombs.bombNumber);
		Assert.NotNull(Object.FindObjectOfType(typeof(Car)));
		Assert.Equal(new[] { spawner.SoundEffect }, spawnerObject.GetComponent<AudioSource>().Played);
		NoErrors();
	}

	[Fact]
	public void CarDrivesAtItsUpgradedSpeedAndTellsWhatItEnters()
	{
		// The car reads its level from the CarLevel key, saved before the car starts.
		PlayerPrefs.SetInt("CarLevel", 3);
		GameObject go = Inactive("Car");
		go.AddComponent<SphereCollider>().isTrigger = true;
		go.AddComponent<Rigidbody>().useGravity = false;
		Car car = go.AddComponent<Car>();
		car.UpgradeString = "CarLevel";
		go.SetActive(true);
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(0, 0, 1);
		wall.AddComponent<BoxCollider>();
		Hit hit = wall.AddComponent<Hit>();
		Host.Run(1f);
		// At level 3 the car moves at 1.3 along z, and the wall 1 ahead gets exactly one
		// OnCollision call.
		Assert.Equal(1.3f, go.GetComponent<Rigidbody>().velocity.z, 4);
		Assert.Equal(1, hit.Hits);
	}

	/// <summary>
	/// Counts OnCollision calls made when the car enters this object.
	/// </summary>
	class Hit : MonoBehaviour
	{
		public int Hits;
		void OnCollision() { Hits++; }
	}

	[Fact]
	public void AdsAlternateTheNetworksAdColonyFirstOrUseTheFlaggedOne()
	{
		AdNetwork unity = new GameObject("UnityAds").AddComponent<AdNetwork>();
		AdNetwork colony = new GameObject("AdColony").AddComponent<AdNetwork>();
		AdsHandler ads = new GameObject("Ads").AddComponent<AdsHandler>();
		ads.UAds = unity.gameObject;
		ads.AdC = colony.gameObject;
		// ShowAds alternates starting with AdC: after three calls AdC has shown 2 and UAds 1.
		ads.ShowAds();
		Assert.Equal(new[] { 0, 1 }, new[] { unity.AdsShown, colony.AdsShown });
		ads.ShowAds();
		ads.ShowAds();
		Assert.Equal(new[] { 1, 2 }, new[] { unity.AdsShown, colony.AdsShown });
		// ShowOnlyUnityAds sends the next ad to UAds; with ShowOnlyAdColonyAds also set, AdC wins.
		ads.ShowOnlyUnityAds = true;
		ads.ShowAds();
		Assert.Equal(2, unity.AdsShown);
		ads.ShowOnlyAdColonyAds = true;
		ads.ShowAds();
		Assert.Equal(3, colony.AdsShown);
		// ShowUAds and ShowACAds each show one ad on their own network whatever the flags say.
		ads.ShowUAds();
		ads.ShowACAds();
		Assert.Equal(new[] { 3, 4 }, new[] { unity.AdsShown, colony.AdsShown });

		// ADCVideoZone keeps the zone id and type it is built with.
		ADCVideoZone zone = new ADCVideoZone("zone1", ADCVideoZoneType.V4VC);
		Assert.Equal("zone1", zone.zoneId);
		Assert.Equal(ADCVideoZoneType.V4VC, zone.zoneType);
	}
}
