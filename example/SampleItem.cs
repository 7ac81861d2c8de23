using evrilix.Reporting.Dom;

namespace evrilix.Reporting.Example
{
	/// <summary>
	/// A report item of the example's own.
	/// </summary>
	public class SampleItem : DomItem
	{
		public string Name { get; set; }

		public int Width { get; set; }
	}
}
