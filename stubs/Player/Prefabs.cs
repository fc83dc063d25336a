// The prefabs the game loads by Resources path, built in code with the inspector references its code uses; art is blank.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

public static partial class Prefabs
{
	/// <summary>
	/// Unlike Unity, where Resources.Load reads each of these prefabs from an asset built into the
	/// player, this stub runs every builder once, here, and pairs its result with the path the game
	/// asks for.
	/// </summary>
	public static void Register()
	{
		PlayerHost.RegisterPrefab("MAUv1/MAUWorld", World());
		PlayerHost.RegisterPrefab("UI/VeilCamera", Veil());
		PlayerHost.RegisterPrefab("UI/Canvas_UI", CanvasUI());
		PlayerHost.RegisterPrefab("UI/StoryBoardElement", StoryBoardElement());
		PlayerHost.RegisterPrefab("UI/UIEventSystem", EventSystem());
		PlayerHost.RegisterPrefab("3DItems/ItemViewport", ItemViewport());
		PlayerHost.RegisterPrefab("Sound/MAUSoundController", SoundController());
		PlayerHost.RegisterPrefab("MasterMixer", Mixer());
		PlayerHost.RegisterPrefab("Sound/KickStart_Sound", BlockSound("KickStart", "Choirs"));
		PlayerHost.RegisterPrefab("Sound/A_Sound", BlockSound("A", "AmbienceFX"));
		PlayerHost.RegisterPrefab("Sound/VoicePrefab", Voice());
		PlayerHost.RegisterPrefab("UI/InventoryTemplate", Inventory<MAUInventory>("InventoryTemplate"));
		PlayerHost.RegisterPrefab("UI/InventoryTemplate_4_3", Inventory<MAUInventory_4_3>("InventoryTemplate_4_3"));
		PlayerHost.RegisterPrefab("UI/InventoryItem", InventoryItem());
		PlayerHost.RegisterPrefab("Movies/MAUVideoPlayer_AVPro", VideoPlayer());
		RegisterMenus();
		RegisterItems();
	}

	// MAUWorld with its [RequireComponent]s and the singletons its code reaches through Instance.
	static GameObject World()
	{
		GameObject go = Build.Asset("MAUWorld");
		Build.Add<MAUWorld>(go, "Veil");
		Build.Add<MAUTutorial>(go);
		Build.Add<MAUPlatformManager>(go);
		Build.Add<MAUResolutionManager>(go);
		WebViewport(go.transform);
		return go;
	}

	static GameObject Veil()
	{
		GameObject go = Build.Asset("VeilCamera");
		MAUVeil veil = Build.Add<MAUVeil>(go, "mainCamera");
		veil.orthoCamera = Build.Add<Camera>(go);
		return go;
	}

	static GameObject EventSystem()
	{
		GameObject go = Build.Asset("UIEventSystem");
		Build.Add<EventSystem>(go);
		return go;
	}

	// The item viewer, in the middle of the screen at the size of MAUItemViewportInfo's default (960 x 720).
	static GameObject ItemViewport()
	{
		GameObject go = Build.Asset("ItemViewport");
		MAUViewport3D viewport = Build.Add<MAUViewport3D>(go, "MoveContent");
		viewport.m_X = 480;
		viewport.m_Y = 180;
		viewport.m_Width = 960;
		viewport.m_Height = 720;
		Build.Add<MAUInventoryItemViewer>(go);
		return go;
	}

	static GameObject SoundController()
	{
		GameObject go = Build.Asset("MAUSoundController");
		Build.Add<MAUSoundController>(go, "audioMixer", "PlayOnce", "reverbZone", "currentVoice");
		Build.Add<MAUSoundPlayOnce>(go);
		return go;
	}

	static AudioMixer Mixer()
	{
		// Unity gives AudioMixer no public constructor and takes its groups from a mixer asset
		// made in the editor. This stub creates the mixer with new and adds the six groups by
		// name.
		AudioMixer mixer = new AudioMixer { name = "MasterMixer" };
		foreach (string group in new[] { "Master", "FX", "Ambience", "Music", "Voice", "Interface" }) mixer.AddGroup(group);
		return mixer;
	}

	// Sound/<block>_Sound: one MAUChannel child per named sound of the block (sounds are silent placeholders).
	static GameObject BlockSound(string block, params string[] fxChannels)
	{
		GameObject go = Build.Asset(block + "_Sound");
		foreach (string channel in fxChannels) Build.Child<MAUChannelFX>(go.transform, channel);
		return go;
	}

	static GameObject Voice()
	{
		GameObject go = Build.Asset("VoicePrefab");
		Build.Add<MAUChannelVoice>(go);
		Build.Add<MAUVoice>(go);
		return go;
	}

