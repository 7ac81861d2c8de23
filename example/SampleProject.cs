using evrilix.Reporting.Dom;

namespace evrilix.Reporting.Example
{
	/// <summary>
	/// A report project of the example's own, with a title and a collection of items.
	/// </summary>
	public class SampleProject : ProjectBase
	{
		public string Title { get; set; }

		public DomCollectionBase<SampleItem> Items { get; } = new DomCollectionBase<SampleItem>();
	}
}
