/*
 * Builds, entirely in its constructor, a fixed description of one bitmap font at size 28: header
 * values go into info and common, the one texture page goes into pageMap, and the glyph table goes
 * into characterMap keyed by character. No file is opened here, and the page image is only named
 * by its file name. Two local lists are built first and then copied into the dictionaries, so the
 * dictionaries are the lasting result. Every lookup by page ID or by character depends on the keys
 * added in those two loops.
 */
using System;
using System.Collections.Generic;

namespace NordeRix
{
	/// <summary>
	/// The class declares no members of its own. info, common, pageMap and characterMap are not
	/// declared here, so they are members inherited from Font, and this subclass only fills them
	/// with one font's values.
	/// </summary>
	public class Pusab_28 : Font
	{
		/// <summary>
		/// All data lives in this constructor, so each new instance rebuilds the page list, the
		/// glyph list and both dictionaries from scratch. There is no static cache. Because C# runs
		/// the base constructor before this body, anything Font's constructor put in these four
		/// members is replaced by the assignments below.
		/// </summary>
		public Pusab_28()
		{
			// A fresh Info object is assigned rather than an existing one being edited. Every
			// value set below is a string, even the numeric ones, so any code that needs a number
			// from info has to parse it. Size "28" is a string here, while common.LineHeight
			// further down is the integer 27.
			info = new Info();
			
			// The face name and the size together match the class name. Renaming the class does
			// not change these values, so keep the two in step by hand.
			info.Face = "Pusab";
			info.Size = "28";
			info.Bold = "0";
			info.Italic = "0";
			// Charset is left as an empty string while Unicode is set to "1". Nothing in this
			// constructor reads either value back.
			info.Charset = "";
			info.Unicode = "1";
			info.StretchH = "100";
			info.Smooth = "1";
			info.AA = "1";
			// Padding holds four comma-separated values and Spacing holds two, all packed into one
			// string each. A reader must split on commas to use them. With Padding all zero, glyph
			// rectangles in the table below carry no extra border.
			info.Padding = "0,0,0,0";
			// The glyph rectangles in the table keep exactly this one-pixel gap between
			// neighbours. For example, '}' (125) starts at X = 8 right after '{' (123) ends at X =
			// 6. Likewise ')' (41) spans X 16–22 and '(' (40) starts at X = 24. Any hand-edited
			// rectangle should keep that gap.
			info.Spacing = "1,1";
			info.Outline = "0";

			// Unlike info, common holds integers, so these values can be used without parsing. As
			// with info, a new object replaces whatever the base constructor left.
			common = new Common();
			
			// LineHeight and Base bound the glyph table vertically. Most capitals and digits have
			// YOffset 4 and Height 17, which gives 4 + 17 = 21, equal to Base. Lowercase letters
			// like 'a' have YOffset 6 and Height 16, reaching 22, and the space has YOffset 26 and
			// Height 1, reaching 27, equal to LineHeight.
			common.LineHeight = 27;
			common.Base = 21;
			// ScaleW and ScaleH give the page size that every glyph rectangle must fit inside. The
			// right-most entries show the limit: the space starts at X = 252 with Width 3 and ends
			// at column 254, and '|' (124) starts at X = 251 with Width 4, also ending at 254.
			// Both are inside 256.
			common.ScaleW = 256;
			common.ScaleH = 256;
			// Pages must match the number of entries added to pageMap below, which is one here. If
			// a second texture is added, this count, the page list and the Page field of the
			// glyphs that use it all have to change together.
			common.Pages = 1;
			common.Packed = 0;
			// These four channel values and Packed are stored as given. No code in this class
			// reads them, and the per-glyph Chnl field in the table is set separately for each
			// entry.
			common.AlphaChnl = 1;
			common.RedChnl = 0;
			common.GreenChnl = 0;
			common.BlueChnl = 0;

			// The page list is a local used only to fill pageMap. It has one entry, whose ID 0 is
			// the value every glyph's Page field refers to. File is a bare file name with no
			// directory, so resolving it to an actual image is up to the code that reads pageMap.
			var _PageList = new List<Page>
			{
				new Page() { ID = 0, File = "Pusab_28_0.png" },
			};
			
			// pageMap is keyed by page ID so a glyph's Page number can be turned into its Page
			// object with one lookup. With only ID 0 present, any glyph whose Page is not 0 would
			// have no matching key.
			pageMap = new Dictionary<int, Page>();
			
			// The loop copies pages in list order. Dictionary.Add throws ArgumentException on a
			// duplicate key, so two pages sharing an ID would make the constructor, and thus the
			// font, fail to build.
			foreach (Page p in _PageList)
			{
				pageMap.Add( p.ID, p );
			}

			// Each entry places one glyph: a Width × Height rectangle at (X, Y) on page Page,
			// drawn at XOffset/YOffset from the pen position, after which the pen moves by
			// XAdvance. For example, 'A' (65) covers X 44–61 and Y 106–122. Drawn at XOffset 1, it
			// spans pen columns 1–18, and the pen then advances 19. IDs cover 32–126, 161–172 and
			// 174–255, so 127–160 and 173 get no entry. Every entry uses Page 0 and Chnl 15, and
			// every glyph except the space has XOffset 1.
			var _CharList = new List<Char>
			{
				new Char() { ID = 32, X = 252, Y = 135, Width = 3, Height = 1, XOffset = 0, YOffset = 26, XAdvance = 12, Page = 0, Chnl = 15 },
				new Char() { ID = 33, X = 193, Y = 83, Width = 8, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 34, X = 69, Y = 193, Width = 9, Height = 7, XOffset = 1, YOffset = 1, XAdvance = 11, Page = 0, Chnl = 15 },
				new Char() { ID = 35, X = 0, Y = 193, Width = 17, Height = 9, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 36, X = 171, Y = 22, Width = 15, Height = 21, XOffset = 1, YOffset = 2, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 37, X = 123, Y = 44, Width = 20, Height = 19, XOffset = 1, YOffset = 3, XAdvance = 21, Page = 0, Chnl = 15 },
				new Char() { ID = 38, X = 189, Y = 102, Width = 17, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 39, X = 106, Y = 190, Width = 5, Height = 7, XOffset = 1, YOffset = 1, XAdvance = 5, Page = 0, Chnl = 15 },
				new Char() { ID = 40, X = 24, Y = 0, Width = 6, Height = 23, XOffset = 1, YOffset = 1, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 41, X = 16, Y = 0, Width = 7, Height = 23, XOffset = 1, YOffset = 1, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 42, X = 98, Y = 191, Width = 7, Height = 7, XOffset = 1, YOffset = 1, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 43, X = 115, Y = 174, Width = 11, Height = 12, XOffset = 1, YOffset = 8, XAdvance = 12, Page = 0, Chnl = 15 },
				new Char() { ID = 44, X = 33, Y = 193, Width = 6, Height = 8, XOffset = 1, YOffset = 16, XAdvance = 6, Page = 0, Chnl = 15 },
				new Char() { ID = 45, X = 147, Y = 187, Width = 9, Height = 4, XOffset = 1, YOffset = 12, XAdvance = 10, Page = 0, Chnl = 15 },
				new Char() { ID = 46, X = 124, Y = 187, Width = 4, Height = 5, XOffset = 1, YOffset = 17, XAdvance = 6, Page = 0, Chnl = 15 },
				new Char() { ID = 47, X = 174, Y = 83, Width = 9, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 10, Page = 0, Chnl = 15 },
				new Char() { ID = 48, X = 152, Y = 121, Width = 15, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 49, X = 107, Y = 140, Width = 12, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 13, Page = 0, Chnl = 15 },
				new Char() { ID = 50, X = 168, Y = 121, Width = 15, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 51, X = 200, Y = 120, Width = 15, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 52, X = 171, Y = 103, Width = 17, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 53, X = 216, Y = 120, Width = 15, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 54, X = 17, Y = 88, Width = 16, Height = 18, XOffset = 1, YOffset = 3, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 55, X = 136, Y = 121, Width = 15, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 56, X = 79, Y = 141, Width = 14, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 57, X = 0, Y = 88, Width = 16, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 58, X = 93, Y = 175, Width = 6, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 6, Page = 0, Chnl = 15 },
				new Char() { ID = 59, X = 226, Y = 83, Width = 6, Height = 18, XOffset = 1, YOffset = 6, XAdvance = 6, Page = 0, Chnl = 15 },
				new Char() { ID = 60, X = 149, Y = 173, Width = 10, Height = 12, XOffset = 1, YOffset = 8, XAdvance = 11, Page = 0, Chnl = 15 },
				new Char() { ID = 61, X = 89, Y = 191, Width = 8, Height = 7, XOffset = 1, YOffset = 10, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 62, X = 127, Y = 174, Width = 10, Height = 12, XOffset = 1, YOffset = 8, XAdvance = 11, Page = 0, Chnl = 15 },
				new Char() { ID = 63, X = 83, Y = 86, Width = 15, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 64, X = 23, Y = 46, Width = 19, Height = 20, XOffset = 1, YOffset = 2, XAdvance = 20, Page = 0, Chnl = 15 },
				new Char() { ID = 65, X = 44, Y = 106, Width = 18, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 19, Page = 0, Chnl = 15 },
				new Char() { ID = 66, X = 102, Y = 122, Width = 16, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 67, X = 207, Y = 102, Width = 17, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 68, X = 232, Y = 120, Width = 15, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 69, X = 0, Y = 143, Width = 15, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 70, X = 51, Y = 86, Width = 15, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 71, X = 0, Y = 125, Width = 16, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 72, X = 153, Y = 103, Width = 17, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 73, X = 154, Y = 139, Width = 8, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 74, X = 132, Y = 140, Width = 11, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 12, Page = 0, Chnl = 15 },
				new Char() { ID = 75, X = 117, Y = 104, Width = 17, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 76, X = 64, Y = 142, Width = 14, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 77, X = 233, Y = 83, Width = 19, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 19, Page = 0, Chnl = 15 },
				new Char() { ID = 78, X = 32, Y = 143, Width = 15, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 79, X = 81, Y = 105, Width = 17, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 80, X = 225, Y = 102, Width = 16, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 81, X = 144, Y = 44, Width = 17, Height = 19, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 82, X = 63, Y = 105, Width = 17, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 83, X = 34, Y = 87, Width = 16, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 84, X = 119, Y = 122, Width = 16, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 85, X = 85, Y = 123, Width = 16, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 86, X = 135, Y = 103, Width = 17, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 87, X = 25, Y = 107, Width = 18, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 20, Page = 0, Chnl = 15 },
				new Char() { ID = 88, X = 219, Y = 64, Width = 17, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 89, X = 237, Y = 64, Width = 17, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 90, X = 67, Y = 86, Width = 15, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 91, X = 67, Y = 0, Width = 8, Height = 22, XOffset = 1, YOffset = 1, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 92, X = 144, Y = 139, Width = 9, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 10, Page = 0, Chnl = 15 },
				new Char() { ID = 93, X = 76, Y = 0, Width = 7, Height = 22, XOffset = 1, YOffset = 2, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 94, X = 79, Y = 192, Width = 9, Height = 7, XOffset = 1, YOffset = 1, XAdvance = 10, Page = 0, Chnl = 15 },
				new Char() { ID = 95, X = 134, Y = 187, Width = 12, Height = 4, XOffset = 1, YOffset = 21, XAdvance = 12, Page = 0, Chnl = 15 },
				new Char() { ID = 96, X = 171, Y = 183, Width = 5, Height = 4, XOffset = 1, YOffset = 0, XAdvance = 6, Page = 0, Chnl = 15 },
				new Char() { ID = 97, X = 181, Y = 139, Width = 15, Height = 16, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 98, X = 224, Y = 154, Width = 14, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 99, X = 115, Y = 158, Width = 15, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 100, X = 28, Y = 177, Width = 13, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 101, X = 14, Y = 177, Width = 13, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 102, X = 42, Y = 177, Width = 13, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 103, X = 83, Y = 159, Width = 15, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 104, X = 131, Y = 158, Width = 15, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 105, X = 248, Y = 119, Width = 7, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 106, X = 83, Y = 175, Width = 9, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 10, Page = 0, Chnl = 15 },
				new Char() { ID = 107, X = 209, Y = 156, Width = 14, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 108, X = 70, Y = 176, Width = 12, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 13, Page = 0, Chnl = 15 },
				new Char() { ID = 109, X = 17, Y = 161, Width = 16, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 110, X = 0, Y = 177, Width = 13, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 111, X = 51, Y = 161, Width = 15, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 112, X = 194, Y = 156, Width = 14, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 113, X = 16, Y = 143, Width = 15, Height = 17, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 114, X = 67, Y = 160, Width = 15, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 115, X = 239, Y = 154, Width = 14, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 116, X = 100, Y = 175, Width = 14, Height = 14, XOffset = 1, YOffset = 7, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 117, X = 179, Y = 156, Width = 14, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 118, X = 147, Y = 157, Width = 15, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 119, X = 34, Y = 161, Width = 16, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 120, X = 197, Y = 139, Width = 15, Height = 16, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 121, X = 163, Y = 156, Width = 15, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 122, X = 56, Y = 177, Width = 13, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 123, X = 0, Y = 0, Width = 7, Height = 23, XOffset = 1, YOffset = 1, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 124, X = 251, Y = 0, Width = 4, Height = 21, XOffset = 1, YOffset = 2, XAdvance = 5, Page = 0, Chnl = 15 },
				new Char() { ID = 125, X = 8, Y = 0, Width = 7, Height = 23, XOffset = 1, YOffset = 1, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 126, X = 55, Y = 193, Width = 13, Height = 7, XOffset = 1, YOffset = 1, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 161, X = 184, Y = 83, Width = 8, Height = 18, XOffset = 1, YOffset = 6, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 162, X = 197, Y = 0, Width = 17, Height = 21, XOffset = 1, YOffset = 2, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 163, X = 68, Y = 123, Width = 16, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 164, X = 171, Y = 172, Width = 9, Height = 10, XOffset = 1, YOffset = 9, XAdvance = 10, Page = 0, Chnl = 15 },
				new Char() { ID = 165, X = 163, Y = 139, Width = 17, Height = 16, XOffset = 1, YOffset = 5, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 166, X = 18, Y = 46, Width = 4, Height = 21, XOffset = 1, YOffset = 2, XAdvance = 5, Page = 0, Chnl = 15 },
				new Char() { ID = 167, X = 199, Y = 64, Width = 19, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 20, Page = 0, Chnl = 15 },
				new Char() { ID = 168, X = 157, Y = 186, Width = 7, Height = 4, XOffset = 1, YOffset = 0, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 169, X = 34, Y = 125, Width = 16, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 170, X = 242, Y = 101, Width = 13, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 171, X = 0, Y = 161, Width = 16, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 172, X = 40, Y = 193, Width = 14, Height = 7, XOffset = 1, YOffset = 12, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 174, X = 17, Y = 125, Width = 16, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 175, X = 177, Y = 183, Width = 7, Height = 3, XOffset = 1, YOffset = 1, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 176, X = 118, Y = 187, Width = 5, Height = 6, XOffset = 1, YOffset = 2, XAdvance = 6, Page = 0, Chnl = 15 },
				new Char() { ID = 177, X = 120, Y = 140, Width = 11, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 12, Page = 0, Chnl = 15 },
				new Char() { ID = 178, X = 181, Y = 172, Width = 8, Height = 10, XOffset = 1, YOffset = 3, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 179, X = 18, Y = 193, Width = 7, Height = 9, XOffset = 1, YOffset = 4, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 180, X = 165, Y = 185, Width = 5, Height = 4, XOffset = 1, YOffset = 0, XAdvance = 6, Page = 0, Chnl = 15 },
				new Char() { ID = 181, X = 51, Y = 124, Width = 16, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 182, X = 48, Y = 143, Width = 15, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 183, X = 129, Y = 187, Width = 4, Height = 5, XOffset = 1, YOffset = 11, XAdvance = 6, Page = 0, Chnl = 15 },
				new Char() { ID = 184, X = 112, Y = 190, Width = 5, Height = 7, XOffset = 1, YOffset = 20, XAdvance = 6, Page = 0, Chnl = 15 },
				new Char() { ID = 185, X = 26, Y = 193, Width = 6, Height = 9, XOffset = 1, YOffset = 4, XAdvance = 7, Page = 0, Chnl = 15 },
				new Char() { ID = 186, X = 94, Y = 141, Width = 12, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 13, Page = 0, Chnl = 15 },
				new Char() { ID = 187, X = 235, Y = 138, Width = 16, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 188, X = 234, Y = 170, Width = 20, Height = 9, XOffset = 1, YOffset = 4, XAdvance = 21, Page = 0, Chnl = 15 },
				new Char() { ID = 189, X = 212, Y = 172, Width = 21, Height = 9, XOffset = 1, YOffset = 4, XAdvance = 21, Page = 0, Chnl = 15 },
				new Char() { ID = 190, X = 190, Y = 172, Width = 21, Height = 9, XOffset = 1, YOffset = 4, XAdvance = 22, Page = 0, Chnl = 15 },
				new Char() { ID = 191, X = 130, Y = 84, Width = 14, Height = 18, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 192, X = 160, Y = 0, Width = 18, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 19, Page = 0, Chnl = 15 },
				new Char() { ID = 193, X = 141, Y = 0, Width = 18, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 19, Page = 0, Chnl = 15 },
				new Char() { ID = 194, X = 103, Y = 0, Width = 18, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 19, Page = 0, Chnl = 15 },
				new Char() { ID = 195, X = 84, Y = 0, Width = 18, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 19, Page = 0, Chnl = 15 },
				new Char() { ID = 196, X = 233, Y = 0, Width = 17, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 19, Page = 0, Chnl = 15 },
				new Char() { ID = 197, X = 122, Y = 0, Width = 18, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 19, Page = 0, Chnl = 15 },
				new Char() { ID = 198, X = 0, Y = 107, Width = 24, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 25, Page = 0, Chnl = 15 },
				new Char() { ID = 199, X = 31, Y = 0, Width = 17, Height = 22, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 200, X = 155, Y = 22, Width = 15, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 201, X = 139, Y = 22, Width = 15, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 202, X = 187, Y = 22, Width = 15, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 203, X = 203, Y = 22, Width = 15, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 204, X = 235, Y = 22, Width = 8, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 205, X = 244, Y = 22, Width = 8, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 206, X = 9, Y = 46, Width = 8, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 207, X = 0, Y = 46, Width = 8, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 9, Page = 0, Chnl = 15 },
				new Char() { ID = 208, X = 99, Y = 104, Width = 17, Height = 17, XOffset = 1, YOffset = 4, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 209, X = 219, Y = 22, Width = 15, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 210, X = 36, Y = 23, Width = 17, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 211, X = 179, Y = 0, Width = 17, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 212, X = 215, Y = 0, Width = 17, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 213, X = 18, Y = 24, Width = 17, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 214, X = 0, Y = 24, Width = 17, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 215, X = 160, Y = 173, Width = 10, Height = 11, XOffset = 1, YOffset = 8, XAdvance = 11, Page = 0, Chnl = 15 },
				new Char() { ID = 216, X = 162, Y = 44, Width = 17, Height = 19, XOffset = 1, YOffset = 3, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 217, X = 88, Y = 22, Width = 16, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 218, X = 105, Y = 22, Width = 16, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 219, X = 71, Y = 23, Width = 16, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 220, X = 54, Y = 23, Width = 16, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 17, Page = 0, Chnl = 15 },
				new Char() { ID = 221, X = 49, Y = 0, Width = 17, Height = 22, XOffset = 1, YOffset = 0, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 222, X = 122, Y = 22, Width = 16, Height = 21, XOffset = 1, YOffset = 0, XAdvance = 18, Page = 0, Chnl = 15 },
				new Char() { ID = 223, X = 165, Y = 64, Width = 33, Height = 18, XOffset = 1, YOffset = 4, XAdvance = 34, Page = 0, Chnl = 15 },
				new Char() { ID = 224, X = 59, Y = 45, Width = 15, Height = 20, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 225, X = 75, Y = 45, Width = 15, Height = 20, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 226, X = 107, Y = 44, Width = 15, Height = 20, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 227, X = 91, Y = 44, Width = 15, Height = 20, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 228, X = 180, Y = 44, Width = 16, Height = 19, XOffset = 1, YOffset = 3, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 229, X = 32, Y = 67, Width = 15, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 230, X = 213, Y = 138, Width = 21, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 22, Page = 0, Chnl = 15 },
				new Char() { ID = 231, X = 43, Y = 45, Width = 15, Height = 20, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 232, X = 109, Y = 65, Width = 13, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 233, X = 123, Y = 64, Width = 13, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 234, X = 137, Y = 64, Width = 13, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 235, X = 160, Y = 84, Width = 13, Height = 18, XOffset = 1, YOffset = 3, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 236, X = 202, Y = 83, Width = 7, Height = 18, XOffset = 1, YOffset = 3, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 237, X = 210, Y = 83, Width = 7, Height = 18, XOffset = 1, YOffset = 3, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 238, X = 245, Y = 44, Width = 7, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 239, X = 218, Y = 83, Width = 7, Height = 18, XOffset = 1, YOffset = 3, XAdvance = 8, Page = 0, Chnl = 15 },
				new Char() { ID = 240, X = 99, Y = 159, Width = 15, Height = 15, XOffset = 1, YOffset = 6, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 241, X = 151, Y = 64, Width = 13, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 14, Page = 0, Chnl = 15 },
				new Char() { ID = 242, X = 229, Y = 44, Width = 15, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 243, X = 0, Y = 68, Width = 15, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 244, X = 16, Y = 68, Width = 15, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 245, X = 197, Y = 44, Width = 15, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 246, X = 99, Y = 85, Width = 15, Height = 18, XOffset = 1, YOffset = 3, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 247, X = 138, Y = 174, Width = 10, Height = 12, XOffset = 1, YOffset = 8, XAdvance = 11, Page = 0, Chnl = 15 },
				new Char() { ID = 248, X = 184, Y = 121, Width = 15, Height = 17, XOffset = 1, YOffset = 5, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 249, X = 64, Y = 66, Width = 14, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 250, X = 115, Y = 85, Width = 14, Height = 18, XOffset = 1, YOffset = 3, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 251, X = 79, Y = 66, Width = 14, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 252, X = 145, Y = 84, Width = 14, Height = 18, XOffset = 1, YOffset = 3, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 253, X = 48, Y = 66, Width = 15, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
				new Char() { ID = 254, X = 94, Y = 65, Width = 14, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 15, Page = 0, Chnl = 15 },
				new Char() { ID = 255, X = 213, Y = 44, Width = 15, Height = 19, XOffset = 1, YOffset = 2, XAdvance = 16, Page = 0, Chnl = 15 },
			};
			
			// characterMap is keyed by C# char, not by the integer ID, so lookups are made with
			// the character itself. Characters not listed in the table, such as 127–160 or 173,
			// have no key here. What happens when text contains them depends on the code reading
			// this map.
			characterMap = new Dictionary<char, Char>();
			
			// Entries are added in list order, and the list order has no effect on the result
			// except when keys collide. Dictionary.Add throws ArgumentException on a duplicate, so
			// listing the same ID twice makes the constructor fail instead of keeping either
			// entry.
			foreach (Char c in _CharList)
			{
				// The cast turns each numeric ID into the char with that code. Every ID in this
				// table is at most 255, so each one fits in a char unchanged. For example, ID 65
				// becomes the key 'A' and ID 233 becomes 'é'.
				characterMap.Add( (char)c.ID, c );
			}

		}
	}
}
