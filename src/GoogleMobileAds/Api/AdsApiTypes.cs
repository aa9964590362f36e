/*
 * Shared ad API types: banner placement and gender enums, plus in-app purchase contracts where a
 * custom processor receives a purchase and records a PurchaseResolutionType on it, while a default
 * processor validates SKUs, exposes an Android public key and handles completed results.
 */
namespace GoogleMobileAds.Api {
	public enum AdPosition {
		Top = 0,
		Bottom = 1,
		TopLeft = 2,
		TopRight = 3,
		BottomLeft = 4,
		BottomRight = 5,
	}

	public enum Gender {
		Unknown = 0,
		Male = 1,
		Female = 2,
	}

	public interface ICustomInAppPurchase {
		string ProductId { get; }
		void RecordResolution(PurchaseResolutionType resolution);
	}

	public interface ICustomInAppPurchaseProcessor {
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}

	public interface IDefaultInAppPurchaseProcessor {
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
		bool IsValidPurchase(string sku);
		string AndroidPublicKey { get; }
	}

	public interface IInAppPurchaseResult {
		string ProductId { get; }
		void FinishPurchase();
	}

	public enum PurchaseResolutionType {
		Failure = 0,
		Success = 1,
		Cancelled = 2,
		InvalidProduct = 3,
	}
}