	// A player's inventory strip along the bottom of the screen, as high as the players' buttons (a click above it closes it):
	// the players' buttons and the scrolls of items and info items.
	static GameObject Inventory<T>(string name) where T : MAUInventory
	{
		GameObject go = Build.Asset(name, true);
		MAUInventory inventory = Build.Add<T>(go);
		inventory.Players = Build.Child<MAUInventoryPlayers>(go.transform, "Players");
		RectTransform strip = (RectTransform)go.transform;
		strip.anchorMin = Vector2.zero;
		strip.anchorMax = new Vector2(1f, 0f);
		strip.pivot = new Vector2(0.5f, 0f);
		strip.sizeDelta = new Vector2(0f, inventory.PlayersRect.sizeDelta.y);
		inventory.Players.Inventory = inventory;
		Build.Add<CanvasGroup>(inventory.Players.gameObject);
		for (int i = 0; i < 2; i++)
		{
			inventory.Players.playerButton[i] = Build.Child<MAUPlayerButton>(inventory.Players.transform, "Player" + (i + 1));
			inventory.Players.playerButton[i].playerId = i + 1;
			Build.Add<Image>(inventory.Players.playerButton[i].gameObject);
		}
		inventory.inventoryScrollRect = Build.Add<MAUScrollRect>(inventory.m_ItemsScroll.gameObject);
		inventory.infoItemsScrollRect = Build.Add<MAUScrollRect>(inventory.m_InfoItemsScroll.gameObject);
		inventory.m_ItemsScrollContent.transform.SetParent(inventory.m_ItemsScroll, false);
		inventory.m_InfoItemsScrollContent.transform.SetParent(inventory.m_InfoItemsScroll, false);
		inventory.inventoryScrollRect.content = (RectTransform)inventory.m_ItemsScrollContent.transform;
		inventory.infoItemsScrollRect.content = (RectTransform)inventory.m_InfoItemsScrollContent.transform;
		return go;
	}

	static GameObject InventoryItem()
	{
		GameObject go = Build.Asset("InventoryItem", true);
		Build.Add<Image>(go);
		Build.Add<MAUInventoryItem>(go);
		return go;
	}

	static GameObject VideoPlayer()
	{
		GameObject go = Build.Asset("MAUVideoPlayer_AVPro");
		MAUVideoPlayer_AVPro player = Build.Add<MAUVideoPlayer_AVPro>(go, "m_FXChannel", "m_MusicChannel", "m_VoiceChannel");
		Build.Add<AudioSource>(go);
		Build.Add<AudioSource>(go);
		player.mediaplayer = Build.Add<MediaPlayer>(go);
		return go;
	}

	// UI/Canvas_UI: MAUUIController and everything its references lead to.
	static GameObject CanvasUI()
	{
		GameObject go = Build.Asset("Canvas_UI", true);
		((RectTransform)go.transform).sizeDelta = new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH, MAUConstants.REFERENCE_RESOLUTION_HEIGHT);
		Build.Add<Canvas>(go);
		Build.Add<GraphicRaycaster>(go);
		MAUUIController ui = Build.Add<MAUUIController>(go, "m_videoButtonsGamepad");
		Transform t = go.transform;

		Anchor(ui.m_OptionsButton, new Vector2(0f, 1f), new Vector2(80f, -80f));
		Anchor(ui.m_HotspotsButton, new Vector2(1f, 1f), new Vector2(-80f, -80f));
		Anchor(ui.m_InventoryButton, new Vector2(0.5f, 0f), new Vector2(0f, 80f));
		Build.OnClick(Build.Add<Button>(ui.m_OptionsButton), ui, "OnOptionsButton", null);
		Build.OnClick(Build.Add<Button>(ui.m_HotspotsButton), ui, "OnHotspotHelperButton", null);
		Build.OnClick(Build.Add<Button>(ui.m_InventoryButton), ui, "OnInventoryButton", null);
		Build.OnClick(Build.Child<Button>(ui.m_skipVideoRoot.transform, "SkipVideoButton"), ui, "OnSkipVideoButton", null);
		Build.OnClick(Build.Child<Button>(ui.m_skipVideoRoot.transform, "PauseVideoButton"), ui, "OnPauseVideoButton", null);
		Build.OnClick(Build.Child<Button>(ui.m_skipVideoRoot.transform, "ResumeVideoButton"), ui, "OnPauseVideoButton", null);
		ui.m_skipVideoRoot.SetActive(false);
		ui.LoadingImage.gameObject.SetActive(false);
		ui.LoadingText.gameObject.SetActive(false);

