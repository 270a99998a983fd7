/*
 * Holds the deserialized form of a bitmap font's XML description. XmlSerializer maps the <font>
 * root's info and common elements, and its lists of pages, chars and kernings, onto these
 * properties through the attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
namespace NordeRix
{
	/// <summary>
	/// Root-element of the entire parsed and deserialized xml structure.
	/// </summary>
	[Serializable()]
	[XmlRoot("font")]
	 public class FontFile
	{
		private Info info;
		[XmlElement("info")]
		public Info Info
		{
			get { return this.info; }
			set { this.info = value; }
		}
		
		private Common common;
		[XmlElement("common")]
		public Common Common
		{
			get { return this.common; }
			set { this.common = value; }
		}
		
		private List <Page> pages;
		/// <summary>
		/// XmlArray with XmlArrayItem means the list is read from a &lt;pages&gt; wrapper element
		/// with one &lt;page&gt; child per item; chars and kernings follow the same pattern.
		/// </summary>
		[XmlArray("pages")]
		[XmlArrayItem("page")]
		public List <Page> Pages
		{
			get { return this.pages; }
			set { this.pages = value; }
		}
		

		private List <Char> chars;
		[XmlArray("chars")]
		[XmlArrayItem("char")]
		public List <Char> Chars
		{
			get { return this.chars; }
			set { this.chars = value; }
		}
		
		private List <FontKerning> kernings;
		[XmlArray("kernings")]
		[XmlArrayItem("kerning")]
		public List <FontKerning> Kernings
		{
			get { return this.kernings; }
			set { this.kernings = value; }
		}
		
    }

	
}
