/* Stand-in for the store plug-in linked into the app (SingletonClass.PurchaseItem / RestoreProduct,
   [DllImport("__Internal")]). Built into lib__Internal.so beside the program. It answers as Unity's
   native plug-ins do, through UnitySendMessage, which the engine hands it (UnitySetSendMessage).
   Every purchase is answered unpaid, unless a test's own call to StoreSetPaid sets it paid; a restore
   finds nothing to restore. */
#include <stdio.h>

typedef void (*SendMessage)(const char *object, const char *method, const char *message);
static SendMessage UnitySendMessage;
static int paid;

void UnitySetSendMessage(SendMessage send) { UnitySendMessage = send; }

void StoreSetPaid(int value) { paid = value; }

/* Only the shop (UIShopSceneManager on "ShopScreen") buys through the plug-in. */
void PurchaseItem(int productId)
{
	char id[16];
	snprintf(id, sizeof id, "%d", productId);
	if (!UnitySendMessage) return;
	if (paid) UnitySendMessage("ShopScreen", "InPurchaseDone", id);
	else UnitySendMessage("ShopScreen", "FailedTransaction", "");
}

/* Only the level purchase screen (LevelPurchageScript on "LevelPurchaseScreen") restores. */
void RestoreProduct(void)
{
	if (UnitySendMessage) UnitySendMessage("LevelPurchaseScreen", "FailedTransaction", "");
}
