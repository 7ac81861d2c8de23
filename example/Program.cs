using System;
using Microsoft.VisualBasic;

namespace evrilix.Reporting.Example
{
	/// <summary>
	/// Builds a small report DOM, turns it into C# and VB source and prints both from an LRU cache.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			var project = new SampleProject { Title = "Monthly sales" };
			project.Items.Add(new SampleItem { Name = "Region", Width = 40 });
			project.Items.Add(new SampleItem { Name = "Total", Width = 25 });

			var cache = new LRUCache<string, string>(2);
			var serializer = new ListLabelCodeDomSerializer();
			cache.Set("C#", (string)serializer.Serialize(null, project));
			serializer.Provider = new VBCodeProvider();
			cache.Set("VB", (string)serializer.Serialize(null, project));

			foreach (var language in new[] { "C#", "VB" })
			{
				cache.TryGetValue(language, out var code);
				Console.WriteLine("// " + language);
				Console.WriteLine(code);
			}
		}
	}
}
