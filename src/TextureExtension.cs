using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class TextureExtension
{
	/// <summary>
	/// Coordinates are shorts, so the int constructor wraps values above 32767.
	/// </summary>
	public struct Point
	{
		public short x;
		public short y;
		
		public Point(short aX, short aY)
		{
			x = aX;
			y = aY;
		}
		
		public Point(int aX, int aY): this((short)aX, (short)aY) {}
	}
	
	public static void FloodFillArea(this Texture2D aTex, int aX, int aY, Color aFillColor, float tolerance)
	{
		// Example: tolerance 10 gives 0.1. ColorTest then accepts pixels whose mean r,g,b
		// difference from the start pixel is below 0.255.
		float toleranceColor = tolerance/100;
		
		//Analyze the original colors and possible clicked colors.

		int w = aTex.width;
		int h = aTex.height;
		Color[] colors = aTex.GetPixels();

		// aX and aY must lie inside the texture. GetPixels runs rows bottom to top, so the index
		// is x + y * w and y = 0 is the bottom row.
		Color targetColor = colors[aX + aY * w];
				
		Queue<Point> nodes = new Queue<Point>();
		nodes.Enqueue(new Point(aX, aY));
		
		while (nodes.Count > 0)
		{
			Point current = nodes.Dequeue();
			
			//How many pixels to the right of this node can be filled.
			for (int i = current.x; i < w; i++)
			{
				Color C = colors[i + current.y * w];
								
				// A scan stops at a pixel outside tolerance or already painted; the second check
				// keeps the fill finite. If aFillColor equals the start color, nothing is filled.
				if (!ColorTest(targetColor, C, toleranceColor) || C == aFillColor)
				{
					break;
				}
				colors[i + current.y * w] = aFillColor;
				
				//Check neighbours above.
				if (current.y + 1 < h)
				{
					C = colors[i + current.y*w + w];
					if (ColorTest(targetColor, C, toleranceColor) && C != aFillColor)
					{
						// A point may be queued more than once. A duplicate stops at its first
						// pixel, which is already painted.
						nodes.Enqueue(new Point(i, current.y + 1));
					}
				}
				
				//Check neighbours below.
				if (current.y - 1 >= 0)
				{
					C = colors[i + current.y*w - w];

					if (ColorTest(targetColor, C, toleranceColor) && C != aFillColor)
					{
						nodes.Enqueue(new Point(i, current.y - 1));
					}
				}
			}
			
			//How many pixels to the left of this node can be filled.
			for (int i = current.x - 1; i >= 0; i--)
			{
				Color C = colors[i + current.y * w];
				
				if (!ColorTest(targetColor, C, toleranceColor) || C == aFillColor)
				{
					break;
				}
				colors[i + current.y * w] = aFillColor;

				//Check neighbours above.
				if (current.y + 1 < h)
				{
					C = colors[i + current.y*w + w];
					if (ColorTest(targetColor, C, toleranceColor) && C != aFillColor)
					{
						nodes.Enqueue(new Point(i, current.y + 1));
					}
				}
				
				//Check neighbours below.
				if (current.y - 1 >= 0)
				{
					C = colors[i + current.y*w - w];
					if (ColorTest(targetColor, C, toleranceColor) && C != aFillColor)
					{
						nodes.Enqueue(new Point(i, current.y - 1));
					}
				}
				
			}
		}
		// The texture must be readable for GetPixels, and the caller must call Apply to upload the
		// change.
		aTex.SetPixels(colors);
	}

	public static void FloodFillBorder(this Texture2D aTex, int aX, int aY, Color aFillColor, Color aBorderColor)
	{
		//Analyze the original colors and possible clicked colors.
		int w = aTex.width;
		int h = aTex.height;
		Color[] colors = aTex.GetPixels();
		// A visited mask, so the fill ends even when the fill color matches the area's pixels.
		byte[] checkedColors = new byte[colors.Length];
		Color targetColor = aBorderColor;
		Queue<Point> nodes = new Queue<Point>();
		nodes.Enqueue(new Point(aX, aY));
		
		while (nodes.Count > 0)
		{
			Point current = nodes.Dequeue();
			
			//How many pixels to the right of this node can be filled.
			
			for (int i = current.x; i < w; i++)
			{						
				// Only the exact border color stops the scan. Starting on a border pixel fills
				// nothing.
				if (checkedColors[i + current.y * w] > 0 || colors[i + current.y * w] == targetColor)
				{
					break;
				}
				colors[i + current.y * w] = aFillColor;
				checkedColors[i + current.y * w] = 1;
				
				//Check neighbours above.
				if (current.y + 1 < h && checkedColors[i + current.y*w + w] == 0 && colors[i + current.y*w + w] != targetColor)
				{
					nodes.Enqueue(new Point(i, current.y + 1));
				}
				
				//Check neighbours below.
				if (current.y - 1 >= 0 && checkedColors[i + current.y*w - w] == 0 && colors[i + current.y*w - w] != targetColor)
				{
					nodes.Enqueue(new Point(i, current.y - 1));
				}
				
			}
			
			//How many pixels to the left of this node can be filled.
			for (int i = current.x - 1; i >= 0; i--)
			{
				if (checkedColors[i + current.y * w] > 0 || colors[i + current.y * w] == targetColor)
				{
					break;
				}
				colors[i + current.y * w] = aFillColor;
				checkedColors[i + current.y * w] = 1;

				//Check neighbours above.
				if (current.y + 1 < h && checkedColors[i + current.y*w + w] == 0 && colors[i + current.y*w + w] != targetColor)
				{
					nodes.Enqueue(new Point(i, current.y + 1));
				}
				
				//Check neighbours below.
				if (current.y - 1 >= 0 && checkedColors[i + current.y*w - w] == 0 && colors[i + current.y*w - w] != targetColor)
				{
					nodes.Enqueue(new Point(i, current.y - 1));
				}
				
			}
		}
		
		aTex.SetPixels(colors);
	}

	//Test if c1 == c2.
	public static bool ColorTest(Color c1, Color c2, float tol)
	{
		// Alpha is ignored.
		float ir = Mathf.Abs(c1.r - c2.r);
		float ig = Mathf.Abs(c1.g - c2.g);
		float ib = Mathf.Abs(c1.b - c2.b);
		
		float rF = ir/255;
		float gF = ig/255;
		float bF = ib/255;
		
		//Average.
		float avF = (rF + gF + bF)/3*100;
		// tol is on the same scale as avF, so a tol of 0 or less never matches.
		if (avF >= tol)
		{
			return false;
		}
		return true;
	}

}
