/*
 * An Image subclass that adds nothing to Unity's Image.
 */
using UnityEngine.UI;

public class MAUScrollRectImage : Image
{
}
