using UnityEngine;

/// <summary>
/// A rectangle on the screen in pixels, from its bottom-left corner (X, Y) up and to the right.
/// </summary>
public struct ScreenRect
{
	public float X;
	public float Y;
	public float Width;
	public float Height;

	public ScreenRect(float x, float y, float width, float height)
	{
		X = x;
		Y = y;
		Width = width;
		Height = height;
	}

	public float Left { get { return X; } }
	public float Right { get { return X + Width; } }
	public float Bottom { get { return Y; } }
	public float Top { get { return Y + Height; } }
	public Vector2 Size { get { return new Vector2(Width, Height); } }
	public Vector2 Center { get { return new Vector2(X + Width / 2, Y + Height / 2); } }

	public static explicit operator ScreenRect(Rect rect)
	{
		return new ScreenRect(rect.x, rect.y, rect.width, rect.height);
	}

	/// <summary>
	/// Grows this rect to the smallest rect that holds both it and the other.
	/// </summary>
	public void Encapsulate(ScreenRect other)
	{
		float left = Mathf.Min(Left, other.Left);
		float bottom = Mathf.Min(Bottom, other.Bottom);
		float right = Mathf.Max(Right, other.Right);
		float top = Mathf.Max(Top, other.Top);
		X = left;
		Y = bottom;
		Width = right - left;
		Height = top - bottom;
	}
}
