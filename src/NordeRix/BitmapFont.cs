/*
 * Renders text from a bitmap font. A Font description, parsed here from an XML font file or passed
 * in, maps each character to a rectangle on one texture plus offsets and an advance. MeasureString
 * sums the advances of known characters and reports a height of one line. The DrawString overloads
 * walk the string the same way, drawing each glyph's rectangle at the pen position plus its
 * offsets. Characters missing from the map are skipped in both measuring and drawing.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.Xml.Linq;
using System.Xml;

using Blobs;

namespace NordeRix
{
	public class BitmapFont
	{
		private Font font;

		private Texture2D fontTexture;

		public int LineSpacing 
		{ 
			get
			{
				// Line height from the font's common block; Textbox uses it as the distance
				// between lines.
				return font.common.LineHeight;
			}
		}

		public Vector2 MeasureString(string text)
		{
			Vector2 size = new Vector2 (0, 0);

			foreach (char c in text) 
			{
				Char theChar;
				
				if (font.characterMap.TryGetValue (c, out theChar)) 
				{
					// Advances are summed unscaled, so the width matches drawn text at scale 1.
					// Three glyphs with an advance of 10 each measure 30.
					size.X += theChar.XAdvance;
				}
			}

			// Height stays at one line even when the text contains newlines.
			size.Y = font.common.LineHeight;
			
			return size;
		}

		/// <summary>
		/// Takes a ready-made Font and only loads the glyph texture.
		/// </summary>
		public BitmapFont(Font font, string textureFile, ContentManager content)
		{
			this.font = font;

			fontTexture = content.Load<Texture2D>(textureFile);
		}
		
		public BitmapFont (string xmlFile, string textureFile, ContentManager content)
		{
			// The XML path is combined with the content root and then prefixed with /Application/.
			// The file is read straight from disk with File.ReadAllText rather than through the
			// ContentManager.
			string xmlFilePath = Path.Combine(content.RootDirectory, xmlFile);

			//load xml file in
			ProcressXML("/Application/" + xmlFilePath);

			//MonoGame texture loading
			fontTexture = content.Load<Texture2D>(textureFile);
		}

		/*
		 * Draws text to the screen
		 * 
		 * @param FontBatch - Instance of SpriteBatch
		 * @param text - String of text to draw
		 * @param pos
		 * @param scale
		 * @param color - Colour to tint by
		 */
		public void DrawString(SpriteBatch batch, string text, Vector2 pos, float scale, Color color, Vector2 orgin)
		{
			// orgin is passed to every glyph's Draw, so each glyph is shifted relative to its own
			// position, not the string's start.
			float x = pos.X;
			float y = pos.Y;

			foreach (char c in text)
			{
				Char theChar;

				if (font.characterMap.TryGetValue(c, out theChar))
				{					
					Rectangle theCharRect;
					Vector2 position;

					theCharRect = new Rectangle(theChar.X, theChar.Y,
							theChar.Width,
							theChar.Height);
					
					// The offsets place the glyph relative to the pen position and the line top,
					// and they are not multiplied by scale.
					position = new Vector2(
							x + theChar.XOffset,
							y + theChar.YOffset);

					batch.Draw(fontTexture, position, theCharRect, color, 0, orgin, scale, SpriteEffects.None, 0);
						
					// The pen moves by the scaled advance, so the glyph spacing grows with scale.
					x += theChar.XAdvance * scale;
				}
			}
		}

		/*
		 * Draws text to the screen
		 * 
		 * @param FontBatch - Instance of SpriteBatch
		 * @param text - String of text to draw
		 * @param pos
		 * @param scale
		 * @param color - Colour to tint by
		 */
		public void DrawString(SpriteBatch batch, string text, Vector2 pos, float scale, Color color)
		{
			float x = pos.X;
			float y = pos.Y;

			foreach (char c in text)
			{
				Char theChar;

				if (font.characterMap.TryGetValue(c, out theChar))
				{
					Rectangle theCharRect;
					Vector2 position;
					//load up sprites
					theCharRect = new Rectangle(theChar.X, theChar.Y,
							theChar.Width,
							theChar.Height);

					position = new Vector2(
							x + theChar.XOffset,
							y + theChar.YOffset);
					
					// When no texture is loaded, this overload skips drawing but still advances
					// the pen.
					if(fontTexture != null)
					{
						batch.Draw(fontTexture, position, theCharRect, color, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
					}

					x += theChar.XAdvance * scale;
				}
			}
		}

		private void ProcressXML(string xmlFile)
		{
			font = new Font();
			
			string xmlString = File.ReadAllText(xmlFile);
			
			XmlDocument fontXML = new XmlDocument();
			// A null resolver stops the XmlDocument from fetching external resources such as DTDs.
			fontXML.XmlResolver = null;
			fontXML.LoadXml(xmlString);

			// Parses font information
			XmlNodeList infoNodes = fontXML.SelectNodes("/font/info");
			// Attributes are kept as strings. If several info nodes exist, the last one wins, and
			// a missing attribute throws on .Value.
			font.info = default(Info);
			foreach (XmlNode node in infoNodes)	
			{
				font.info.Face = node.Attributes["face"].Value;
				font.info.Size = node.Attributes["size"].Value;
				font.info.Bold = node.Attributes["bold"].Value;
				font.info.Italic = node.Attributes["italic"].Value;
				font.info.Charset = node.Attributes["charset"].Value;
				font.info.Unicode = node.Attributes["unicode"].Value;
				font.info.StretchH = node.Attributes["stretchH"].Value;
				font.info.Smooth = node.Attributes["smooth"].Value;
				font.info.AA = node.Attributes["aa"].Value;
				font.info.Padding = node.Attributes["padding"].Value;
				font.info.Spacing = node.Attributes["spacing"].Value;
				font.info.Outline = node.Attributes["outline"].Value;
			}

			// Parses common information
			XmlNodeList commonNodes = fontXML.SelectNodes("/font/common");
			font.common = default(Common);
			foreach (XmlNode node in commonNodes)	
			{
				// Numeric fields go through Convert.ToInt32, which throws FormatException on
				// non-numeric text.
				font.common.LineHeight = Convert.ToInt32(node.Attributes["lineHeight"].Value);
				font.common.Base = Convert.ToInt32(node.Attributes["base"].Value);
				font.common.ScaleW = Convert.ToInt32(node.Attributes["scaleW"].Value);
				font.common.ScaleH = Convert.ToInt32(node.Attributes["scaleH"].Value);
				font.common.Pages = Convert.ToInt32(node.Attributes["pages"].Value);
				font.common.Packed = Convert.ToInt32(node.Attributes["packed"].Value);
				font.common.AlphaChnl = Convert.ToInt32(node.Attributes["alphaChnl"].Value);
				font.common.RedChnl = Convert.ToInt32(node.Attributes["redChnl"].Value);
				font.common.GreenChnl = Convert.ToInt32(node.Attributes["greenChnl"].Value);
				font.common.BlueChnl = Convert.ToInt32(node.Attributes["blueChnl"].Value);
			}

			// Parses page information
			XmlNodeList pageNodes = fontXML.SelectNodes("/font/pages/page");
			font.pageMap = new Dictionary<int, Page>();
			foreach (XmlNode node in pageNodes)	
			{
				int id = Convert.ToInt32(node.Attributes["id"].Value);
				string file = node.Attributes["file"].Value;	

				Page page = new Page(id, file);
				// Dictionary.Add throws ArgumentException on a duplicate page id.
				font.pageMap.Add(id, page);
			}

			// Parses characters
			XmlNodeList charNodes = fontXML.SelectNodes("/font/chars/char");
			font.characterMap = new Dictionary<char, Char>();
			foreach (XmlNode node in charNodes)	
			{
				Char newChar = default(Char);

				newChar.ID = Convert.ToInt32(node.Attributes["id"].Value);
				newChar.X = Convert.ToInt32(node.Attributes["x"].Value);
				newChar.Y = Convert.ToInt32(node.Attributes["y"].Value);
				newChar.Width = Convert.ToInt32(node.Attributes["width"].Value);
				newChar.Height = Convert.ToInt32(node.Attributes["height"].Value);
				newChar.XOffset = Convert.ToInt32(node.Attributes["xoffset"].Value);
				newChar.YOffset = Convert.ToInt32(node.Attributes["yoffset"].Value);
				newChar.XAdvance = Convert.ToInt32(node.Attributes["xadvance"].Value);
				newChar.Page = Convert.ToInt32(node.Attributes["page"].Value);
				newChar.Chnl = Convert.ToInt32(node.Attributes["chnl"].Value);
					
				// The numeric id becomes the lookup key as a UTF-16 char, so id 65 keys 'A'. A
				// duplicate id makes Add throw.
				char charID = (char)newChar.ID;

				font.characterMap.Add(charID, newChar);
			}
		}
	}
}
