/*
 * Builds lexical states and their scopes from an XML language definition and adds them to a
 * DynamicSyntaxLanguage. ReadLexicalStates walks a container element and passes each LexicalState
 * child to ReadLexicalState. That method works out the numeric state and default token IDs, either
 * from explicit attributes or by reflecting over the language's ID types. It then registers the
 * state, stores include and colour details in its load info, and hands nested elements to other
 * reader methods. ReadLexicalScope fills a caller-supplied scope's load info from its attributes
 * and its end pattern group element. Each reader expects the reader positioned on its own start
 * element and leaves it on that element's last node, so the caller's trailing Read moves on to the
 * next sibling.
 */
using System;
using System.Reflection;
using System.Xml;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

internal partial class DynamicLanguageXmlLoader
{
	private void ReadLexicalState(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		string key = this.ReadAttribute(language, reader, "LexicalState", "ID");
		// An explicit LexicalStateID attribute takes priority over the reflection lookup; if it
		// fails to parse, the error is reported and id keeps its value of 0.
		string idText = reader.GetAttribute("LexicalStateID");
		int id = 0;
		if (idText != null)
		{
			try
			{
				id = int.Parse(idText.Trim());
			}
			catch (Exception ex)
			{
				this.ReportError(language, reader, string.Format("The lexical state ID '{1}' specified for lexical state '{0}' is not a valid integer.", key, idText), ex);
			}
		}
		else if (language.LexicalStateIDType != null)
		{
			bool found = false;
			// Only static fields that are enum-typed or int constants qualify, and the first name
			// match wins. For example, the key "CommentState" matches a field named "CommentState"
			// or "Comment"; the length check stops the key "State" from being reduced to an empty
			// name.
			FieldInfo[] fields = language.LexicalStateIDType.GetFields();
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo field = fields[i];
				if (!field.IsStatic)
				{
					continue;
				}
				if (!field.FieldType.IsEnum && (!field.IsLiteral || field.FieldType != typeof(int)))
				{
					continue;
				}
				if (field.Name == key || (key.Length > 5 && key.EndsWith("State") && field.Name == key.Substring(0, key.Length - 5)))
				{
					// GetValue returns the boxed field value, and unboxing it to int requires an
					// int constant or an enum whose underlying type is int.
					id = (int)field.GetValue(null);
					found = true;
					break;
				}
			}
			if (!found)
			{
				this.ReportError(language, reader, string.Format("Language '{0}': no lexical state ID matching lexical state '{2}' was found in '{1}'.", language.Key, language.LexicalStateIDType.FullName, key));
			}
		}
		// The state is added to the language before its attributes are finished and before any
		// nested elements are read.
		DynamicLexicalState lexicalState = new DynamicLexicalState(id, key);
		lexicalState.XmlLoadInfo = new LexicalStateLoadInfo();
		language.LexicalStates.Add(lexicalState);
		string tokenKey = reader.GetAttribute("DefaultTokenKey");
		if (tokenKey == null)
		{
			// A state with no DefaultTokenKey uses the key "Default", which the token lookup below
			// then tries to match.
			tokenKey = "Default";
		}
		lexicalState.DefaultTokenKey = tokenKey;
		string tokenIdText = reader.GetAttribute("DefaultTokenID");
		if (tokenIdText != null)
		{
			try
			{
				lexicalState.DefaultTokenID = int.Parse(tokenIdText.Trim());
			}
			catch (Exception ex2)
			{
				this.ReportError(language, reader, string.Format("The token ID '{1}' specified as the default token of lexical state '{0}' is not a valid integer.", key, tokenIdText), ex2);
			}
		}
		else if (language.TokenIDType != null)
		{
			bool tokenFound = false;
			FieldInfo[] tokenFields = language.TokenIDType.GetFields();
			for (int j = 0; j < tokenFields.Length; j++)
			{
				FieldInfo tokenField = tokenFields[j];
				if (!tokenField.IsStatic)
				{
					continue;
				}
				if (!tokenField.FieldType.IsEnum && (!tokenField.IsLiteral || tokenField.FieldType != typeof(int)))
				{
					continue;
				}
				// This uses the same suffix rule as the state lookup, with "Token" as the suffix:
				// the key "StringToken" matches a field named "StringToken" or "String".
				if (tokenField.Name == tokenKey || (tokenKey.Length > 5 && tokenKey.EndsWith("Token") && tokenField.Name == tokenKey.Substring(0, tokenKey.Length - 5)))
				{
					lexicalState.DefaultTokenID = (int)tokenField.GetValue(null);
					tokenFound = true;
					break;
				}
			}
			if (!tokenFound)
			{
				this.ReportError(language, reader, string.Format("Language '{0}': no token ID matching the default token key '{2}' of lexical state '{1}' was found in '{3}'.", language.Key, key, tokenKey, language.TokenIDType.FullName));
			}
		}
		string styleAttribute = reader.GetAttribute("DefaultHighlightingStyle");
		if (styleAttribute != null)
		{
			// The style is only stored as a key in the load info; nothing is checked against it
			// here.
			lexicalState.XmlLoadInfo.HighlightingStyleKey = styleAttribute;
		}
		string patternsAttribute = reader.GetAttribute("LanguageDefinition");
		string patternAttribute = reader.GetAttribute("Language");
		// When both attributes are present, LanguageDefinition wins. A Language value on its own
		// is wrapped in brackets, so "XML" becomes "[XML]".
		if (patternsAttribute != null || patternAttribute != null)
		{
			if (patternsAttribute == null)
			{
				lexicalState.XmlLoadInfo.IncludeDefinition = "[" + patternAttribute + "]";
			}
			else
			{
				// A LanguageDefinition value whose first character is a comma is reported when the
				// language's load info has no SecondValue.
				if (language.XmlLoadInfo.SecondValue == null && patternsAttribute.IndexOf(',') == 0)
				{
					this.ReportError(language, reader, "A language definition file can only be included by a definition that was loaded from a file.");
				}
				lexicalState.XmlLoadInfo.IncludeDefinition = patternsAttribute;
			}
			string colorAttribute = reader.GetAttribute("Language.BackColor");
			// The value "transparent", in any letter case, leaves BackColor unset; any other value
			// is parsed as a web colour.
			if (colorAttribute != null && colorAttribute.ToLower() != "transparent")
			{
				lexicalState.XmlLoadInfo.BackColor = QuaneniaSoftware.Drawing.UIColor.FromWebColor(colorAttribute).ToColor();
			}
		}
		if (!reader.IsEmptyElement)
		{
			// The element's depth is recorded before stepping inside, and the loop runs until the
			// reader returns to that depth on the end tag, or until EOF. Non-element nodes are
			// skipped. Each handler must leave the reader on its own last node so that the Read at
			// the bottom advances correctly.
			int depth = reader.Depth;
			reader.Read();
			while (!reader.EOF && reader.Depth > depth)
			{
				if (reader.NodeType != XmlNodeType.Element)
				{
					reader.Read();
					continue;
				}
				string name = reader.Name;
				if (name == "ChildLexicalStates")
				{
					this.ReadLexicalStateChildren(language, reader, lexicalState);
				}
				else if (name == "LexicalPatternGroups")
				{
					this.ReadStatePatternGroups(language, reader, lexicalState);
				}
				else if (name == "LexicalScopes")
				{
					this.ReadLexicalScopes(language, reader, lexicalState);
				}
				else
				{
					this.ReportUnexpectedElement(language, reader, "LexicalState");
				}
				reader.Read();
			}
		}
		// The structural checks below apply only when LanguageDefinition was given; a state that
		// uses only the Language attribute skips them.
		if (patternsAttribute == null)
		{
			return;
		}
		if (lexicalState.LexicalScopes.Count != 1)
		{
			this.ReportError(language, reader, "A lexical state that includes a language definition must have exactly one lexical scope.");
		}
		// Both the start and the end pattern group of the first scope must be set.
		if (((DynamicLexicalScope)lexicalState.LexicalScopes[0]).StartLexicalPatternGroup == null || ((DynamicLexicalScope)lexicalState.LexicalScopes[0]).EndLexicalPatternGroup == null)
		{
			this.ReportError(language, reader, "The lexical scope of a lexical state that includes a language definition must have a start and an end pattern group.");
		}
		if (((LogicalTreeNodeCollection)lexicalState.LexicalPatternGroups).Count > 0)
		{
			this.ReportError(language, reader, "A lexical state that includes a language definition may not have lexical pattern groups.");
		}
		if (((LogicalTreeNodeCollection)lexicalState.ChildLexicalStates).Count > 0)
		{
			this.ReportError(language, reader, "A lexical state that includes a language definition may not have child lexical states.");
		}
	}

	private void ReadLexicalStates(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		// A self-closing container has no children, and stepping into it would consume the next
		// sibling.
		if (reader.IsEmptyElement)
		{
			return;
		}
		int depth = reader.Depth;
		reader.Read();
		while (!reader.EOF && reader.Depth > depth)
		{
			if (reader.NodeType != XmlNodeType.Element)
			{
				reader.Read();
				continue;
			}
			string text;
			if ((text = reader.Name) != null && text == "LexicalState")
			{
				this.ReadLexicalState(language, reader);
			}
			else
			{
				this.ReportUnexpectedElement(language, reader, "LexicalStates");
			}
			reader.Read();
		}
	}

	private void ReadLexicalScope(DynamicSyntaxLanguage language, XmlTextReader reader, DynamicLexicalScope scope)
	{
		// The scope is created by the caller, and its XmlLoadInfo must already exist before this
		// method writes to it.
		string scopeAttribute = reader.GetAttribute("LexicalState");
		if (scopeAttribute != null)
		{
			scope.XmlLoadInfo.LexicalStateKey = scopeAttribute;
		}
		string patternsAttribute = reader.GetAttribute("LanguageDefinition");
		string patternAttribute = reader.GetAttribute("Language");
		if (patternsAttribute != null || patternAttribute != null)
		{
			// Including a language forces the scope to enter "DefaultState": a missing state key
			// is filled in with it, and any other key is reported.
			if (scope.XmlLoadInfo.LexicalStateKey == null)
			{
				scope.XmlLoadInfo.LexicalStateKey = "DefaultState";
			}
			else if (scope.XmlLoadInfo.LexicalStateKey != "DefaultState")
			{
				this.ReportError(language, reader, "A child lexical scope that includes a language must enter its \"DefaultState\" lexical state.");
			}
			if (patternsAttribute == null)
			{
				scope.XmlLoadInfo.IncludeDefinition = "[" + patternAttribute + "]";
			}
			else
			{
				if (language.XmlLoadInfo.SecondValue == null && patternsAttribute.IndexOf(',') == 0)
				{
					this.ReportError(language, reader, "A language definition file can only be included by a definition that was loaded from a file.");
				}
				scope.XmlLoadInfo.IncludeDefinition = patternsAttribute;
			}
			string colorAttribute = reader.GetAttribute("Language.BackColor");
			if (colorAttribute != null && colorAttribute.ToLower() != "transparent")
			{
				scope.XmlLoadInfo.BackColor = QuaneniaSoftware.Drawing.UIColor.FromWebColor(colorAttribute).ToColor();
			}
		}
		if (!reader.IsEmptyElement)
		{
			int depth = reader.Depth;
			reader.Read();
			while (!reader.EOF && reader.Depth > depth)
			{
				if (reader.NodeType != XmlNodeType.Element)
				{
					reader.Read();
					continue;
				}
				string name = reader.Name;
				// Both element names assign EndLexicalPatternGroup, so if several appear, the last
				// one read is kept.
				if (name == "LexicalPatternGroup")
				{
					scope.XmlLoadInfo.EndLexicalPatternGroup = this.ReadLexicalPatternGroup(language, reader);
				}
				else if (name == "GroupPattern")
				{
					scope.XmlLoadInfo.EndLexicalPatternGroup = this.ReadPatternGroup(language, reader);
				}
				else
				{
					this.ReportUnexpectedElement(language, reader, "ChildLexicalScope");
				}
				reader.Read();
			}
		}
		// Because an include always sets the key, this error arises only when neither a
		// LexicalState attribute nor an include attribute was given.
		if (scope.XmlLoadInfo.LexicalStateKey == null)
		{
			this.ReportError(language, reader, "A child lexical scope must name a lexical state or a language.");
		}
		if (scope.XmlLoadInfo.EndLexicalPatternGroup == null)
		{
			this.ReportError(language, reader, "A child lexical scope must have an end pattern group.");
		}
	}
}
