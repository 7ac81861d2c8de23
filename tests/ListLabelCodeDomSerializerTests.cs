/*
 * Checks the source text produced by ListLabelCodeDomSerializer.Serialize with substring matches,
 * in C# by default and in VB once Provider is set.
 */
using evrilix.Reporting.Dom;
using Microsoft.VisualBasic;
using Xunit;

namespace evrilix.Reporting.Tests
{
	public class ListLabelCodeDomSerializerTests
	{
		[Fact]
		public void SerializesAProjectToCSharp()
		{
			var project = new TestProject { Title = "Sales" };
			// Header is get-only, so no assignment of it is expected, only of its Name through the
			// nested path project.Header.
			project.Header.Name = "Top";
			project.Items.Add(new TestItem { Name = "First" });
			project.Items.Add(new TestItem { Name = "Second" });

			var code = (string)new ListLabelCodeDomSerializer().Serialize(null, project);

			Assert.Contains("public static void Generate(evrilix.Reporting.Tests.TestProject project)", code);
			Assert.Contains("project.Title = \"Sales\";", code);
			Assert.Contains("project.Header.Name = \"Top\";", code);
			// The collection path project.Items has its dot replaced and the index appended, which
			// gives project_Items_0.
			Assert.Contains("evrilix.Reporting.Tests.TestItem project_Items_0 = new evrilix.Reporting.Tests.TestItem();", code);
			Assert.Contains("project.Items.Add(project_Items_0);", code);
			Assert.Contains("project_Items_1.Name = \"Second\";", code);
			Assert.Contains("project.Items.Add(project_Items_1);", code);
		}

		[Fact]
		public void SerializesACollectionToTheProvidersLanguage()
		{
			var items = new DomCollectionBase<TestItem> { new TestItem { Name = "First" }, new TestItem { Name = "Second" } };

			// With a collection as the root, the parameter is expected to be named item, so the
			// locals become item_0 and item_1.
			var code = (string)new ListLabelCodeDomSerializer { Provider = new VBCodeProvider() }.Serialize(null, items);

			Assert.Contains("Public Shared Sub Generate(ByVal item As", code);
			Assert.Contains("item.Add(item_0)", code);
			Assert.Contains("item.Add(item_1)", code);
			Assert.Contains("item_1.Name = \"Second\"", code);
		}
	}
}