		ui.Cursor = Build.Child<MAUCursor>(t, "Cursor");
		Build.Add<Image>(ui.Cursor.gameObject);
		Build.Add<Image>(ui.Cursor.cursorClose);
		ui.ViewportUI = ViewportUI(t);
		ui.main = SlotScreen(t);
		ui.MenuWindowManager = MenuWindowManager(t);
		ui.ConversationController = Build.Child<MAUConversationController>(t, "ConversationController");
		Conversation(ui);
		ui.ConversationController.gameObject.SetActive(false);
		ui.defaultDialogCanvas = Dialog<MAUDialogCanvas>(t, "DialogCanvas");
		ui.godDialogCanvas = Dialog<MAUDialogCanvas>(t, "GodDialogCanvas");
		ui.infoDialogCanvas = InfoDialog<MAUDialogCanvasInfo>(t, "InfoDialogCanvas");
		ui.infoGamepadDialogCanvas = InfoDialog<MAUDialogCanvasInfoGamepad>(t, "InfoGamepadDialogCanvas");
		ui.StoryBoard = StoryBoard(t);
		ui.GamePadUI = GamePadUI(t);
		ui.HelperManager = Build.Child<MAUHotspotHelperManager>(t, "HelperManager");

		MAUFloatingTextManager texts = Build.Add<MAUFloatingTextManager>(go);
		texts.floatingTextPrefab = FloatingText("FloatingText").transform;
		MAUInventoryManager inventory = Build.Child<MAUInventoryManager>(t, "Inventory");
		Stretch(inventory.transform);
		inventory.UseWindowController = Build.Child<MAUUseWindowController>(inventory.transform, "UseWindowController");
		inventory.UseWindowController.itemToUseWithTemplate = ItemToUseWith(inventory.UseWindowController.transform);
		return go;
	}

	static void Anchor(GameObject go, Vector2 anchor, Vector2 position)
	{
		RectTransform rect = (RectTransform)go.transform;
		rect.anchorMin = rect.anchorMax = anchor;
		rect.anchoredPosition = position;
	}

	// The gamepad marks over hotspots: inactive templates the code clones, and the inventory "Y" mark.
	static MAUGamePadUI GamePadUI(Transform parent)
	{
		MAUGamePadUI pad = Build.Child<MAUGamePadUI>(parent, "GamePadUI", "ActiveUIHotspot");
		pad.gamePadUIHotspotTemplate = GamePadHotspot(pad, "HotspotTemplate", true);
		pad.miniATemplate = GamePadHotspot(pad, "MiniATemplate", false);
		pad.inventoryY = GamePadHotspot(pad, "InventoryY", true);
		Build.Add<Image>(pad.exitArrowTemplate);
		pad.exitArrowTemplate.SetActive(false);
		return pad;
	}

	static MAUGamePadUIHotspot GamePadHotspot(MAUGamePadUI pad, string name, bool active)
	{
		MAUGamePadUIHotspot mark = Build.Child<MAUGamePadUIHotspot>(pad.transform, name, "arrowImage");
		Build.Add<Image>(mark.gameObject);
		Build.Add<Animator>(mark.gameObject);
		mark.gamePadUI = pad;
		mark.gameObject.SetActive(active);
		return mark;
	}

	static MAUViewportUI ViewportUI(Transform parent)
	{
		MAUViewportUI vp = Build.Child<MAUViewportUI>(parent, "ViewportUI");
		Transform t = vp.transform;
		vp.ViewportTip = Build.Child<MAUViewportTip>(t, "ViewportTip");
		vp.HotspotsController = Build.Child<MAUUIHotspotsController>(t, "HotspotsController");
		vp.ViewportButtonsController = Build.Child<MAUViewportButtonsController>(t, "ViewportButtonsController", "rect", "buttonConversation", "buttonView");
		// its first child is the "Close" hint the code fills and slides in; rect is the code's own RectTransform, set in Start
		vp.ViewportButtonsControllerClose = Build.Child<MAUViewportButtonsController_Close>(t, "ViewportButtonsControllerClose", "rect");
		TextWithButtons(vp.ViewportButtonsControllerClose.transform, "Text");
		vp.radialVeil = Build.Child<MAURadialVeil>(t, "RadialVeil", "currentHotspot");
		Build.Add<Image>(vp.radialVeil.gameObject).material = Build.BlankMaterial();
		CloseupUI(vp);
		return vp;
	}

	// The title screen: logos, the four profile slots (each Button calls MAUMain.SelectSlot(n)), the exit button.
	static MAUMain SlotScreen(Transform parent)
	{
		MAUMain main = Build.Child<MAUMain>(parent, "Main", "root");
		Transform t = main.transform;
		foreach (Image logo in new[] { main.m_lorvevikLogo, main.m_melvevioLogo, main.m_stageLogo, main.m_GamePad })
			logo.color = Color.clear;
		main.m_warningSaveText1.color = main.m_warningSaveText2.color = main.m_GamePadText.color = Color.clear;
		main.m_saveHandler = Build.Child<MAUUISaveHandler>(t, "SaveHandler");
		Build.Add<Image>(main.m_saveHandler.gameObject);
		Build.Child<Image>(main.m_saveHandler.transform, "Full");
		for (int slot = 1; slot <= 4; slot++)
		{
			MAUProfileButton profile = Build.Child<MAUProfileButton>(main.m_unselectedRoot, "Slot" + slot);
			profile.m_slotIndex = slot;
			profile.m_particles.gameObject.AddComponent<Animator>();
			Build.Add<TweenPosition>(profile.m_deleteIcon);
			Build.OnClick(Build.Add<Button>(profile.gameObject), main, "SelectSlot", slot);
			Build.OnClick(Build.Add<Button>(profile.m_deleteIcon), main, "DeleteSlot", slot);
			profile.m_deleteIcon.SetActive(false);
			main.m_buttonSlots.Add(profile);
		}
		RectTransform rect = (RectTransform)main.transform;
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;
		rect.sizeDelta = Vector2.zero;
		rect.pivot = new Vector2(0f, 1f);
		// The fade covers the screen between the unselected slots and the chosen one; the code makes it a raycast target while a slot is chosen.
		main.m_unselectedRoot.SetSiblingIndex(main.m_fade.transform.GetSiblingIndex());
		main.m_fade.rectTransform.anchorMin = Vector2.zero;
		main.m_fade.rectTransform.anchorMax = Vector2.one;
		main.m_fade.rectTransform.sizeDelta = Vector2.zero;
		main.m_fade.raycastTarget = false;
		Build.OnClick(Build.Add<Button>(main.m_fade.gameObject), main, "OnFadeRaycastHit", null);
		Anchor(main.buttonExitGame, new Vector2(0f, 1f), new Vector2(0f, 96f));
		((RectTransform)main.buttonExitGame.transform).pivot = Vector2.one;
		((RectTransform)main.buttonExitGame.transform).sizeDelta = new Vector2(96f, 96f);
		Build.OnClick(Build.Add<Button>(main.buttonExitGame), main, "OnShowExitDialog", null);
		main.gameObject.SetActive(false);
		return main;
	}

	// A dialog balloon, hidden until a line is shown.
	static T Dialog<T>(Transform parent, string name) where T : MAUDialogCanvas
	{
		T dialog = Build.Child<T>(parent, name);
		dialog.imageBalloon.enabled = false;
		return dialog;
	}

	// The info balloon with its Yes/No buttons; text lines are clones of textWithButtonsPrefab.
	static T InfoDialog<T>(Transform parent, string name) where T : MAUDialogCanvasInfo
	{
		T info = Dialog<T>(parent, name);
		info.textHeader = TextWithButtons(Build.Object("Header", info.infoContainer, true).transform, "HeaderText");
		info.textWithButtonsPrefab = TextWithButtons(null, "TextWithButtons").transform;
		Build.OnClick(Build.Child<Button>(info.buttonsYesNo.transform, "Yes"), info, "OnButtonYesPressed", null);
		Build.OnClick(Build.Child<Button>(info.buttonsYesNo.transform, "No"), info, "OnButtonNoPressed", null);
		// the mouse's answers on their buttons, the pad's as texts with the pad's glyphs
		info.yesTextButtons = new[] { TextWithButtons(info.buttonsYesNo.transform.Find("Yes"), "Text"), TextWithButtons(info.buttonsYesNoGamepad.transform, "Yes") };
		info.noTextButtons = new[] { TextWithButtons(info.buttonsYesNo.transform.Find("No"), "Text"), TextWithButtons(info.buttonsYesNoGamepad.transform, "No") };
		info.buttonsYesNo.SetActive(false);
		info.buttonsYesNoGamepad.SetActive(false);
		return info;
	}

	// A MAUUITextWithButtons: its own Text, then children Shadow (0), Text (1) and Icons (2); a prefab when parent is null.
	static MAUUITextWithButtons TextWithButtons(Transform parent, string name)
	{
		GameObject go = parent == null ? Build.Asset(name, true) : Build.Object(name, parent, true);
		Build.Add<Text>(go);
		Build.Child<Text>(go.transform, "Shadow");
		Build.Child<Text>(go.transform, "Text");
		Build.Object("Icons", go.transform, true);
		return Build.Add<MAUUITextWithButtons>(go);
	}

	static GameObject FloatingText(string name)
	{
		MAUUITextWithButtons text = TextWithButtons(null, name);
		Build.Add<MAUFloatingText>(text.gameObject);
		return text.gameObject;
	}
}
