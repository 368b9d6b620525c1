using System;
using System.Reflection;
using System.Xml;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

internal partial class DynamicLanguageXmlLoader
{
	private void ReadLexicalState(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		string key = this.ReadAttribute(language, reader, Module.DecodeString("", 10), Module.DecodeString("", 10));
		string idText = reader.GetAttribute(Module.DecodeString("", 10));
		int id = 0;
		if (idText != null)
		{
			try
			{
				id = int.Parse(idText.Trim());
			}
			catch (Exception ex)
			{
				this.ReportError(language, reader, string.Format(Module.DecodeString("", 10), key, idText), ex);
			}
		}
		else if (language.LexicalStateIDType != null)
		{
			bool found = false;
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
				if (field.Name == key || (key.Length > 5 && key.EndsWith(Module.DecodeString("", 10)) && field.Name == key.Substring(0, key.Length - 5)))
				{
					id = (int)field.GetValue(null);
					found = true;
					break;
				}
			}
			if (!found)
			{
				this.ReportError(language, reader, string.Format(Module.DecodeString("", 10), language.Key, language.LexicalStateIDType.FullName, key));
			}
		}
		DynamicLexicalState lexicalState = new DynamicLexicalState(id, key);
		lexicalState.XmlLoadInfo = new LexicalStateLoadInfo();
		language.LexicalStates.Add(lexicalState);
		string tokenKey = reader.GetAttribute(Module.DecodeString("", 10));
		if (tokenKey == null)
		{
			tokenKey = Module.DecodeString("", 10);
		}
		lexicalState.DefaultTokenKey = tokenKey;
		string tokenIdText = reader.GetAttribute(Module.DecodeString("", 10));
		if (tokenIdText != null)
		{
			try
			{
				lexicalState.DefaultTokenID = int.Parse(tokenIdText.Trim());
			}
			catch (Exception ex2)
			{
				this.ReportError(language, reader, string.Format(Module.DecodeString("", 10), key, tokenIdText), ex2);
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
				if (tokenField.Name == tokenKey || (tokenKey.Length > 5 && tokenKey.EndsWith(Module.DecodeString("", 10)) && tokenField.Name == tokenKey.Substring(0, tokenKey.Length - 5)))
				{
					lexicalState.DefaultTokenID = (int)tokenField.GetValue(null);
					tokenFound = true;
					break;
				}
			}
			if (!tokenFound)
			{
				this.ReportError(language, reader, string.Format(Module.DecodeString("", 10), language.Key, key, tokenKey, language.TokenIDType.FullName));
			}
		}
		string styleAttribute = reader.GetAttribute(Module.DecodeString("", 10));
		if (styleAttribute != null)
		{
			lexicalState.XmlLoadInfo.HighlightingStyleKey = styleAttribute;
		}
		string patternsAttribute = reader.GetAttribute(Module.DecodeString("", 10));
		string patternAttribute = reader.GetAttribute(Module.DecodeString("", 10));
		if (patternsAttribute != null || patternAttribute != null)
		{
			if (patternsAttribute == null)
			{
				lexicalState.XmlLoadInfo.IncludeDefinition = Module.DecodeString("", 10) + patternAttribute + Module.DecodeString("", 10);
			}
			else
			{
				if (language.XmlLoadInfo.SecondValue == null && patternsAttribute.IndexOf(',') == 0)
				{
					this.ReportError(language, reader, Module.DecodeString("", 10));
				}
				lexicalState.XmlLoadInfo.IncludeDefinition = patternsAttribute;
			}
			string colorAttribute = reader.GetAttribute(Module.DecodeString("", 10));
			if (colorAttribute != null && colorAttribute.ToLower() != Module.DecodeString("", 10))
			{
				lexicalState.XmlLoadInfo.BackColor = QuaneniaSoftware.Drawing.UIColor.FromWebColor(colorAttribute).ToColor();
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
				if (name == Module.DecodeString("", 10))
				{
					this.ReadLexicalStateChildren(language, reader, lexicalState);
				}
				else if (name == Module.DecodeString("", 10))
				{
					this.ReadStatePatternGroups(language, reader, lexicalState);
				}
				else if (name == Module.DecodeString("", 10))
				{
					this.ReadLexicalScopes(language, reader, lexicalState);
				}
				else
				{
					this.ReportUnexpectedElement(language, reader, Module.DecodeString("", 10));
				}
				reader.Read();
			}
		}
		if (patternsAttribute == null)
		{
			return;
		}
		if (lexicalState.LexicalScopes.Count != 1)
		{
			this.ReportError(language, reader, Module.DecodeString("", 10));
		}
		if (((DynamicLexicalScope)lexicalState.LexicalScopes[0]).StartLexicalPatternGroup == null || ((DynamicLexicalScope)lexicalState.LexicalScopes[0]).EndLexicalPatternGroup == null)
		{
			this.ReportError(language, reader, Module.DecodeString("", 10));
		}
		if (((LogicalTreeNodeCollection)lexicalState.LexicalPatternGroups).Count > 0)
		{
			this.ReportError(language, reader, Module.DecodeString("", 10));
		}
		if (((LogicalTreeNodeCollection)lexicalState.ChildLexicalStates).Count > 0)
		{
			this.ReportError(language, reader, Module.DecodeString("", 10));
		}
	}

	private void ReadLexicalStates(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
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
			if ((text = reader.Name) != null && text == Module.DecodeString("", 4))
			{
				this.ReadLexicalState(language, reader);
			}
			else
			{
				this.ReportUnexpectedElement(language, reader, Module.DecodeString("", 4));
			}
			reader.Read();
		}
	}

	private void ReadLexicalScope(DynamicSyntaxLanguage language, XmlTextReader reader, DynamicLexicalScope scope)
	{
		string scopeAttribute = reader.GetAttribute(Module.DecodeString("", 2));
		if (scopeAttribute != null)
		{
			scope.XmlLoadInfo.LexicalStateKey = scopeAttribute;
		}
		string patternsAttribute = reader.GetAttribute(Module.DecodeString("", 2));
		string patternAttribute = reader.GetAttribute(Module.DecodeString("", 2));
		if (patternsAttribute != null || patternAttribute != null)
		{
			if (scope.XmlLoadInfo.LexicalStateKey == null)
			{
				scope.XmlLoadInfo.LexicalStateKey = Module.DecodeString("", 2);
			}
			else if (scope.XmlLoadInfo.LexicalStateKey != Module.DecodeString("", 2))
			{
				this.ReportError(language, reader, Module.DecodeString("", 2));
			}
			if (patternsAttribute == null)
			{
				scope.XmlLoadInfo.IncludeDefinition = Module.DecodeString("", 2) + patternAttribute + Module.DecodeString("", 2);
			}
			else
			{
				if (language.XmlLoadInfo.SecondValue == null && patternsAttribute.IndexOf(',') == 0)
				{
					this.ReportError(language, reader, Module.DecodeString("", 2));
				}
				scope.XmlLoadInfo.IncludeDefinition = patternsAttribute;
			}
			string colorAttribute = reader.GetAttribute(Module.DecodeString("", 2));
			if (colorAttribute != null && colorAttribute.ToLower() != Module.DecodeString("", 2))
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
				if (name == Module.DecodeString("", 2))
				{
					scope.XmlLoadInfo.EndLexicalPatternGroup = this.ReadLexicalPatternGroup(language, reader);
				}
				else if (name == Module.DecodeString("", 2))
				{
					scope.XmlLoadInfo.EndLexicalPatternGroup = this.ReadPatternGroup(language, reader);
				}
				else
				{
					this.ReportUnexpectedElement(language, reader, Module.DecodeString("", 2));
				}
				reader.Read();
			}
		}
		if (scope.XmlLoadInfo.LexicalStateKey == null)
		{
			this.ReportError(language, reader, Module.DecodeString("", 2));
		}
		if (scope.XmlLoadInfo.EndLexicalPatternGroup == null)
		{
			this.ReportError(language, reader, Module.DecodeString("", 2));
		}
	}
}
