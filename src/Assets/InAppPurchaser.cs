/*
 * Wraps Unity IAP in one persistent component. Start registers three non-consumable and five
 * consumable products. The store's OnInitialized callback caches their localized price strings and
 * restores the remove-ads flag from receipts. UI code calls the Buy methods, which go through
 * BuyProductID to InitiatePurchase. The store later calls ProcessPurchase, which maps the product
 * id to grants kept in PlayerPrefs (RemoveAds, AllClothesUnlocked, Coins) and raises the static
 * events so listeners can refresh. A failed lookup or a failed store attempt raises
 * OnBuyingFailed, and a failed initialization is retried on the next purchase attempt.
 */
using System;
using System.Collections.Generic;
using Blog;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppPurchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Set by the first Awake. Later copies remove themselves, so this refers to the component that
	/// survives scene loads.
	/// </summary>
	public static InAppPurchaser Instance;
	/// <summary>
	/// Stays null until OnInitialized, like the extension provider below; IsInitialized needs both
	/// to be set.
	/// </summary>
	private IStoreController m_StoreController;
	private IExtensionProvider m_StoreExtensionProvider;

	#region ProductIDs

	/// <summary>
	/// ProcessPurchase compares these store identifiers ordinally with the purchased product's
	/// definition id, so they must match the store entries exactly, including case.
	/// </summary>
	public static string removeAdsProductId = "com.blog.love.story.removeads";
	public static string coins1ProductId = "com.blog.love.story.coins1";
	public static string coins2ProductId = "com.blog.love.story.coins2";
	public static string coins3ProductId = "com.blog.love.story.coins3";
	public static string coins4ProductId = "com.blog.love.story.coins4";
	public static string coins5ProductId = "com.blog.love.story.coins5";
	public static string unlockAllProductId = "com.blog.love.story.unlockall";
	public static string vipProductId = "com.blog.love.story.vip";

	#endregion

	#region Events

	public delegate void RemoveAdsBought();
	public static event RemoveAdsBought OnRemoveAdsBought;

	public delegate void UnlockAllBought();
	public static event UnlockAllBought OnUnlockAllBought;

	public delegate void CoinsPurchase();
	public static event CoinsPurchase OnCoinsPurchase;

	/// <summary>
	/// Each raiser checks for subscribers first, because invoking an event that has none would
	/// throw.
	/// </summary>
	public static void RemoveAdsEvent()
	{
		if (OnRemoveAdsBought != null)
		{
			OnRemoveAdsBought();
		}
	}

	public static void UnlockAllEvent()
	{
		if (OnUnlockAllBought != null)
		{
			OnUnlockAllBought();
		}
	}

	public static void CoinsPurchaseEvent()
	{
		if (OnCoinsPurchase != null)
		{
			OnCoinsPurchase();
		}
	}

	#endregion

	#region EventForFailedPurchase

	public delegate void BuyingFailed();
	public static event BuyingFailed OnBuyingFailed;

	public static void BuyingFailedEvent()
	{
		if (OnBuyingFailed != null)
		{
			OnBuyingFailed();
		}
	}

	#endregion

	#region Packages

	/// <summary>
	/// Coins granted by consumable packages 1 to 5, matching the numbers BuyCoins accepts and the
	/// coinsN product ids.
	/// </summary>
	public int coinPackage1 = 90;
	public int coinPackage2 = 250;
	public int coinPackage3 = 630;
	public int coinPackage4 = 1300;
	public int coinPackage5 = 3400;

	/// <summary>
	/// Extra coins added with a non-consumable grant in ProcessPurchase. For example, VIP removes
	/// ads, unlocks all and adds 325 coins.
	/// </summary>
	public int removeAdsBonus = 125;
	public int unlockAllBonus = 125;
	public int vipBonus = 325;

	#endregion

	#region Prices

	/// <summary>
	/// The localized price strings stay empty until OnInitialized fills them, so the UI shows blank
	/// text if it reads them earlier.
	/// </summary>
	private string price = string.Empty;

	public string PriceRemoveAds { get { return price; } set { price = value; } }

	public string unlockall = string.Empty;
	public string vip = string.Empty;
	public string coins1 = string.Empty;
	public string coins2 = string.Empty;
	public string coins3 = string.Empty;
	public string coins4 = string.Empty;
	public string coins5 = string.Empty;

	string currency = string.Empty;

	#endregion

	private void Awake()
	{
		// A second instance, such as one in a reloaded scene, destroys this component and returns
		// before it can claim Instance.
		if (Instance != null)
		{
			Destroy(this);
			return;
		}

		DontDestroyOnLoad(gameObject);
		Instance = this;
	}

	private void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}

	/// <summary>
	/// Returns true and enables full ads only when RemoveAds is unset or 0. Otherwise it passes
	/// 'disable' if AllClothesUnlocked is 1, else 'reward', and returns false.
	/// </summary>
	public bool CheckToEnableAds()
	{
		//Check if ads are removed
		if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
		{
			ZenvirixCMS.Instance.EnableAds("enable");
			return true;
		}
		else
		{
			if(PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
				ZenvirixCMS.Instance.EnableAds("disable");
			else
				ZenvirixCMS.Instance.EnableAds("reward");

			return false;
		}
	}

	public void InitializePurchasing()
	{
		if (IsInitialized())
		{
			return;
		}

		// Cleared so a retry started from BuyProductID is not counted as failed until the store
		// reports again.
		failedToInitialize = false;

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Non-consumables keep a receipt that OnInitialized checks, while consumables are granted
		// again on every purchase.
		builder.AddProduct(removeAdsProductId, ProductType.NonConsumable);
		builder.AddProduct(unlockAllProductId, ProductType.NonConsumable);
		builder.AddProduct(vipProductId, ProductType.NonConsumable);
		builder.AddProduct(coins1ProductId, ProductType.Consumable);
		builder.AddProduct(coins2ProductId, ProductType.Consumable);
		builder.AddProduct(coins3ProductId, ProductType.Consumable);
		builder.AddProduct(coins4ProductId, ProductType.Consumable);
		builder.AddProduct(coins5ProductId, ProductType.Consumable);

		// Asynchronous: the store answers later through OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	bool failedToInitialize = false;

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("InApp Initialized");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		// Looks up each registered product by id and copies its localized price text for the shop.
		PriceRemoveAds = m_StoreController.products.WithID(removeAdsProductId).metadata.localizedPriceString;
		unlockall = m_StoreController.products.WithID(unlockAllProductId).metadata.localizedPriceString;
		vip = m_StoreController.products.WithID(vipProductId).metadata.localizedPriceString;
		coins1 = m_StoreController.products.WithID(coins1ProductId).metadata.localizedPriceString;
		coins2 = m_StoreController.products.WithID(coins2ProductId).metadata.localizedPriceString;
		coins3 = m_StoreController.products.WithID(coins3ProductId).metadata.localizedPriceString;
		coins4 = m_StoreController.products.WithID(coins4ProductId).metadata.localizedPriceString;
		coins5 = m_StoreController.products.WithID(coins5ProductId).metadata.localizedPriceString;

		Product p = m_StoreController.products.WithID(removeAdsProductId);
		Product v = m_StoreController.products.WithID(vipProductId);

		// A receipt on either remove ads or VIP restores the ad-free state, calling RemoveAds only
		// if the flag is not already 1. With no receipt on either, the flag is reset to 0.
		if (p != null || v != null)
		{
			if (p.hasReceipt || v.hasReceipt)
			{
				if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
					RemoveAds();
			}
			else
			{
				PlayerPrefs.SetInt("RemoveAds", 0);
				PlayerPrefs.Save();
			}
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Tells BuyProductID to call InitializePurchasing again on the next purchase attempt.
		failedToInitialize = true;
		Debug.Log("OnInitialize FAIL: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// Checks the product id against each branch in turn. Each branch grants its content, adds
		// coins and reports success to ShopManager.
		if (String.Equals(e.purchasedProduct.definition.id, removeAdsProductId, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
			RemoveAds();
			BuyCoinsPackage(removeAdsBonus);
			ShopManager.instance.SuccessfulPurchase();
		}
		else if (String.Equals(e.purchasedProduct.definition.id, unlockAllProductId, StringComparison.Ordinal))
		{
			UnlockAllItems();
			BuyCoinsPackage(unlockAllBonus);
			ShopManager.instance.SuccessfulPurchase();
		}
		else if (String.Equals(e.purchasedProduct.definition.id, vipProductId, StringComparison.Ordinal))
		{
			// VIP combines both non-consumable grants before adding its own bonus.
			RemoveAds();
			UnlockAllItems();
			BuyCoinsPackage(vipBonus);
			ShopManager.instance.SuccessfulPurchase();
		}
		else if (String.Equals(e.purchasedProduct.definition.id, coins1ProductId, StringComparison.Ordinal))
		{
			BuyCoinsPackage(coinPackage1);
			ShopManager.instance.SuccessfulPurchase();
		}
		else if (String.Equals(e.purchasedProduct.definition.id, coins2ProductId, StringComparison.Ordinal))
		{
			BuyCoinsPackage(coinPackage2);
			ShopManager.instance.SuccessfulPurchase();
		}
		else if (String.Equals(e.purchasedProduct.definition.id, coins3ProductId, StringComparison.Ordinal))
		{
			BuyCoinsPackage(coinPackage3);
			ShopManager.instance.SuccessfulPurchase();
		}
		else if (String.Equals(e.purchasedProduct.definition.id, coins4ProductId, StringComparison.Ordinal))
		{
			BuyCoinsPackage(coinPackage4);
			ShopManager.instance.SuccessfulPurchase();
		}
		else if (String.Equals(e.purchasedProduct.definition.id, coins5ProductId, StringComparison.Ordinal))
		{
			BuyCoinsPackage(coinPackage5);
			ShopManager.instance.SuccessfulPurchase();
		}

		// Or ... an unknown product has been purchased by this user.
		else
		{
			// Unknown ids are only logged. Returning Complete for every id, recognized or not,
			// tells the store the transaction is finished.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", e.purchasedProduct.definition.id));
		}

		// Return a flag indicating whether this product has completely been received.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		// A product purchase attempt did not succeed. Cancellations by the user are not reported.
		if (p != PurchaseFailureReason.UserCancelled)
		{
			Debug.Log("BuyProductID FAIL: " + p);
			BuyingFailedEvent();
		}
	}


	public void BuyRemoveAds()
	{
		BuyProductID(removeAdsProductId);
	}

	/// <summary>
	/// Values outside 1 to 5 match no case, so nothing is bought and no failure event is raised.
	/// </summary>
	public void BuyCoins(int i)
	{
		switch (i)
		{
			case 1:
				BuyProductID(coins1ProductId);
				break;
			case 2:
				BuyProductID(coins2ProductId);
				break;
			case 3:
				BuyProductID(coins3ProductId);
				break;
			case 4:
				BuyProductID(coins4ProductId);
				break;
			case 5:
				BuyProductID(coins5ProductId);
				break;
		}
	}

	public void BuyUnlockAll()
	{
		BuyProductID(unlockAllProductId);
	}

	public void BuyVip()
	{
		BuyProductID(vipProductId);
	}

	/// <summary>
	/// Saves the flag at once, notifies listeners, then updates the ScenaControler on an object
	/// named Canvas if the current scene has one.
	/// </summary>
	void RemoveAds()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
		PlayerPrefs.Save();
		RemoveAdsEvent();
		GameObject canvas = GameObject.Find("Canvas");

		if (canvas != null)
		{
			var scenaController = canvas.GetComponent<ScenaControler>();
			if (scenaController != null)
			{
				scenaController.SetRemoveAds();
			}
		}
	}

	/// <summary>
	/// Adds to the stored Coins total, which reads as 0 when unset, then notifies listeners. For
	/// example, 100 coins plus package 2 stores 350.
	/// </summary>
	void BuyCoinsPackage(int amount)
	{
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + amount);
		CoinsPurchaseEvent();
	}

	/// <summary>
	/// CheckToEnableAds also reads the AllClothesUnlocked flag set here to decide on 'disable'.
	/// </summary>
	void UnlockAllItems()
	{
		PlayerPrefs.SetInt("AllClothesUnlocked", 1);
		PlayerPrefs.Save();
		UnlockAllEvent();
	}

	/// <summary>
	/// Both failure paths raise OnBuyingFailed at once, while success only starts the purchase. The
	/// result arrives later in ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
				// ... report the product look-up failure situation  
				BuyingFailedEvent();
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else
		{
			// ... report the fact Purchasing has not succeeded initializing yet and retry initialization if it failed.
			Debug.Log("BuyProductID FAIL. Not initialized.");
			BuyingFailedEvent();

			// Only a reported failure triggers a retry. While the first initialization is still
			// pending, the purchase simply fails.
			if (failedToInitialize)
			{
				InitializePurchasing();
			}
		}
	}

	public string GetRemoveAdsPrice()
	{
		return PriceRemoveAds;
	}

	/// <summary>
	/// The order is fixed: unlock all, VIP, then coins 1 to 5. The remove-ads price is read through
	/// GetRemoveAdsPrice instead.
	/// </summary>
	public List<string> GetInAppPrices()
	{
		return new List<string>() { unlockall, vip, coins1, coins2, coins3, coins4, coins5 };
	}
}
