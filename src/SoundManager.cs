/*
 * Keeps one persistent object that owns the music and effect AudioSources and also acts as the
 * Unity IAP store listener. Awake keeps the first instance across scene loads and starts store
 * initialization. MakePurchase maps a pack number to a product ID and starts the purchase.
 * ProcessPurchase credits the matching gold to the save and refreshes the shop if one is open.
 * m_PurchaseInProgress blocks new purchases until a success or failure callback clears it.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class SoundManager : MonoBehaviour, IStoreListener
{
    public static SoundManager instance = null;
    public AudioSource efxSource;
    public AudioSource musicSource;
    public float lowPitchRange = .95f; 
	public float highPitchRange = 1.05f;
	private AudioSource aSource;
	IStoreController m_StoreController;
	IExtensionProvider m_StoreExtensionProvider;
	const string gold100pack = "100_gold_pack";
	const string gold300pack = "300_gold_pack";
	const string gold1000pack = "1000_gold_pack";
	private bool m_PurchaseInProgress;
	private int amountAdded = 0;

	void Awake()
	{
		//Check if instance already exists
		if (instance == null) {
			instance = this;
		}
		else if (instance != this) {
			Destroy(gameObject);
			// Returning here stops a duplicate from marking itself persistent or starting store
			// initialization again.
			return;
		}

		DontDestroyOnLoad(gameObject);

		// Keeps the device screen from dimming or sleeping while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (m_StoreController == null) {
			InitializePurchasing();
		}
	}

	// Play a single clip through the sound effects source.
	public void PlaySingle(int aSourceType, AudioClip clip, float volume = 1f)
	{
		if (aSourceType == 1) {
			aSource = musicSource;
		} else {
			aSource = efxSource;
		}

		// aSourceType 1 selects musicSource and any other value selects efxSource; PlayOneShot
		// layers the clip over whatever that source is already playing.
		aSource.PlayOneShot(clip, volume);
	} // PlaySingle


	// Play sfx with random pitch.
	public void RandomizeSfx(int aSourceType, params AudioClip[] clips)
	{
		if (aSourceType == 1) {
			aSource = musicSource;
		} else {
			aSource = efxSource;
		}

		int randomIndex = UnityEngine.Random.Range(0, clips.Length);
		// With the default range of .95 to 1.05, a clip plays up to 5% lower or higher; the pitch
		// stays set on that source for later clips.
		float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);
		
		aSource.pitch = randomPitch;
		aSource.clip = clips[randomIndex];
		aSource.Play ();
	} // RandomizeSfx

	public void StopPlay() {
		musicSource.Stop ();
	}

	public void StopPlaySFX() {
		efxSource.Stop ();
	}

	public void PauseMusic() {
		musicSource.Pause ();
	}

	public void UnPauseMusic() {
		musicSource.UnPause ();
	}

	public void MakePurchase(int packType) {
		// Pack numbers other than 1 to 3 leave what null and do nothing.
		if (m_PurchaseInProgress) {return;}

		string what = null;
		switch (packType) {
		case 1: what = gold100pack;
			break;
		case 2: what = gold300pack;
			break;
		case 3: what = gold1000pack;
			break;
		}

		if (what != null) {
			try {
				if (IsInitialized()) {
					Product product = m_StoreController.products.WithID(what);

					if (product != null && product.availableToPurchase) {
						// The flag is set before InitiatePurchase so a second tap during the store
						// dialog is ignored; ProcessPurchase or OnPurchaseFailed clears it.
						m_PurchaseInProgress = true;
						m_StoreController.InitiatePurchase(product);
					}
				}
			} catch (Exception) {
			}
		}
	} // MakePurchase

	public void InitializePurchasing() {
		if (IsInitialized()) {return;}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

		builder.AddProduct(gold100pack, ProductType.Consumable);

		builder.AddProduct(gold300pack, ProductType.Consumable);

		builder.AddProduct(gold1000pack, ProductType.Consumable);

		UnityPurchasing.Initialize(this, builder);
	} // InitializePurchasing

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	} // OnInitialized

	private bool IsInitialized() {
		return m_StoreController != null && m_StoreExtensionProvider != null;
	} // IsInitialized

	public void OnInitializeFailed(InitializationFailureReason error) {
		m_PurchaseInProgress = false;
	} // OnInitializeFailed

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		m_PurchaseInProgress = false;

		PlayerData gameSaveData;
		ProcessDataStorage processDataStorage = new ProcessDataStorage();
		gameSaveData = processDataStorage.Load ();
		amountAdded = 0;

		// Each pack ID credits a fixed amount (70, 150 or 320) and any other ID credits 0; like
		// all stored gold, the amount is scaled by obfGold, and totalCoinsBought grows by the same
		// figure.
		if (String.Equals(args.purchasedProduct.definition.id, gold100pack, StringComparison.Ordinal))
			amountAdded = 70;

		if (String.Equals(args.purchasedProduct.definition.id, gold300pack, StringComparison.Ordinal))
			amountAdded = 150;

		if (String.Equals(args.purchasedProduct.definition.id, gold1000pack, StringComparison.Ordinal))
			amountAdded = 320;

		gameSaveData.gold += amountAdded * gameSaveData.obfGold;
		gameSaveData.totalCoinsBought += amountAdded * gameSaveData.obfGold;
		processDataStorage.Save(gameSaveData);

		if (ShopController.shopController != null) {
			ShopController.shopController.UpdateInfo ();
		}

		// Complete tells Unity IAP the product has been granted, so it is not delivered again.
		return PurchaseProcessingResult.Complete;
	} // ProcessPurchase

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		m_PurchaseInProgress = false;
	} // OnPurchaseFailed

} // SoundManager
