// Part of the NGUI replacement: stands in for NGUI's NGUIText (the text layout state that
// UILabel.UpdateNGUIText fills in, wrapping and measuring). Fonts are art, so a fixed-width
// measure is used: narrow characters are half the font size wide, CJK/Hangul/full-width ones a
// whole font size.
using System;
using System.Text;
using UnityEngine;

public static class NGUIText
{
	public static int fontSize = 16;
	public static float fontScale = 1f;
	public static float spacingX = 0f;
	public static float spacingY = 0f;
	public static int maxLines = 0;
	public static int rectWidth = 1000000;
	public static int rectHeight = 1000000;
	public static bool encoding = true;
	public static float finalLineHeight = 16f;

	/// <summary>Recomputes the derived values after the fields above were set.</summary>
	public static void Update()
	{
		finalLineHeight = fontSize * fontScale + spacingY;
	}

	public static bool IsWide(char ch)
	{
		return ch >= 0x1100 && (ch <= 0x115F || (ch >= 0x2E80 && ch <= 0xA4CF) || (ch >= 0xAC00 && ch <= 0xD7A3)
			|| (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFE30 && ch <= 0xFE4F) || (ch >= 0xFF00 && ch <= 0xFF60) || (ch >= 0xFFE0 && ch <= 0xFFE6));
	}

	public static float GetGlyphWidth(char ch)
	{
		if (ch == '\n' || ch == '\r') return 0f;
		return (IsWide(ch) ? fontSize : Mathf.Ceil(fontSize * 0.5f)) * fontScale + spacingX;
	}

	/// <summary>Length of the encoding symbol ([ff0000], [-], [b], [url=..] ...) at index, or 0.</summary>
	public static int ParseSymbol(string text, int index)
	{
		if (!encoding || text == null || index >= text.Length || text[index] != '[') return 0;
		int close = text.IndexOf(']', index);
		if (close < 0) return 0;
		string sym = text.Substring(index + 1, close - index - 1);
		int len = close - index + 1;
		switch (sym)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
			case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": case "/url":
				return len;
		}
		if (sym.StartsWith("url=")) return len;
		if (sym.Length == 6 || sym.Length == 8)
		{
			foreach (char c in sym) if (!Uri.IsHexDigit(c)) return 0;
			return len;
		}
		return 0;
	}

	/// <summary>Printed size of the text with the current settings: widest line by line count.</summary>
	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float maxW = 0f, w = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; )
		{
			int n = ParseSymbol(text, i);
			if (n > 0) { i += n; continue; }
			char ch = text[i++];
			if (ch == '\n') { maxW = Mathf.Max(maxW, w); w = 0f; ++lines; continue; }
			w += GetGlyphWidth(ch);
		}
		maxW = Mathf.Max(maxW, w);
		if (maxW > 0f) maxW -= spacingX;
		return new Vector2(maxW, lines * (fontSize * fontScale) + (lines - 1) * spacingY);
	}

	public static bool WrapText(string text, out string finalText) { return WrapText(text, out finalText, false); }

	/// <summary>Breaks the text into lines no wider than rectWidth (at spaces where it can) and
	/// keeps as many lines as maxLines and rectHeight allow. False when something was cut off.</summary>
	public static bool WrapText(string text, out string finalText, bool keepCharCount)
	{
		if (string.IsNullOrEmpty(text)) { finalText = ""; return true; }
		Update();
		int allowed = Mathf.Max(1, Mathf.FloorToInt((rectHeight + spacingY) / Mathf.Max(1f, finalLineHeight)));
		if (maxLines > 0) allowed = Mathf.Min(allowed, maxLines);
		float limit = Mathf.Max(rectWidth, 1);

		StringBuilder sb = new StringBuilder(text.Length + 8);
		int lines = 1;
		float w = 0f;
		int lineStart = 0;      // index in sb of the current line
		int lastSpace = -1;     // index in sb of the last space of the current line
		bool fits = true;
		for (int i = 0; i < text.Length; )
		{
			int n = ParseSymbol(text, i);
			if (n > 0) { sb.Append(text, i, n); i += n; continue; }
			char ch = text[i];
			if (ch == '\n')
			{
				if (lines >= allowed) { fits = false; break; }
				sb.Append('\n'); ++i; ++lines; w = 0f; lineStart = sb.Length; lastSpace = -1;
				continue;
			}
			float cw = GetGlyphWidth(ch);
			if (w + cw - spacingX > limit && sb.Length > lineStart)
			{
				if (lines >= allowed) { fits = false; break; }
				if (ch == ' ' && !keepCharCount) { ++i; }
				else if (lastSpace > lineStart && !IsWide(ch))
				{
					// Break at the last space: the word moves to the next line.
					sb[lastSpace] = '\n';
					lineStart = lastSpace + 1;
					++lines; lastSpace = -1;
					w = MeasureRaw(sb, lineStart);
					continue;
				}
				sb.Append('\n');
				++lines; lineStart = sb.Length; lastSpace = -1; w = 0f;
				if (ch == ' ' && !keepCharCount) continue;
			}
			if (ch == ' ') lastSpace = sb.Length;
			sb.Append(ch); ++i; w += cw;
		}
		finalText = sb.ToString();
		return fits;
	}

	static float MeasureRaw(StringBuilder sb, int start)
	{
		float w = 0f;
		string s = sb.ToString(start, sb.Length - start);
		for (int i = 0; i < s.Length; )
		{
			int n = ParseSymbol(s, i);
			if (n > 0) { i += n; continue; }
			w += GetGlyphWidth(s[i++]);
		}
		return w;
	}
}
