using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#if UNITY_IPHONE || UNITY_ANDROID
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
#endif

#if UNITY_IPHONE || UNITY_ANDROID
/// <summary>
/// 課金処理を管理しています。
/// </summary>
public class PurchaseManager : MonoBehaviour,IStoreListener
{

	private AndroidJavaObject purchaseManager = null;
	public static string kProductIDUpgrade = "co.jp.raldatia.beachflagandroid.upgrade";

	// シングルトンの実装
	private static PurchaseManager mInstance;
	public static PurchaseManager Instance{
		get{ return mInstance; }
	}
	
	public static bool IsAlive{
		get{ return mInstance != null; }
	}
	
	/// <summary>
	/// このコンポーネントが生成された時に実行されます
	/// </summary>
	void Awake ()
	{
		if( mInstance == null ){
			mInstance = this;
		}
		if( Instance == this ){
			DontDestroyOnLoad( gameObject );
		} else {
			Destroy( gameObject );
			return;
		}

		if( Application.isEditor ) return;
	}

	public void InitializePurchasing() 
	{
		if( IsInitialized() ) return;
#if UNITY_IPHONE || UNITY_ANDROID
		var builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance() );
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		
		builder.AddProduct(kProductIDUpgrade, ProductType.NonConsumable,new IDs{
			{"co.jp.raldatia.beachflagandroid.upgrade",GooglePlay.Name,AppleAppStore.Name},
		});

