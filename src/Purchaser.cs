using System;
using UnityEngine;
using UnityEngine.Purchasing;
using GoogleMobileAds.Api;

public class Purchaser : MonoBehaviour, IStoreListener {
  // Unity IAP objects
  private static IStoreController m_StoreController;

  // some other parameters
  private static IExtensionProvider m_StoreExtensionProvider; 

  public GameObject controlerObject;
  Controller controller;

  static Action<bool> gf;

  // product identifiers for all products capable of being purchased: 
  // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
  // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
  // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

  // General product identifiers for the non-consumable products.
  // Use these handles in the code to reference which product to purchase. Also use these values 
  // when defining the Product Identifiers on the store.
  public static string kProductIDNonConsumable0   = "air.noads";

  public static string kProductIDNonConsumable1   = "air.table1";
  public static string kProductIDNonConsumable2   = "air.table2";
  public static string kProductIDNonConsumable3   = "air.table3";
  public static string kProductIDNonConsumable4   = "air.table4";
  public static string kProductIDNonConsumable5   = "air.table5";

  public static string kProductIDNonConsumable6   = "air.mallet1";
  public static string kProductIDNonConsumable7   = "air.mallet2";
  public static string kProductIDNonConsumable8   = "air.mallet3";

  // Apple App Store-specific product identifier for the subscription product.
  private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";

  // Google Play Store-specific product identifier subscription product.
  private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original"; 

  void Start() {
    controller = controlerObject.GetComponent<Controller>();
    // If we haven't set up the Unity Purchasing reference
    if (m_StoreController == null) {
      // Begin to configure our connection to Purchasing
      InitializePurchasing();
    }
  }

  public void InitializePurchasing() {
    // If we have already connected to Purchasing ...
    if (IsInitialized()) {
      // ... we are done here.
      return;
    }

    // Create a builder, first passing in a suite of Unity provided stores.
    var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
    builder.AddProduct(kProductIDNonConsumable0, ProductType.NonConsumable);
    builder.AddProduct(kProductIDNonConsumable1, ProductType.NonConsumable);
    builder.AddProduct(kProductIDNonConsumable2, ProductType.NonConsumable);
    builder.AddProduct(kProductIDNonConsumable3, ProductType.NonConsumable);
    builder.AddProduct(kProductIDNonConsumable4, ProductType.NonConsumable);
    builder.AddProduct(kProductIDNonConsumable5, ProductType.NonConsumable);
    builder.AddProduct(kProductIDNonConsumable6, ProductType.NonConsumable);
    builder.AddProduct(kProductIDNonConsumable7, ProductType.NonConsumable);
    builder.AddProduct(kProductIDNonConsumable8, ProductType.NonConsumable);
    // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
    // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
    UnityPurchasing.Initialize(this, builder);
  }

  private bool IsInitialized() {
    // Only say we are initialized if both the Purchasing references are set.
    return m_StoreController != null && m_StoreExtensionProvider != null;
  }

  public void BuyNonConsumable(int c) {
    if(c == 0) BuyProductID(kProductIDNonConsumable0);
    if(c == 1) BuyProductID(kProductIDNonConsumable1);
    if(c == 2) BuyProductID(kProductIDNonConsumable2);
    if(c == 3) BuyProductID(kProductIDNonConsumable3);
    if(c == 4) BuyProductID(kProductIDNonConsumable4);
    if(c == 5) BuyProductID(kProductIDNonConsumable5);
    if(c == 6) BuyProductID(kProductIDNonConsumable6);
    if(c == 7) BuyProductID(kProductIDNonConsumable7);
    if(c == 8) BuyProductID(kProductIDNonConsumable8);
  }
  public void BuyProductID(string productId) {
    // If Purchasing has been initialized ...
    if (IsInitialized()) {
      // ... look up the Product reference with the general product identifier and the Purchasing 
      // system's products collection.
      Product product = m_StoreController.products.WithID(productId);

      // If the look up found a product for this device's store and that product is ready to be sold ... 
      if (product != null && product.availableToPurchase) {
        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
        m_StoreController.InitiatePurchase(product);
      }
      // Otherwise ...
      else {
        // ... report the product look-up failure situation  
        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
      }
    }
    // Otherwise ...
    else {
      // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
      // retrying initiailization.
      Debug.Log("BuyProductID FAIL. Not initialized.");
    }
  }


  // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
  // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
  public void RestorePurchases() {
    // If Purchasing has not yet been set up ...
    if (!IsInitialized()) {
      // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
      Debug.Log("RestorePurchases FAIL. Not initialized.");
      return;
    }

    // If we are running on an Apple device ... 
    if (Application.platform == RuntimePlatform.IPhonePlayer || 
      Application.platform == RuntimePlatform.OSXPlayer) {
      // Fetch the Apple store-specific subsystem.
    var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

      // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
      // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
      apple.RestoreTransactions((result) => {
        // The first phase of restoration. If no more responses are received on ProcessPurchase then 
        // no purchases are available to be restored.
        Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
      });
    }
    // Otherwise ...
    else {
      // We are not running on an Apple device. No work is necessary to restore purchases.
      Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
    }
  }


  //  
  // --- IStoreListener
  //

  public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
    // Purchasing has succeeded initializing. Collect our Purchasing references.
    Debug.Log("OnInitialized: PASS");

    // Overall Purchasing system, configured with products for this application.
    m_StoreController = controller;
    // Store specific subsystem, for accessing device-specific store features.
    m_StoreExtensionProvider = extensions;
  }

  public void OnInitializeFailed(InitializationFailureReason error) {
    // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
    Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
  }

  public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
    // The no-ads product has been purchased by this user.
    if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable0, StringComparison.Ordinal)) {
      Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
      controller.NoAds();
    }
    // Or ... a non-consumable product has been purchased by this user.
    else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable1, StringComparison.Ordinal) || String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable2, StringComparison.Ordinal)
          || String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable3, StringComparison.Ordinal) || String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable4, StringComparison.Ordinal)
          || String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable5, StringComparison.Ordinal)) {
      Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
      string tmp = args.purchasedProduct.definition.id.Replace("air.table", string.Empty);
      int j = -1;
      try {
        j = int.Parse(tmp);
      }
      catch(Exception) {
        
      }
      GameObject.Find("Controller").GetComponent<Controller>().BuyTable(j);
    }
    // Or ... a non-consumable product has been purchased by this user.
    else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable6, StringComparison.Ordinal)
          || String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable7, StringComparison.Ordinal)
          || String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable8, StringComparison.Ordinal)) {
      Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
      string tmp = args.purchasedProduct.definition.id.Replace("air.mallet", string.Empty);
      int j = -1;
      try {
        j = int.Parse(tmp);
      }
      catch(Exception) {
        
        
      }
      GameObject.Find("Controller").GetComponent<Controller>().BuyMallet(j + 1);
    }

    // Return a flag indicating wither this product has completely been received, or if the application needs 
    // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, and when that save is delayed.
    return PurchaseProcessingResult.Complete;
  }

  public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
    // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
    // this reason with the user to guide their troubleshooting actions.
    Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
  }
}
