// The storyboard of Canvas_UI and its element prefab UI/StoryBoardElement, with the references MAUStoryBoard and MAUStoryBoardElement use.
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
	// Over the whole screen from its top left, where the code places the chosen element and slides its controls in and out.
	// The scroll with its content; the five grid buttons (2 to 6 columns) each with its "ImageOff", a click calling OnClickGridElement(columns);
	// the close icon, a click calling Hide(true); the frame round the focused element.
	static MAUStoryBoard StoryBoard(Transform parent)
	{
		MAUStoryBoard board = Build.Child<MAUStoryBoard>(parent, "StoryBoard", "selectedElement", "nextFocusedElement");
		Stretch(board.transform);
		((RectTransform)board.transform).pivot = new Vector2(0f, 1f);
		board.scroll.content = (RectTransform)Build.Object("content", board.scroll.transform, true).transform;
		StoryBoardControl(board.gridButtonsGO, new Vector2(0f, 1f), new Vector2(8f, 100f));
		StoryBoardControl(board.closeButtonGO, new Vector2(1f, 1f), new Vector2(MAUConstants.REFERENCE_RESOLUTION_WIDTH, 100f));
		Build.OnClick(Build.Add<Button>(board.closeButtonGO), board, "Hide", true);
		board.gridButtons = new GameObject[5];
		for (int i = 0; i < board.gridButtons.Length; i++)
		{
			board.gridButtons[i] = Build.Object("Grid" + (i + 2), board.gridButtonsGO.transform, true);
			StoryBoardControl(board.gridButtons[i], new Vector2(0f, 1f), Vector2.zero);
			Build.OnClick(Build.Add<Button>(board.gridButtons[i]), board, "OnClickGridElement", i + 2);
			Build.Child<Image>(board.gridButtons[i].transform, "ImageOff");
		}
		board.frame = Build.Child<MAUStoryBoardFrame>(board.transform, "frame");
		board.gameObject.SetActive(false);
		return board;
	}

	// An 80 px square hanging from its parent's top left by its pivot (the code's tweens move it from there).
	static void StoryBoardControl(GameObject go, Vector2 pivot, Vector2 position)
	{
		Anchor(go, new Vector2(0f, 1f), position);
		((RectTransform)go.transform).pivot = pivot;
		((RectTransform)go.transform).sizeDelta = new Vector2(80f, 80f);
	}

	static GameObject StoryBoardElement()
	{
		GameObject go = Build.Asset("StoryBoardElement", true);
		Build.Add<MAUStoryBoardElement>(go);
		return go;
	}
}
