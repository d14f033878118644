// The main scene's money screens: ATM, lives for gems, shop, wardrobe, their popups, and the
// unlock timer. The purchase popup of the fight's ATM (UIpurchasePopup) turns the joystick back on,
// so it belongs to the fight scene; here a plain message popup (wardrobpop) stands in its place.
using UnityEngine;
using static Host.SceneBuilder;

namespace Host
{
	public static partial class Scenes
	{
		static void MenusII(GameObject ui)
		{
			// A popup with a message and an OK button (or Shop and Revert for UIPopupSceneManager).
			(GameObject, EasyFontTextMesh) Popup<T>(string name, string text, params string[] buttons) where T : MonoBehaviour
			{
				GameObject popup = Screen<T>(name, ui).gameObject;
				EasyFontTextMesh message = Text(popup, "Message", text);
				for (int i = 0; i < buttons.Length; i += 2) Button(popup, buttons[i], buttons[i + 1]);
				return (popup, message);
			}
			const string noGems = "You dont have enough\n Gems to purchase !\n\n Wanna Get Some ?\n Please Visit Shop!";

			var atm = Screen<UIATMManager>("ATMScreen", ui);
			Button(atm, "LifeButton", "OnLifeButtonClick");
			Button(atm, "BuyLife1Button", "OnD_1ButtonClick");
			Button(atm, "BuyLife3Button", "OnD_2ButtonClick");
			Button(atm, "ATMBackButton", "OnBackButtonClick");
			var (bought, boughtText) = Popup<wardrobpop>("PurchasePopup", "", "PurchaseOkButton", "OnClickOk");
			Popup<UIPopupSceneManager>("ATMPopup", noGems.Replace("Gems", "Cash"), "ATMPopupShopButton", "OnShop_buttonClick", "ATMPopupRevertButton", "OnRevert_buttonClick");
			Set(atm, new { purchasepopup = bought, popmsg = boughtText });

			var health = Screen<UIHealthScoreManager>("HealthScreen", ui);
			Set(health, new { transback = Obj("transback", health.gameObject, false, null, typeof(tk2dSprite)), scrollobj = Scroll(health.gameObject, "HealthScroll", "Offers") });
			Button(health, "Lives1Button", "OnD_1ButtonClick");
			Button(health, "Lives3Button", "OnD_2ButtonClick");
			Button(health, "Lives5Button", "OnD_3ButtonClick");
			Button(health, "HealthBackButton", "OnBackButtonShopClick");
			// The health screen's and the wardrobe's "not enough gems" popup: Shop or Revert.
			var (offer, offerText) = Popup<UIPopupSceneManager>("PopupScreen", noGems, "PopupShopButton", "OnShop_buttonClick", "PopupRevertButton", "OnRevert_buttonClick");
			Popup<UIgameQuitManager>("QuitPopup", "", "QuitShopButton", "OnShopClick", "QuitCancelButton", "OnClickcancel");

			var shop = Screen<UIShopSceneManager>("ShopScreen", ui);
			tk2dUIScrollableArea items = Scroll(shop.gameObject, "ShopScroll", "ShopItems");
			foreach (string item in new[] { "D_1Button", "D_2Button", "D_3Button", "D_4Button", "Jems_1Button", "Jems_2Button", "Jems_3Button", "Jems_4Button" })
				Button(items.contentContainer, item, "OnClickInAppPurchase", shop.gameObject);
			Button(shop, "ShopBackButton", "OnBackButtonClick");
			var (shopPopup, shopText) = Popup<wardrobpop>("ShopPopup", "", "ShopPopupOkButton", "OnClickOk");
			Set(shop, new { scrollbarobj = items, popup = shopPopup, PopupText = shopText, loadtime = Sprite(shop, "ShopSpinner", false, "please wait"), shopbackground = Obj("ShopBackground", ui, false, null, typeof(SpriteRenderer)) });

			// The wardrobe: the eight characters scroll sideways (four heroines, then four heroes); the
			// item buttons of the heroine or of the hero show beneath them, each with its price.
			var wardrobe = Screen<UIWardrobeSceneManager>("WardrobeScreen", ui);
			GameObject wd = wardrobe.gameObject;
			tk2dUIScrollableArea characters = Scroll(wd, "CharacterScroll", "Characters"), wear = Scroll(wd, "ItemScroll", "Items");
			var character = new GameObject[9];
			for (int i = 1; i <= 8; i++) (character[i] = Obj("Character" + i, characters.contentContainer)).transform.localPosition = new Vector3(350 * (i - 1), 0, 0);
			GameObject Worn(string name, GameObject on)
			{
				GameObject sprite = Obj(name, on, true, null, typeof(MeshRenderer), typeof(tk2dSprite));
				sprite.renderer.enabled = false;
				return sprite;
			}
			GameObject maskF = Worn("MaskspriteF", character[1]), suitF = Worn("SuitSpriteF", character[1]), maskM = Worn("MaskspriteM", character[5]), suitM = Worn("SuitSpriteM", character[5]);
			GameObject heroine = Obj("heroine", wear.contentContainer), hero = Obj("hero", wear.contentContainer, false);
			void Item(string name, int click, int price)
			{
				tk2dUIItem b = Button(click <= 9 ? heroine : hero, name.Substring(0, 4) + "Button" + name.Substring(4), "OnWardrobe_Button" + click + "Click", wd);
				Text(b.gameObject, name + "Price", price.ToString());
				Obj("DimondSprite", b.gameObject, true, null, typeof(SpriteRenderer));
			}
			for (int i = 1; i <= 10; i++) Item("Mask" + i, i <= 5 ? i : i + 4, 50 * ((i - 1) % 5 + 1));
			for (int i = 1; i <= 8; i++) Item("Suit" + i, i <= 4 ? i + 5 : i + 10, new[] { 100, 200, 300, 500 }[(i - 1) % 4]);
			// A touch on the characters (the middle of the main camera's view, where GuiOneFinger
			// looks; layer 8) lets a swipe move them.
			GameObject back = Obj("CharacterBack", wd, true, "CharacterBack", typeof(BoxCollider));
			back.layer = 8;
			back.transform.localPosition = new Vector3(0, 1, 0);
			back.GetComponent<BoxCollider>().size = new Vector3(6, 4, 1);
			Script<GuiOneFinger>(wd).layer = 1 << 8;
			Obj("LastSwipeText", wd, true, null, typeof(TextMesh));
			Script<Swipe>(wd, new { content = characters.contentContainer, content2 = wear.contentContainer, scrollobj = characters, maskspriteF = maskF, suitsspriteF = suitF, maskspriteM = maskM, suitsspriteM = suitM, heroine, hero });
			EasyFontTextMesh purchase = Text(Button(wd, "PurchaseButton", "OnPurchaseButtonClick").gameObject, "PurchaseText", "USE");
			Button(wd, "ResetButton", "OnResetButtonClick");
			Button(wd, "WardrobeBackButton", "OnBackButtonClick");
			var (popup1, popup1text) = Popup<wardrobpop>("WardrobePopup", "This item does not fit\n this character!", "WardrobePopupOkButton", "OnClickOk");
			var (popup2, popup2text) = Popup<WdPopup1Manager>("WardrobePopup1", "", "WardrobePopup1OkButton", "OnClickOk");
			P["WardrobeBackground"] = Obj("WardrobeBackground", ui, false, null, typeof(SpriteRenderer));
			Set(wardrobe, new { scrollobj = characters, buttoncontent = wear, heroine, hero, maskspriteF = maskF, suitsspriteF = suitF, maskspriteM = maskM, suitsspriteM = suitM, Purchasefont = purchase, popup1, popup1text, popup2, popup2text, shoppopup = offer, shoppopmsg = offerText, wardrobebackground = P["WardrobeBackground"] });

			// The unlock timer counts on its own object; its display is a root of its own, which
			// UITimer hides at zero.
			Screen<TimerScript>("Timer", null, true);
			var timer = Screen<UITimer>("TimerScreen", null);
			Set(timer, new { TimerDisplay = Text(timer.gameObject, "TimerDisplay", ""), DisplayTimerMsg = Text(timer.gameObject, "DisplayTimerMsg", "") });
		}

