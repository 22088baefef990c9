/*
 * Checks the store: star packs bought through billing or added directly, upgrades paid in stars,
 * the billing product query, and which section and button the store shows. OpenStore brings a new
 * device into the store scene. The fake GoogleIAB pays a purchase only after PayNextPurchase and
 * records queries and consumed products, so tests assert on those lists and on totalStars.
 */
using UnityEngine;
using Xunit;

/// <summary>Star packs through billing, upgrades for stars, the store's sections.</summary>
public class StoreTests
{
	private static void OpenStore()
	{
		Device.NewDevice();
		Host.Tap("StoreButton");
		EngineHost.Run(0.5f);
	}

	[Fact]
	public void StarPacksAreKnownShownAndOnlyAPaidPurchaseAddsItsStars()
	{
		// The first purchase below still ends unpaid, so this payment does not carry over the new
		// device made in OpenStore.
		GoogleIAB.PayNextPurchase();
		OpenStore();
		Assert.Equal("Store", Application.loadedLevelName);
		Assert.Equal("CaveMan", PlayerPrefs.GetString("charStore"));
		Assert.True(StoreManager.isProductOk("com.studio.runner.stars3"));
		Host.Tap("BuyCoinsButton");
		EngineHost.Run(0.2f);
		Assert.Equal("6000", Host.Find("Package3").GetComponentInChildren<TextMesh>().text);

		// An unpaid purchase adds no stars and is logged as not paid.
		Host.Tap("Package3");
		EngineHost.Run(0.2f);
		Assert.Equal(0, PlayerPrefs.GetInt("totalStars"));
		Assert.Contains("CancelCash CancelCash=purchase not paid", FlurryAndroid.logged);

		// One payment covers a single purchase. Of the two taps only one adds the 6000 stars, and
		// the product is consumed once.
		GoogleIAB.PayNextPurchase();
		Host.Tap("Package3");
		EngineHost.Run(0.2f);
		Host.Tap("Package3");
		EngineHost.Run(0.2f);
		Assert.Equal(6000, PlayerPrefs.GetInt("totalStars"));
		Assert.Contains("BuyCashOk BuyCashOk=com.studio.runner.stars3", FlurryAndroid.logged);
		Assert.Equal(new[] { "com.studio.runner.stars3" }, GoogleIAB.consumed.ToArray());
	}

	[Fact]
	public void TheDebugShopBuysTheTestProductForThePackAskedFor()
	{
		OpenStore();
		// With debugShop, Package2 buys the test product yet still adds that pack's 2500 stars.
		// stars2 has index 1, counting from 0.
		StoreManager.instance.debugShop = true;
		Host.Tap("BuyCoinsButton");
		EngineHost.Run(0.2f);
		GoogleIAB.PayNextPurchase();
		Host.Tap("Package2");
		EngineHost.Run(0.2f);

		Assert.Equal(2500, PlayerPrefs.GetInt("totalStars"));
		Assert.Equal(new[] { "android.test.purchased" }, GoogleIAB.consumed.ToArray());
		Assert.Equal(1, StoreManager.GetProductIndex("com.studio.runner.stars2"));
	}

	[Fact]
	public void AGetJarBuildAddsThePackAtOnce()
	{
		OpenStore();
		// Config item 0 is the Package1 pack. Setting both it and the build to the GetJar target
		// makes the purchase skip billing: 1000 stars at once, nothing consumed.
		StoreManager.ItemShop getJar = StoreManager.instance.itemShopConfig[0];
		getJar.platformToUse = PlatformTarget.GETJAR_ANDROI_GET_JAR;
		PlatformManager.instance.selectedPlatformToBuild = PlatformTarget.GETJAR_ANDROI_GET_JAR;
		Host.Tap("BuyCoinsButton");
		EngineHost.Run(0.2f);
		Host.Tap("Package1");

		Assert.Equal(1000, PlayerPrefs.GetInt("totalStars"));
		Assert.Empty(GoogleIAB.consumed);
	}

	[Fact]
	public void ProductsAreAskedForUntilBillingKnowsOne()
	{
		Device.NewDevice();
		GoogleIAB.unavailable = true;
		Host.Tap("StoreButton");
		// While billing knows no product, 11 seconds bring three queries.
		EngineHost.Run(11f);
		Assert.Equal(3, GoogleIAB.queries.Count);
		Assert.False(StoreManager.isProductOkLoaded());
		Application.internetReachability = NetworkReachability.NotReachable;
		// Offline, no query is sent.
		EngineHost.Run(11f);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Assert.Equal(3, GoogleIAB.queries.Count);

		GoogleIAB.unavailable = false;
		// Once billing answers, the products load within 5 seconds and only one more query follows
		// in the next 10.
		EngineHost.Run(5f);
		Assert.True(StoreManager.isProductOkLoaded());
		EngineHost.Run(10f);
		Assert.Equal(4, GoogleIAB.queries.Count);
	}

