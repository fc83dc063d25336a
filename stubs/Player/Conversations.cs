// The Player's part of conversations: the option template of Canvas_UI's ConversationController, the character viewports
// of a Conv_<id> scene and the conversation code on a level's "Scene", as the Unity editor leaves them in prefab and scenes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
	// The conversation controller: its bounding box, the band of the conversation viewports (MAUSetConversation places
	// them 168 from the top, viewportConversationHeight high) where the options show, outside which a click exits; its
	// option template as it clones it: child 0 the Text (with a LayoutElement), the tick and back images, and a Button
	// calling OnOptionClick with the option itself.
	static void Conversation(MAUUIController ui)
	{
		MAUConversationController controller = ui.ConversationController;
		controller.boundingBox = new Rect(0f, MAUConstants.REFERENCE_RESOLUTION_HEIGHT - 168f - controller.viewportConversationHeight,
			MAUConstants.REFERENCE_RESOLUTION_WIDTH, controller.viewportConversationHeight);
		GameObject option = controller.m_OptionTemplate;
		Text text = Build.Child<Text>(option.transform, "Text");
		Build.Add<LayoutElement>(text.gameObject);
		MAUConversationOptionController template = Build.Add<MAUConversationOptionController>(option,
			"m_TicGameObject", "text", "button", "imageBack", "UIConversationRectTransform", "UIConversationTextRectTransform");
		template.text = text;
		template.m_TicGameObject = Build.Child<Image>(option.transform, "Tick").gameObject;
		template.imageBack = Build.Child<Image>(option.transform, "Back").gameObject;
		template.button = Build.Add<Button>(option);
		Build.OnClick(template.button, controller, "OnOptionClick", option);
	}
}

public static partial class Scenes
{
	// The code of the conversations that the screen's code loads (MAUSL.Conv_Load("Conv_<id>")), on its "Scene" from the
	// start, where the screen's code reaches it (A01.cs: GetComponent<A02_Guard>() before Conv_Load("Conv_A02_Guard")).
	static void ConversationCode(GameObject scene, Type code)
	{
		foreach (string conversation in NamedObjects(code, "Conv_Load"))
		{
			Type type = s_Game.GetType(conversation.Substring(5));
			if (type != null && scene.GetComponent(type) == null) global::Build.Add(scene, type);
		}
	}

	// One viewport per character that speaks in the conversation's rows (the options' PLAYER and the script's MAUSL rows
	// are not characters), left and right as MAUSetConversation places them, shown from the start.
	static void ConversationViewports(MAUSetConversation conversation)
	{
		List<MAUSetConversation.MAUConversationCharacterSetup> setups = new List<MAUSetConversation.MAUConversationCharacterSetup>();
		foreach (MAUScriptRow row in MAUWorld.Instance.Script.Conversations.GetRowsFromHotspot(conversation.m_ConversationID))
		{
			string character = row.Character.ToUpper();
			if (character == "PLAYER" || character == "MAUSL" || character == "GOD" || character == "INFO" || setups.Exists(s => s.m_CharacterNameInScript == character))
				continue;
			MAUViewport3D viewport = global::Build.Child<MAUViewport3D>(conversation.transform, character.Substring(0, 1) + character.Substring(1).ToLower() + "ConvViewport");
			viewport.Type = Viewport3DType.Character;
			viewport.disableOnStart = false;
			viewport.m_X = setups.Count % 2 == 0 ? 212 : 988;
			viewport.m_Y = 168;
			setups.Add(new MAUSetConversation.MAUConversationCharacterSetup { m_Viewport = viewport, m_CharacterNameInScript = character });
		}
		conversation.m_Viewports = setups.ConvertAll(s => s.m_Viewport).ToArray();
		conversation.m_CharactersSetup = setups.ToArray();
	}
}
