/*
 * Reads the parts of an XML language definition that hold lexical-state lists and trigger blocks,
 * using an XmlTextReader. Each reader method notes the current element's depth and reads one node
 * past it. It then loops while the reader is deeper than that, passes each child element to a
 * handler or reports it as invalid, and reads one more node after each child. Two lookup helpers
 * compare a state or token name with the static fields of the language's ID type. ResolveType
 * turns "TypeName, AssemblyName" text into a Type by searching the assemblies already loaded.
 */
using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

internal partial class DynamicLanguageXmlLoader
{
	/// <summary>
	/// Only the first LexicalState element is built into the supplied language; the parameter is
	/// cleared after that, so each later state gets null. Elements with any other name are reported
	/// with "LexicalState" as the expected name. If the collection is still empty afterwards,
	/// including when the element is self-closing, a missing-element report is raised.
	/// </summary>
	private void ReadLanguages(IDesignerHost designerHost, SyntaxLanguageCollection languages, XmlTextReader reader, string source, DynamicSyntaxLanguage language)
	{
		if (!reader.IsEmptyElement)
		{
			int depth = reader.Depth;
			reader.Read();
			while (!reader.EOF && reader.Depth > depth)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (reader.Name == "LexicalState")
					{
						languages.AddLanguage(this.ReadLanguage(designerHost, reader, source, language));
						language = null;
					}
					else
					{
						this.ReportInvalidElement(null, reader, "LexicalState");
					}
				}
				reader.Read();
			}
		}
		if (languages.Count == 0)
		{
			ReportMissingElement(null, reader, "LexicalState");
		}
	}

	/// <summary>
	/// Handles the children of a Triggers element, which may be AutoReplaceTrigger or
	/// KeyPressTrigger elements. A self-closing element has no children, so the method returns at
	/// once.
	/// </summary>
	private void ReadLanguageElement(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		if (reader.IsEmptyElement)
		{
			return;
		}
		int depth = reader.Depth;
		reader.Read();
		while (!reader.EOF && (reader.Depth > depth))
		{
			if (reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.Name;
				if (name == "AutoReplaceTrigger")
				{
					this.LoadAutoReplaceTrigger(language, reader);
				}
				else if (name == "KeyPressTrigger")
				{
					this.ReadKeyPressTrigger(language, reader);
				}
				else
				{
					this.ReportInvalidElement(language, reader, "Triggers");
				}
			}
			reader.Read();
		}
	}

	/// <summary>
	/// Returns null when a static enum field or an int constant of LexicalStateIDType has the value
	/// id and is named either name or name without a trailing "State". For example, name
	/// "CommentState" with id 3 and a field Comment = 3 gives null. Otherwise it returns id as
	/// text, such as "3", including when no ID type is set.
	/// </summary>
	private string FindLexicalStateName(DynamicSyntaxLanguage language, string name, int id)
	{
		if (language.LexicalStateIDType != null)
		{
			foreach (FieldInfo fieldInfo in language.LexicalStateIDType.GetFields())
			{
				if (fieldInfo.IsStatic)
				{
					if (fieldInfo.FieldType.IsEnum)
					{
						if ((int)fieldInfo.GetValue(null) == id)
						{
							if (fieldInfo.Name == name)
							{
								return null;
							}
							// The length check needs at least one character before the suffix, so
							// a name of just "State" is not cut down to an empty string.
							if (name.Length > 5 && name.EndsWith("State"))
							{
								if (fieldInfo.Name == name.Substring(0, name.Length - 5))
								{
									return null;
								}
							}
						}
					}
					else
					{
						if (fieldInfo.IsLiteral)
						{
							if (fieldInfo.FieldType == typeof(int))
							{
								if ((int)fieldInfo.GetValue(null) == id)
								{
									if (fieldInfo.Name == name)
									{
										return null;
									}
									if (name.Length > 5 && name.EndsWith("State"))
									{
										if (fieldInfo.Name == name.Substring(0, name.Length - 5))
										{
											return null;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return id.ToString();
	}

	/// <summary>
	/// Works like FindLexicalStateName, but checks TokenIDType and strips a trailing "Token"
	/// instead.
	/// </summary>
	private string FindTokenName(DynamicSyntaxLanguage language, string name, int id)
	{
		if (language.TokenIDType != null)
		{
			foreach (FieldInfo fieldInfo in language.TokenIDType.GetFields())
			{
				if (fieldInfo.IsStatic)
				{
					if (fieldInfo.FieldType.IsEnum)
					{
						if ((int)fieldInfo.GetValue(null) == id)
						{
							if (fieldInfo.Name == name)
							{
								return null;
							}
							if (name.Length > 5 && name.EndsWith("Token"))
							{
								if (fieldInfo.Name == name.Substring(0, name.Length - 5))
								{
									return null;
								}
							}
						}
					}
					else
					{
						if (fieldInfo.IsLiteral)
						{
							if (fieldInfo.FieldType == typeof(int))
							{
								if ((int)fieldInfo.GetValue(null) == id)
								{
									if (fieldInfo.Name == name)
									{
										return null;
									}
									if (name.Length > 5 && name.EndsWith("Token"))
									{
										if (fieldInfo.Name == name.Substring(0, name.Length - 5))
										{
											return null;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return id.ToString();
	}

	/// <summary>
	/// For example, "My.Types, MyLib" gives the type "My.Types" and the assembly prefix "mylib,".
	/// Text with no comma returns null.
	/// </summary>
	internal static Type ResolveType(string typeReference)
	{
		int commaIndex = typeReference.IndexOf(',');
		if (commaIndex == -1)
		{
			return null;
		}
		string typeName = typeReference.Substring(0, commaIndex).Trim();
		string assemblyName = typeReference.Substring(commaIndex + 1).Trim().ToLower();
		// The added comma makes the prefix match "mylib, Version=..." but not "mylibextra, ...".
		if (assemblyName.IndexOf(',') == -1)
		{
			assemblyName += ",";
		}
		bool anyVersion = assemblyName.IndexOf(",") != -1;
		Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
		for (int index = 0; index < assemblies.Length; ++index)
		{
			Assembly assembly = assemblies[index];
			// The first loaded assembly that matches decides the result. Its GetType call ignores
			// case, and a null result from it is returned without checking other assemblies.
			if (assembly.FullName.ToLower().StartsWith(assemblyName))
			{
				return assembly.GetType(typeName, false, true);
			}
			if (anyVersion)
			{
				// Turning "version=*" into "version=" lets a reference such as "Lib, Version=*"
				// match whatever version is loaded.
				if (assembly.FullName.ToLower().StartsWith(assemblyName.Replace("version=*", "version=")))
				{
					return assembly.GetType(typeName, false, true);
				}
			}
		}
		// If no loaded assembly matches, the whole reference is resolved with Type.GetType,
		// ignoring case and without throwing.
		return Type.GetType(typeReference, false, true);
	}
}
