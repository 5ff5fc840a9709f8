// NGUI replacement (not the NGUI library): UILabel and NGUIText, keeping the text and laying it out in lines with a simple font model (a CJK character is fontSize wide, others half), drawing nothing.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>A text widget: keeps its text and settings, wraps the text and reports the printed size.</summary>
public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Crispness { Never, OnDesktop, Always }
	public enum Alignment { Automatic, Left, Center, Right }

	string mText = "";
	int mFontSize = 16;
	int mSpacingX, mSpacingY;
	int mMaxLineCount;
	Overflow mOverflow = Overflow.ShrinkContent;
	bool mEncoding = true;
	UIFont mFont;
	Font mTTFont;
	FontStyle mFontStyle = FontStyle.Normal;
	bool mDirty = true;
	Vector2 mPrinted;
	int mPrintedSize;
	List<string> mLines = new List<string>();

	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;

	public string text
	{
		get { return mText; }
		set { if (value == null) value = ""; if (mText == value) return; mText = value; MarkChanged(); }
	}

	public int fontSize { get { return mFontSize; } set { if (mFontSize == value) return; mFontSize = value; MarkChanged(); } }
	public int spacingX { get { return mSpacingX; } set { if (mSpacingX == value) return; mSpacingX = value; MarkChanged(); } }
	public int spacingY { get { return mSpacingY; } set { if (mSpacingY == value) return; mSpacingY = value; MarkChanged(); } }
	public Overflow overflowMethod { get { return mOverflow; } set { if (mOverflow == value) return; mOverflow = value; MarkChanged(); } }
	public bool supportEncoding { get { return mEncoding; } set { if (mEncoding == value) return; mEncoding = value; MarkChanged(); } }

	/// <summary>Most lines shown; 0 means no limit.</summary>
	public int maxLineCount { get { return mMaxLineCount; } set { if (mMaxLineCount == value) return; mMaxLineCount = value; MarkChanged(); } }

	public bool multiLine { get { return mMaxLineCount != 1; } set { maxLineCount = value ? 0 : 1; } }

	/// <summary>Older name of the width the text wraps at.</summary>
	public int lineWidth { get { return width; } set { width = value; } }

	public UIFont bitmapFont { get { return mFont; } set { mFont = value; MarkChanged(); } }
	public UIFont font { get { return mFont; } set { bitmapFont = value; } }

	/// <summary>Either font kind: a UIFont becomes the bitmap font, a Font the dynamic one.</summary>
	public Object ambigiousFont
	{
		get { return mFont != null ? mFont : mTTFont; }
		set
		{
			UIFont bf = value as UIFont;
			if (bf != null) { mFont = bf; mTTFont = null; }
			else { mTTFont = value as Font; mFont = null; }
			MarkChanged();
		}
	}

	public FontStyle fontStyle { get { return mFontStyle; } set { mFontStyle = value; } }

	/// <summary>Width and height of the printed text.</summary>
	public Vector2 printedSize { get { Process(); return mPrinted; } }

	/// <summary>For a text printed with this label's settings: the width of its last line and the height of all its lines.</summary>
	public Vector2 lastPrintedSize(string value)
	{
		Process();
		List<string> lines = new List<string>();
		NGUIText.WrapText(value ?? "", mPrintedSize, mSpacingX, WrapWidth(), mEncoding, lines);
		if (lines.Count == 0) return Vector2.zero;
		float w = NGUIText.MeasureLine(lines[lines.Count - 1], mPrintedSize, mSpacingX, mEncoding);
		return new Vector2(w, NGUIText.TextHeight(lines.Count, mPrintedSize, mSpacingY));
	}

	/// <summary>The address of the [url=...] link printed under a world position, or null.</summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		Process();
		if (mLines.Count == 0) return null;
		Vector3 p = transform.InverseTransformPoint(worldPos);
		Vector4 d = drawingDimensions;
		float lineStep = mPrintedSize + mSpacingY;
		int line = Mathf.FloorToInt((d.w - p.y) / lineStep);
		if (line < 0 || line >= mLines.Count) return null;
		string raw = mLines[line];
		float lw = NGUIText.MeasureLine(raw, mPrintedSize, mSpacingX, mEncoding);
		float x = d.x;
		NGUIText.Alignment al = EffectiveAlignment();
		if (al == NGUIText.Alignment.Center) x += ((d.z - d.x) - lw) * 0.5f;
		else if (al == NGUIText.Alignment.Right) x = d.z - lw;
		// The link open at the start of this line, carried over from the lines above.
		string url = null;
		for (int i = 0; i < line; i++) url = NGUIText.UrlAfter(mLines[i], url);
		for (int i = 0; i < raw.Length; i++)
		{
			int n = mEncoding ? NGUIText.SymbolLength(raw, i) : 0;
			if (n > 0)
			{
				url = NGUIText.UrlAfter(raw.Substring(i, n), url);
				i += n - 1;
				continue;
			}
			float adv = NGUIText.Advance(raw[i], mPrintedSize);
			if (p.x >= x && p.x < x + adv + mSpacingX) return url;
			x += adv + mSpacingX;
		}
		return null;
	}

	/// <summary>Sizes a label that resizes with its text to the printed text.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		MarkChanged();
		Process();
	}

	protected override void UpdateSize() { Process(); }

	protected override void OnResize() { mDirty = true; }

	void MarkChanged() { mDirty = true; }

	NGUIText.Alignment EffectiveAlignment()
	{
		if (alignment != NGUIText.Alignment.Automatic) return alignment;
		Pivot p = pivot;
		if (p == Pivot.TopRight || p == Pivot.Right || p == Pivot.BottomRight) return NGUIText.Alignment.Right;
		if (p == Pivot.Top || p == Pivot.Center || p == Pivot.Bottom) return NGUIText.Alignment.Center;
		return NGUIText.Alignment.Left;
	}

	float WrapWidth()
	{
		if (mOverflow == Overflow.ResizeFreely) return 0f;
		return mWidth;
	}

	/// <summary>Lays the text out again when anything it depends on changed.</summary>
	void Process()
	{
		if (!mDirty) return;
		mDirty = false;
		int size = mFontSize > 0 ? mFontSize : 16;
		float wrap = WrapWidth();
		int maxLines = mMaxLineCount;
		if (mOverflow == Overflow.ClampContent || mOverflow == Overflow.ShrinkContent)
		{
			int fit = (mHeight + mSpacingY) / Mathf.Max(1, size + mSpacingY);
			if (maxLines == 0 || fit < maxLines) maxLines = Mathf.Max(1, fit);
		}
		List<string> lines = new List<string>();
		for (;;)
		{
			lines.Clear();
			NGUIText.WrapText(mText, size, mSpacingX, wrap, mEncoding, lines);
			if (mOverflow != Overflow.ShrinkContent || maxLines == 0 || lines.Count <= maxLines || size <= 1) break;
			size--;
			maxLines = mMaxLineCount;
			int fit = (mHeight + mSpacingY) / Mathf.Max(1, size + mSpacingY);
			if (maxLines == 0 || fit < maxLines) maxLines = Mathf.Max(1, fit);
		}
		if (maxLines > 0 && lines.Count > maxLines) lines.RemoveRange(maxLines, lines.Count - maxLines);
		float w = 0f;
		for (int i = 0; i < lines.Count; i++) w = Mathf.Max(w, NGUIText.MeasureLine(lines[i], size, mSpacingX, mEncoding));
		mLines = lines;
		mPrintedSize = size;
		mPrinted = new Vector2(w, NGUIText.TextHeight(lines.Count, size, mSpacingY));
		if (mOverflow == Overflow.ResizeFreely)
		{
			mWidth = Mathf.Max(2, Mathf.CeilToInt(mPrinted.x));
			mHeight = Mathf.Max(2, Mathf.CeilToInt(mPrinted.y));
			ResizeCollider();
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			mHeight = Mathf.Max(2, Mathf.CeilToInt(mPrinted.y));
			ResizeCollider();
		}
	}
}

