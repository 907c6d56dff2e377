/*
 * StoreKit transaction error codes, with SKErrorNone last, and the states an in-app purchase can
 * end in.
 */
using UnityEngine;

public enum IOSTransactionErrorCode {
	SKErrorUnknown,
	SKErrorClientInvalid,
	SKErrorPaymentCancelled,
	SKErrorPaymentInvalid,
	SKErrorPaymentNotAllowed,
	SKErrorStoreProductNotAvailable,
	SKErrorPaymentNoPurchasesToRestore,
	SKErrorPaymentServiceNotInitialized,
    SKErrorNone
}

public enum InAppPurchaseState {
	Purchased,
	Failed,
	Deferred,
	Restored
}