		static void LinkMenusII()
		{
			Set(P["ATMScreen"].GetComponent<UIATMManager>(), new { HomeScreen = P["HomeScreen"], Healthscreen = P["HealthScreen"], popupwindow = P["ATMPopup"] });
			Set(P["HealthScreen"].GetComponent<UIHealthScoreManager>(), new { ATM = P["ATMScreen"], popupwindow = P["PopupScreen"] });
			Set(P["ShopScreen"].GetComponent<UIShopSceneManager>(), new { Homescreen = P["HomeScreen"], ATMScreen = P["ATMScreen"], wardrobescene = P["WardrobeScreen"] });
			Set(P["WardrobeScreen"].GetComponent<UIWardrobeSceneManager>(), new { Homescreen = P["HomeScreen"], selectlevel = P["LevelSelectScreen"] });
			Set(P["ATMPopup"].GetComponent<UIPopupSceneManager>(), new { shop = P["ShopScreen"], ATMsceneinplay = P["ATMScreen"], wardrobescene = P["WardrobeScreen"], Wardrobeback = P["WardrobeBackground"], Gamequitpopup = P["QuitPopup"] });
			Set(P["PopupScreen"].GetComponent<UIPopupSceneManager>(), new { shop = P["ShopScreen"], ATMsceneinplay = P["HealthScreen"], wardrobescene = P["WardrobeScreen"], Wardrobeback = P["WardrobeBackground"], Gamequitpopup = P["QuitPopup"] });
			Set(P["QuitPopup"].GetComponent<UIgameQuitManager>(), new { Atmscreenplay = P["ATMScreen"], PopupPlayscene = P["ATMPopup"] });
			Set(P["Timer"].GetComponent<TimerScript>(), new { SelectLevel = P["LevelSelectScreen"], FightArealevel = P["RoundSelectScreen"], timedisplay = P["TimerScreen"] });
		}
	}
}