/// <summary>Text helpers: the encoding tags and the font model the labels measure with.</summary>
public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right }

	/// <summary>Steps index past an encoding tag ([ff0000], [-], [b], [url=..] ...) that starts there; false if none does.</summary>
	public static bool ParseSymbol(string text, ref int index)
	{
		int n = SymbolLength(text, index);
		if (n == 0) return false;
		index += n;
		return true;
	}

	/// <summary>Length of the encoding tag at index, or 0.</summary>
	public static int SymbolLength(string text, int index)
	{
		if (text == null || index < 0 || index >= text.Length || text[index] != '[') return 0;
		int close = text.IndexOf(']', index + 1);
		if (close < 0) return 0;
		string tag = text.Substring(index + 1, close - index - 1);
		switch (tag)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
			case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": case "/url":
				return tag.Length + 2;
		}
		if (tag.StartsWith("url=")) return tag.Length + 2;
		if ((tag.Length == 6 || tag.Length == 8 || tag.Length == 2) && IsHex(tag)) return tag.Length + 2;
		return 0;
	}

	static bool IsHex(string s)
	{
		foreach (char c in s)
			if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))) return false;
		return true;
	}

	/// <summary>The link open after the tags of a text, given the one open before it.</summary>
	internal static string UrlAfter(string raw, string url)
	{
		for (int i = 0; i < raw.Length; i++)
		{
			int n = SymbolLength(raw, i);
			if (n == 0) continue;
			string tag = raw.Substring(i + 1, n - 2);
			if (tag.StartsWith("url=")) url = tag.Substring(4);
			else if (tag == "/url") url = null;
			i += n - 1;
		}
		return url;
	}

	/// <summary>Width of one character: fontSize for CJK and full-width forms, half of it for the rest.</summary>
	public static float Advance(char c, int size)
	{
		return c >= '\u2E80' && !(c >= '\uFF61' && c <= '\uFFDC') ? size : size * 0.5f;
	}

	public static float MeasureLine(string raw, int size, int spacingX, bool encoding)
	{
		float w = 0f;
		int count = 0;
		for (int i = 0; i < raw.Length; i++)
		{
			int n = encoding ? SymbolLength(raw, i) : 0;
			if (n > 0) { i += n - 1; continue; }
			w += Advance(raw[i], size);
			count++;
		}
		if (count > 1) w += spacingX * (count - 1);
		return w;
	}

	public static float TextHeight(int lines, int size, int spacingY)
	{
		return lines == 0 ? 0f : lines * size + (lines - 1) * spacingY;
	}

	/// <summary>Breaks text into lines at '\n' and, when maxWidth > 0, where a line would grow wider (between words, or anywhere in CJK text).</summary>
	public static void WrapText(string text, int size, int spacingX, float maxWidth, bool encoding, List<string> lines)
	{
		if (string.IsNullOrEmpty(text)) return;
		string[] paragraphs = text.Split('\n');
		StringBuilder sb = new StringBuilder();
		foreach (string par in paragraphs)
		{
			sb.Length = 0;
			float w = 0f;
			int visible = 0;
			int lastSpace = -1;
			for (int i = 0; i < par.Length; i++)
			{
				int n = encoding ? SymbolLength(par, i) : 0;
				if (n > 0)
				{
					sb.Append(par, i, n);
					i += n - 1;
					continue;
				}
				char c = par[i];
				if (c == '\r') continue;
				float adv = Advance(c, size) + (visible > 0 ? spacingX : 0);
				if (maxWidth > 0f && visible > 0 && w + adv > maxWidth)
				{
					if (c == ' ')
					{
						lines.Add(sb.ToString());
						sb.Length = 0; w = 0f; visible = 0; lastSpace = -1;
						continue;
					}
					if (lastSpace >= 0 && c < '\u2E80')
					{
						string rest = sb.ToString(lastSpace + 1, sb.Length - lastSpace - 1);
						lines.Add(sb.ToString(0, lastSpace));
						sb.Length = 0;
						sb.Append(rest);
					}
					else
					{
						lines.Add(sb.ToString());
						sb.Length = 0;
					}
					lastSpace = -1;
					w = MeasureLine(sb.ToString(), size, spacingX, encoding);
					visible = CountVisible(sb.ToString(), encoding);
					adv = Advance(c, size) + (visible > 0 ? spacingX : 0);
				}
				if (c == ' ') lastSpace = sb.Length;
				sb.Append(c);
				w += adv;
				visible++;
			}
			lines.Add(sb.ToString());
		}
	}

	static int CountVisible(string raw, bool encoding)
	{
		int count = 0;
		for (int i = 0; i < raw.Length; i++)
		{
			int n = encoding ? SymbolLength(raw, i) : 0;
			if (n > 0) { i += n - 1; continue; }
			count++;
		}
		return count;
	}
}
