// The storyboard of Canvas_UI and its element prefab UI/StoryBoardElement, with the references MAUStoryBoard and MAUStoryBoardElement use.
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
	// The scroll with its content, the five grid buttons (2 to 6 columns) each with its "ImageOff", the frame round the focused element.
	static MAUStoryBoard StoryBoard(Transform parent)
	{
		MAUStoryBoard board = Build.Child<MAUStoryBoard>(parent, "StoryBoard", "selectedElement", "nextFocusedElement");
		board.scroll.content = (RectTransform)Build.Object("content", board.scroll.transform, true).transform;
		board.gridButtons = new GameObject[5];
		for (int i = 0; i < board.gridButtons.Length; i++)
		{
			board.gridButtons[i] = Build.Object("Grid" + (i + 2), board.gridButtonsGO.transform, true);
			Build.Child<Image>(board.gridButtons[i].transform, "ImageOff");
		}
		board.frame = Build.Child<MAUStoryBoardFrame>(board.transform, "frame");
		board.gameObject.SetActive(false);
		return board;
	}

	static GameObject StoryBoardElement()
	{
		GameObject go = Build.Asset("StoryBoardElement", true);
		Build.Add<MAUStoryBoardElement>(go);
		return go;
	}
}
