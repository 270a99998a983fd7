/*
 * Holds an integer ID paired with a file string as a plain value type.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NordeRix
{
	public struct Page
	{
		public int ID;
		public string File;
		
		/// <summary>
		/// Stores both arguments unchecked, so a null file string stays null.
		/// </summary>
		public Page(int pageID, string pageFile)
		{
			ID = pageID;
			File = pageFile;
        }
	}
}
