using System.CodeDom;
using System.Reflection;

namespace evrilix.Reporting.Dom
{
	/// <summary>
	/// The base of every object of the report DOM.
	/// </summary>
	public class DomItem
	{
		/// <summary>
		/// Adds to <paramref name="method"/> the statements that rebuild this item under <paramref name="variableName"/>:
		/// nested items and collections generate their own, and writable string or primitive properties are assigned.
		/// </summary>
		internal void GenerateCode(CodeMemberMethod method, string variableName)
		{
			foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = property.GetValue(this);
				string propertyName = variableName + "." + property.Name;
				if (value is DomItem)
					(value as DomItem).GenerateCode(method, propertyName);
				else if (value != null && value.GetType().InheritsOrImplements(typeof(DomCollectionBase<>)))
					(value as dynamic).GenerateCode(method, propertyName);
				else if (property.CanWrite && (value is string || (value != null && value.GetType().IsPrimitive)))
					method.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression(propertyName), new CodePrimitiveExpression(value)));
			}
		}
	}
}