	[Fact]
	public void WithNoStoreManagerInTheSceneOneIsMadeThatKeepsTheProducts()
	{
		Device.NewDevice();
		GoogleSkuInfo sku = new GoogleSkuInfo();
		// No store scene is loaded, yet the product can be stored and read back.
		StoreManager.addProductOkToBuy("com.studio.runner.stars1", sku);

		Assert.True(StoreManager.isProductOk("com.studio.runner.stars1"));
		Assert.Equal(sku, StoreManager.getProductOk("com.studio.runner.stars1"));
	}

	[Fact]
	public void UpgradesAreBoughtForStarsUpToTheirCap()
	{
		OpenStore();
		// With 0 stars the magnet is not bought.
		Host.Tap("MagnetBuy");
		Assert.Equal(0, ApplicationController.instance.GetMagnetPowerUp());

		ApplicationController.instance.SetTotalStars(4600);
		// Prices are magnet 500, raio 300, totem 200 and multiplier 2000, so 4600 leaves 1600. A
		// totem buy adds a special coin, and one multiplier buy leaves the level at 2.
		Host.Tap("MagnetBuy");
		Host.Tap("RaioBuy");
		Host.Tap("TotemBuy");
		Host.Tap("MultiplicadorBuy");
		Assert.Equal(1, ApplicationController.instance.GetMagnetPowerUp());
		Assert.Equal(1, ApplicationController.instance.GetRaioPowerUp());
		Assert.Equal(1, ApplicationController.instance.GetSpecialCoinCount());
		Assert.Equal(2, PlayerPrefs.GetInt("Multiplicador"));
		Assert.Equal(4600 - 500 - 300 - 200 - 2000, ApplicationController.instance.GetTotalStars());
		Assert.Contains("BuyInShop Magnet=500", FlurryAndroid.logged);

		ApplicationController.instance.SetTotalStars(100000);
		// Raio at level 6 is capped: the tap buys nothing and takes no stars.
		ApplicationController.instance.SetRaioPowerUp(6);
		Host.Tap("RaioBuy");
		Assert.Equal(6, ApplicationController.instance.GetRaioPowerUp());
		Assert.Equal(100000, ApplicationController.instance.GetTotalStars());
	}

	[Fact]
	public void ABoughtLevelMakesItsPowerUpLastLongerInARun()
	{
		OpenStore();
		ApplicationController.instance.SetTotalStars(1000);
		// Two pimenta levels keep a speedup running at 6.9 seconds and end it by 7.1 seconds.
		Host.Tap("PimentaBuy");
		Host.Tap("PimentaBuy");
		Application.LoadLevel("MainMenu");
		EngineHost.Run(0.2f);
		Program.Play();
		EngineHost.Run(3.5f);
		Run.QuietTrack();

		Run.Control.StartSpeedup();
		EngineHost.Run(6.9f);
		Assert.True(Run.Control.speedingUp);
		EngineHost.Run(0.2f);
		Assert.False(Run.Control.speedingUp);
	}

	[Fact]
	public void TheStoreOpensOnTheSectionAskedForAndTheButtonsFollowIt()
	{
		Device.NewDevice();
		// GetStarsButton opens the store on the buy-coins section and clears the request flag. The
		// buy button shows its down texture.
		Host.Tap("GetStarsButton");
		EngineHost.Run(0.2f);
		StoreSectionsController sections = Host.Get<StoreSectionsController>("Sections");
		Assert.True(sections.getCoins.activeSelf);
		Assert.False(ApplicationController.instance.GetRequestGetCoins());
		Texture down = Host.Get<BuyCoinsButton>("BuyCoinsButton").buttonDown;
		Assert.Equal(down, Host.Get<BuyCoinsButton>("BuyCoinsButton").logo.renderer.material.mainTexture);

		// Switching to free coins swaps the active section and the pressed button, and logs the
		// click.
		Host.Tap("GetCoinsButton");
		EngineHost.Run(0.1f);
		Assert.True(sections.freeCoins.activeSelf);
		Assert.False(sections.getCoins.activeSelf);
		Assert.Equal(Host.Get<GetCoinsButton>("GetCoinsButton").buttonDown, Host.Get<GetCoinsButton>("GetCoinsButton").logo.renderer.material.mainTexture);
		Assert.Contains("ClickFreeGold", FlurryAndroid.logged);
	}
}
