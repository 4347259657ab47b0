/*
 * In-app purchase contracts: custom processors receive a purchase and report a
 * PurchaseResolutionType through RecordResolution, while default processors check SKUs and finish
 * completed results.
 */
namespace GoogleMobileAds.Api
{
  public interface ICustomInAppPurchase
  {
    string ProductId { get; }

    void RecordResolution(PurchaseResolutionType resolution);
  }

  public interface ICustomInAppPurchaseProcessor
  {
    void ProcessInAppPurchase(ICustomInAppPurchase purchase);
  }

  public interface IDefaultInAppPurchaseProcessor
  {
    /// The Base64 encoded Google Play RSA public key to decode the signatures 
    string AndroidPublicKey { get; }

    void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

    bool IsValidPurchase(string sku);
  }

  public interface IInAppPurchaseResult
  {
    string ProductId { get; }

    void FinishPurchase();
  }

  /// <summary>
  /// Outcomes a custom purchase reports back through RecordResolution.
  /// </summary>
  public enum PurchaseResolutionType
  {
    Failure,
    Success,
    Cancelled,
    InvalidProduct,
  }
}
