using evrilix.Reporting.Dom;

namespace evrilix.Reporting.Tests
{
	/// <summary>
	/// A report item of the tests' own, with one string property.
	/// </summary>
	public class TestItem : DomItem
	{
		public string Name { get; set; }
	}
}
