using evrilix.Reporting.Dom;

namespace evrilix.Reporting.Tests
{
	/// <summary>
	/// A report project of the tests' own: a string property, a nested item and a collection of items.
	/// </summary>
	public class TestProject : ProjectBase
	{
		public string Title { get; set; }

		public TestItem Header { get; } = new TestItem();

		public DomCollectionBase<TestItem> Items { get; } = new DomCollectionBase<TestItem>();
	}
}
