/*
 * Holds twelve font description fields, all kept as unparsed strings, with no behavior.
 */
namespace NordeRix
{
	public struct Info
	{
		public string Face;
		public string Size;
		public string Bold;
		public string Italic;
		public string Charset;
		public string Unicode;
		public string StretchH;
		public string Smooth;
		public string AA;
		public string Padding;
		public string Spacing;
		public string Outline;
	}
}
