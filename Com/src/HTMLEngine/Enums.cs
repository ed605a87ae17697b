/*
 * Shared delegates and enums for the HTML engine: log levels numbered 0 to 3, text effects,
 * alignments, and two [Flags] enums whose power-of-two members combine bitwise.
 */
using System;

namespace HTMLEngine
{
	internal delegate void ObjectPoolHandler(PoolableObject obj);

	public enum HtLogLevel
	{
		Debug,
		Info,
		Warning = 2,
		Error = 3
	}
}
namespace HTMLEngine.Core
{
	internal delegate bool ReaderDelegate(Reader reader);

	public enum DrawTextEffect
	{
		None,
		Shadow,
		Outline
	}

	[Flags]
	internal enum FontStyle
	{
		/// <summary>
		/// Zero means no style bits are set, so Bold | Italic gives 3.
		/// </summary>
		Normal = 0,
		Bold = 1,
		Italic = 2,
		Underline = 4,
		Strike = 8
	}

	[Flags]
	internal enum DrawTextDeco
	{
		None = 0,
		Underline = 1,
		Strike = 2
	}

	internal enum TextAlign
	{
		Left,
		Right,
		Center,
		Justify
	}

	internal enum VertAlign
	{
		Top,
		Middle,
		Bottom
	}
}
