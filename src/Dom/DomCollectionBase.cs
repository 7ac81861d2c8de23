using System.CodeDom;
using System.Collections.ObjectModel;

namespace evrilix.Reporting.Dom
{
	/// <summary>
	/// A collection of report DOM items.
	/// </summary>
	public class DomCollectionBase<T> : Collection<T> where T : DomItem
	{
		/// <summary>
		/// Adds to <paramref name="method"/>, for each item in order, a new local of the item's type, its addition
		/// to <paramref name="variableName"/> and the statements that rebuild the item on that local.
		/// </summary>
		internal void GenerateCode(CodeMemberMethod method, string variableName)
		{
			for (int i = 0; i < Count; i++)
			{
				// Named after the collection's path and the index, so nested collections keep names unique.
				string local = variableName.Replace('.', '_') + "_" + i;
				method.Statements.Add(new CodeVariableDeclarationStatement(this[i].GetType(), local, new CodeObjectCreateExpression(this[i].GetType())));
				method.Statements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(variableName), "Add", new CodeVariableReferenceExpression(local)));
				this[i].GenerateCode(method, local);
			}
		}
	}
}
