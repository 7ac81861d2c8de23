using System;
using System.IO;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Text;
using evrilix.Reporting.Dom;

namespace evrilix.Reporting
{
	/// <summary>
	/// Provides support for serializing ListLabel objects to CodeDom.
	/// </summary>
	public class ListLabelCodeDomSerializer : CodeDomSerializer
	{
		private CodeDomProvider _Provider;
		/// <summary>
		/// Gets or sets the CodeDom code generator to use.
		/// </summary>
		/// <value>The provider.</value>
		public CodeDomProvider Provider
		{
			get => _Provider;
			set => _Provider = value;
		}
		internal object Serialize(object value)
		{
			CodeCompileUnit ccu = new CodeCompileUnit();
			StringBuilder sb = new StringBuilder();
			using (StringWriter sw = new StringWriter(sb))
			{
				CodeNamespace nspace = new CodeNamespace("ListLabelCodeDomSample");

				ccu.Namespaces.Add(nspace);
				CodeTypeDeclaration codeClass = new CodeTypeDeclaration("ListLabelProject");
				codeClass.TypeAttributes = TypeAttributes.Public;
				nspace.Types.Add(codeClass);

				CodeMemberMethod codeMethod = new CodeMemberMethod();
				codeMethod.Name = "Generate";
				// The parameter's type is the full runtime type name, and its name matches the
				// variable name passed to GenerateCode below, so the generated body refers to the
				// declared parameter.
				codeMethod.Parameters.Add(new CodeParameterDeclarationExpression(value.GetType().ToString(), value is ProjectBase ? "project" : "item"));
				codeMethod.Attributes = MemberAttributes.Public | MemberAttributes.Static;
				if (value is ProjectBase)
					(value as ProjectBase).GenerateCode(codeMethod, "project");
				else if (value is DomItem)
					(value as DomItem).GenerateCode(codeMethod, "item");
				else if (value.GetType().InheritsOrImplements(typeof(DomCollectionBase<>)))
					(value as dynamic).GenerateCode(codeMethod, "item");

				codeClass.Members.Add(codeMethod);

				// With no provider set, C# is created once and kept for later calls.
				if (_Provider == null)
					_Provider = CodeDomProvider.CreateProvider("C#");

				CodeGeneratorOptions codeOptions = new CodeGeneratorOptions();
				codeOptions.BracingStyle = "C";
				codeOptions.BlankLinesBetweenMembers = true;
				_Provider.GenerateCodeFromNamespace(nspace, sw, codeOptions);
				// The generated imports name the namespace as plain Dom, so the text is rewritten
				// with the full namespace, using the keyword of the language that produced it.
				if (_Provider.FileExtension == "cs")
					sb.Replace("using Dom", "using evrilix.Reporting.Dom");
				else
					sb.Replace("Imports Dom", "Imports evrilix.Reporting.Dom");

				return sb.ToString();
			}
		}


		/// <summary>
		/// Serializes the specified value to a CodeDom object.
		/// </summary>
		/// <param name="value">The <see cref="T:System.Object"/> to serialize.</param>
		/// <param name="manager">The manager.</param>
		/// <returns>
		/// A CodeDom object representing the serialized value.
		/// </returns>
		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			return Serialize(value);
		}
	}
}