		UnityPurchasing.Initialize( this, builder );
#endif
	}
	
	
	void Start()
	{
		// Purchaserを初期化していなかったら、初期化する
		if( m_StoreController == null ) {
			InitializePurchasing();
		}
	}

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyUpgrade()
	{
		BuyProductID( kProductIDUpgrade );
	}

	void BuyProductID( string productId )
	{
		if( IsInitialized() ){
			// IStoreControllerとIExtensionProviderがすでに初期化されていること
			// 値が有効であることを確認する
			
			// productIdを元にシステムから商品に追加する
			Product product = m_StoreController.products.WithID(productId);
			
			// 商品に追加されていたかつ有効だったなら
			if( product != null && product.availableToPurchase ){
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// 非同期処理で商品を購入する
				m_StoreController.InitiatePurchase(product);
			}
			else{
				// ProductIdが見つからなかった、もしくは購入できないProductだった
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			// Purchaseを初期化していないので失敗
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	/// <summary>
	/// 購入情報を登録
	/// </summary>
	public void RegisterPurchaseInfo( PurchaseInfo info )
	{
		mPurchaseInfoList.Add( info.ProductID, info );
	}
	
	
	/// <summary>
	/// 購入情報を登録解除
	/// </summary>
	public void UnregisterPurchaseInfo( PurchaseInfo info )
	{
		mPurchaseInfoList.Remove( info.ProductID );
	}

	/// <summary>
	/// 購入中処理を追加
	/// </summary>
	public void StartPurchase( PurchaseInfo info )
	{
		if( Application.isEditor ) {
			Purchased( info.ProductID );
			CompletePurchase( string.Empty );
			return;
		}
		Debug.LogError( "StartPurchase ProductID [" + info.ProductID + "]" );

		filter.SetActive( true );
		purchaseManager.Call("StartPurchase", info.ProductID );
		CompletePurchase( string.Empty );
	}

	public void StartRestore()
	{
		if( Application.isEditor ) 
		{
			CompleteRestore( string.Empty );
			return;
		}
		
		filter.SetActive( true );
		
		CompleteRestore( string.Empty );
	}

	public void Purchased( string productID )
	{
		// 購入した
		if( mPurchaseInfoList.ContainsKey( productID ) ) {
			mPurchaseInfoList[ productID ].OnPurchased();
		}
		Debug.Log( "Purchased: " + productID );
	}

	public void CompletePurchase( string msg )
	{
		filter.SetActive( false );
		
		Debug.Log( "CompletePurchase" );
	}

	public void CancelPurchase( string productID )
	{
		filter.SetActive( false );
		Debug.Log( "CancelPurchase" + productID );
	}

	public void CancelRestore( string productID )
	{
		filter.SetActive( false );
		Debug.Log( "CancelRestore" );
	}

	public void CompleteRestore( string msg )
	{
		filter.SetActive( false );
		
		Debug.Log( "CompleteRestore" );
	}

	IEnumerator WaitComplete()
	{
		yield return new WaitForSeconds( 1.0f );
	}

	public void PurchasedUpgrade()
	{
		if( !Singleton<Game>.Instance.IsUpgrade )
		{
			Singleton<Game>.Instance.IsUpgrade = true;
			Singleton<AdmobAllManager>.Instance.AdmobSetUpgrade();
			for(int i=1;i<Singleton<Game>.Instance.GetStageNum(Mission.CupType.Standard);i++)
			{
				if(!Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.Standard, i))
				{
					Singleton<Game>.Instance.SetStageUnlockFlg(Mission.CupType.Standard, i);
				}
			}
			for(int i=1;i<Singleton<Game>.Instance.GetStageNum(Mission.CupType.FlagHunt);i++)
			{
				if(!Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.FlagHunt, i))
				{
					Singleton<Game>.Instance.SetStageUnlockFlg(Mission.CupType.FlagHunt, i);
				}
			}
			for(int i=0;i<8;i++)
			{
				if(!Singleton<Game>.Instance.GetCharaUseOpen((Player2.ModelNum)i))
				{
					Singleton<Game>.Instance.SetCharaUseOpen((Player2.ModelNum)i);
				}
			}
		}
	}

	public void PurchasedUpgradeCheck()
	{
		if( Singleton<Game>.Instance.IsUpgrade )
		{
			Singleton<AdmobAllManager>.Instance.AdmobSetUpgrade();
			for(int i=1;i<Singleton<Game>.Instance.GetStageNum(Mission.CupType.Standard);i++)
			{
				if(!Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.Standard, i))
				{
					Singleton<Game>.Instance.SetStageUnlockFlg(Mission.CupType.Standard, i);
				}
			}
			for(int i=1;i<Singleton<Game>.Instance.GetStageNum(Mission.CupType.FlagHunt);i++)
			{
				if(!Singleton<Game>.Instance.GetStageUnlockFlg(Mission.CupType.FlagHunt, i))
				{
					Singleton<Game>.Instance.SetStageUnlockFlg(Mission.CupType.FlagHunt, i);
				}
			}
			for(int i=0;i<8;i++)
			{
				if(!Singleton<Game>.Instance.GetCharaUseOpen((Player2.ModelNum)i))
				{
					Singleton<Game>.Instance.SetCharaUseOpen((Player2.ModelNum)i);
				}
			}
		}
	}
	
#if UNITY_IPHONE || UNITY_ANDROID
	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		// かならずPurchaserの初期化が完了した時に呼ばれる
		// 第一引数はIStoreControllerで第二引数はIExtensionProvider
		
		Debug.Log("OnInitialized: PASS");
		
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed (InitializationFailureReason error) 
	{
		// Purchaserの初期化失敗
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
	
	// 購入処理
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args){
		if(String.Equals(args.purchasedProduct.definition.id, kProductIDUpgrade, StringComparison.Ordinal)){
			PurchasedUpgrade();
			Singleton<Game>.Instance.Save();
			GameObject.Find("BeachMenuGUI").GetComponent<BeachMenuManager>().NewOnPurchasedUpgrade();
		}
		else{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		
		return PurchaseProcessingResult.Complete;
	}
	
	// 購入失敗
	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason){
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",product.definition.storeSpecificId, failureReason));
	}

	public GameObject Filter
	{
		get{ return filter; }
	}
	
	#endif

	/// <summary>商品情報</summary>
	private Dictionary< string, PurchaseInfo > mPurchaseInfoList = new Dictionary< string, PurchaseInfo >();
	
	[SerializeField] private GameObject filter = null;		// フィルター

	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

}
#endif
