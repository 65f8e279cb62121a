/*
 * Serializable value structs that hold a page's width and height and its four margins as floats.
 */
using System;
namespace EvneZo.Templates
{
	[Serializable()]
	public struct PageSizeDto
	{
		public float Width;
		public float Height;
	}

	[Serializable()]
	public struct PageMarginsDto
	{
		public float Left;
		public float Right;
		public float Top;
		public float Bottom;
	}
}
