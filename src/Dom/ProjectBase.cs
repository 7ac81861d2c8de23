namespace evrilix.Reporting.Dom
{
	/// <summary>
	/// The root of a report project's DOM.
	/// </summary>
	public class ProjectBase : DomItem
	{
	}
}
