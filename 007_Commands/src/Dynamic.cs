using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Xml;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

internal partial class DynamicLanguageXmlLoader
{
	private LexicalPatternGroup ReadLexicalPatternGroup(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		if (reader.GetAttribute("Type") == LexicalPatternType.Regex.ToString())
		{
			return this.ReadPatternGroup(language, reader);
		}
		string text = this.ReadAttribute(language, reader, "LexicalPatternGroup", "TokenKey");
		string attribute = reader.GetAttribute("Pattern");
		LexicalPatternGroup lexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, text, null, null, attribute);
		lexicalPatternGroup.XmlLoadInfo = new LexicalPatternGroupXmlInfo();
		this.ReadLexicalPatternGroupReferences(reader, lexicalPatternGroup);
		lexicalPatternGroup.LookBehindPattern = reader.GetAttribute("LookBehindPattern");
		string attribute2 = reader.GetAttribute("DisableMacroReplacements");
		if (attribute2 != null)
		{
			lexicalPatternGroup.XmlLoadInfo.DisableMacroReplacements = attribute2;
		}
		string attribute3 = reader.GetAttribute("IgnorePriority");
		if (attribute3 != null)
		{
			lexicalPatternGroup.XmlLoadInfo.IgnorePriority = attribute3;
		}
		string attribute4 = reader.GetAttribute("IsWhitespace");
		if (attribute4 != null)
		{
			try
			{
				lexicalPatternGroup.IsWhitespace = bool.Parse(attribute4);
			}
			catch
			{
			}
		}
		string attribute5 = reader.GetAttribute("CaseSensitivity");
		if (attribute5 != null)
		{
			try
			{
				lexicalPatternGroup.CaseSensitivity = (CaseSensitivity)Enum.Parse(typeof(CaseSensitivity), attribute5);
			}
			catch
			{
			}
		}
		string attribute6 = reader.GetAttribute("IsContentDivider");
		if (attribute6 != null)
		{
			try
			{
				lexicalPatternGroup.IsContentDivider = bool.Parse(attribute6);
			}
			catch
			{
			}
		}
		string attribute7 = reader.GetAttribute("ExtendedUsageMode");
		if (attribute7 != null)
		{
			lexicalPatternGroup.XmlLoadInfo.ExtendedUsageMode = attribute7;
		}
		string attribute8 = reader.GetAttribute("Key");
		if (attribute8 != null)
		{
			lexicalPatternGroup.Key = attribute8;
		}
		string attribute9 = reader.GetAttribute("ExtendedKey");
		if (attribute9 != null)
		{
			lexicalPatternGroup.XmlLoadInfo.ExtendedKey = attribute9;
		}
		string attribute10 = reader.GetAttribute("TokenID");
		if (attribute10 != null)
		{
			try
			{
				lexicalPatternGroup.TokenID = int.Parse(attribute10.Trim());
			}
			catch (Exception originalException)
			{
				this.ReportError(language, reader, string.Format("Invalid Token ID Value: \"{0}\" (\"{1}\")", text, attribute10), originalException);
			}
		}
		else
		{
			bool flag;
			if (language.TokenIDType != null)
			{
				flag = false;
				FieldInfo[] fields = language.TokenIDType.GetFields();
				for (int i = 0; i < fields.Length; i++)
				{
					FieldInfo fieldInfo = fields[i];
					if (!fieldInfo.IsStatic)
					{
						continue;
					}
					if (!fieldInfo.FieldType.IsEnum && (!fieldInfo.IsLiteral || fieldInfo.FieldType != typeof(int)))
					{
						continue;
					}
					if (fieldInfo.Name == text || (text.Length > 5 && text.EndsWith("Token") && fieldInfo.Name == text.Substring(0, text.Length - 5)))
					{
						lexicalPatternGroup.TokenID = (int)fieldInfo.GetValue(null);
						flag = true;
						break;
					}
				}
			}
			else
			{
				flag = true;
			}
			if (!flag)
			{
				this.ReportWarning(language, reader, string.Format("Invalid Token ID Value: \"{0}\" (\"{1}\") for Group Type: {2}", language.Key, text, language.TokenIDType.FullName));
			}
		}
		string attribute11 = reader.GetAttribute("Pattern");
		if (!reader.IsEmptyElement)
		{
			int depth = reader.Depth;
			reader.Read();
			while (!reader.EOF && reader.Depth > depth)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					string name = string.IsInterned(reader.Name);
					if (name == DynamicLanguageXmlConstants.PATTERN_ELEMENT)
					{
						this.LoadLexicalPattern(language, reader, lexicalPatternGroup);
					}
					else if (name == "LexicalPatterns")
					{
						this.ReadLexicalPatterns(language, reader, lexicalPatternGroup);
					}
					else
					{
						this.ReportError(language, reader, "<UNEXPECTED ELEMENT>");
					}
				}
				reader.Read();
			}
		}
		if (lexicalPatternGroup.Count == 0 && attribute11 != null)
		{
			string text2 = attribute11;
			lexicalPatternGroup.Add(new LexicalPattern(text2));
		}
		return lexicalPatternGroup;
	}

	private void ReadLexicalPatterns(DynamicSyntaxLanguage language, XmlTextReader reader, LexicalPatternGroup group)
	{
		string text = string.Empty;
		string text2 = reader.ReadString();
		int num = 0;
		while (true)
		{
			if (num >= text2.Length)
			{
				if (text.Length > 0)
				{
					group.Add(new LexicalPattern(text));
				}
				if (reader.IsEmptyElement)
				{
					break;
				}
				int depth = reader.Depth;
				reader.Read();
				while (!reader.EOF && reader.Depth > depth)
				{
					switch (reader.NodeType)
					{
					case XmlNodeType.Element:
					{
						this.ReportError(language, reader, "<UNEXPECTED ELEMENT>");
						reader.Read();
						break;
					}
					default:
						reader.Read();
						break;
					}
				}
				break;
			}
			char c = text2[num];
			switch (c)
			{
			case ' ':
			case '\t':
			case '\n':
			case '\r':
				if (text.Length > 0)
				{
					group.Add(new LexicalPattern(text));
				}
				text = string.Empty;
				break;
			default:
				text += c;
				break;
			}
			num++;
		}
	}

	private SyntaxLanguageCollection ReadSyntaxLanguages(IDesignerHost designerHost, XmlTextReader reader, string source, DynamicSyntaxLanguage language)
	{
		SyntaxLanguageCollection syntaxLanguageCollection = new SyntaxLanguageCollection();
		while (true)
		{
			if (!reader.EOF)
			{
				reader.Read();
				XmlNodeType nodeType = reader.NodeType;
				if (nodeType != XmlNodeType.Element)
				{
					continue;
				}
				string text = reader.Name;
				text = string.IsInterned(text);
				if (text == "LexicalState")
				{
					if (syntaxLanguageCollection.Count > 0)
					{
						this.ReportWarning(null, reader, "Start Tag Expected: \"[reader]\"");
					}
					syntaxLanguageCollection.AddLanguage(this.ReadLanguage(designerHost, reader, source, language));
				}
				else if (text == "SyntaxLanguages")
				{
					this.ReadLanguages(designerHost, syntaxLanguageCollection, reader, source, language);
				}
				else
				{
					this.ReportError(null, reader, "[reader]");
				}
				continue;
			}
			if (syntaxLanguageCollection.Count == 0)
			{
				this.ReportError(null, reader, "End Tag Expected: \"[reader]\"");
			}
			for (int num = syntaxLanguageCollection.Count - 1; num >= 0; num--)
			{
				((DynamicSyntaxLanguage)syntaxLanguageCollection[num]).ResolveReferences(syntaxLanguageCollection);
			}
			break;
		}
		return syntaxLanguageCollection;
	}

	private void ReadKeyPressTrigger(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		string text = this.ReadAttribute(language, reader, "KeyPressTrigger", "Key");
		bool allowInReadOnlyMode = false;
		string attribute = reader.GetAttribute("AllowInReadOnlyMode");
		if (attribute != null)
		{
			try
			{
				allowInReadOnlyMode = bool.Parse(attribute);
			}
			catch
			{
			}
		}
		char c = this.ReadAttribute(language, reader, "KeyPressTrigger", "Character")[0];
		KeyPressTrigger keyPressTrigger = new KeyPressTrigger(text, allowInReadOnlyMode, c);
		keyPressTrigger.XmlLoadInfo = new KeyPressTriggerXmlInfo();
		language.Triggers.Add(keyPressTrigger);
		if (reader.IsEmptyElement)
		{
			return;
		}
		int depth = reader.Depth;
		reader.Read();
		while (!reader.EOF && reader.Depth > depth)
		{
			switch (reader.NodeType)
			{
			case XmlNodeType.Element:
			{
				string name = string.IsInterned(reader.Name);
				if (name != "ValidLexicalStates")
				{
					this.ReportError(language, reader, "<UNEXPECTED ELEMENT>");
				}
				else
				{
					this.ReadTriggerElements(language, reader, keyPressTrigger);
				}
				reader.Read();
				break;
			}
			default:
				reader.Read();
				break;
			}
		}
	}

	private void ReadTriggerKeys(DynamicSyntaxLanguage language, XmlTextReader reader, KeyPressTrigger trigger)
	{
		string key = this.ReadAttribute(language, reader, "LexicalState", "ID");
		trigger.XmlLoadInfo.ValidLexicalStateKeys.Add(key);
		if (reader.IsEmptyElement)
		{
			return;
		}
		int depth = reader.Depth;
		reader.Read();
		while (!reader.EOF && reader.Depth > depth)
		{
			if (reader.NodeType == XmlNodeType.Element)
			{
				this.ReportError(language, reader, "<UNEXPECTED ELEMENT>");
			}
			reader.Read();
		}
	}

	private void ReadTriggerElements(DynamicSyntaxLanguage language, XmlTextReader reader, KeyPressTrigger trigger)
	{
		if (reader.IsEmptyElement)
		{
			return;
		}
		int depth = reader.Depth;
		reader.Read();
		while (!reader.EOF && reader.Depth > depth)
		{
			switch (reader.NodeType)
			{
			case XmlNodeType.Element:
			{
				string name = reader.Name;
				name = string.IsInterned(name);
				if (name == "LexicalState")
				{
					this.ReadTriggerKeys(language, reader, trigger);
				}
				else
				{
					this.ReportError(language, reader, "<UNEXPECTED ELEMENT>");
				}
				reader.Read();
				break;
			}
			default:
				reader.Read();
				break;
			}
		}
	}

	private void ReadLexicalMacro(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		string text = this.ReadAttribute(language, reader, "LexicalMacro", "Key");
		string text2 = this.ReadAttribute(language, reader, "LexicalMacro", "Pattern");
		LexicalMacro lexicalMacro = new LexicalMacro(text, text2);
		language.LexicalMacros.Add(lexicalMacro);
		if (reader.IsEmptyElement)
		{
			return;
		}
		int depth = reader.Depth;
		reader.Read();
		while (!reader.EOF && reader.Depth > depth)
		{
			switch (reader.NodeType)
			{
			case XmlNodeType.Element:
			{
				this.ReportError(language, reader, "<UNEXPECTED ELEMENT>");
				reader.Read();
				break;
			}
			default:
				reader.Read();
				break;
			}
		}
	}

	private void ReadLexicalMacros(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		if (reader.IsEmptyElement)
		{
			return;
		}
		int depth = reader.Depth;
		reader.Read();
		while (!reader.EOF && reader.Depth > depth)
		{
			switch (reader.NodeType)
			{
			case XmlNodeType.Element:
			{
				string text = reader.Name;
				text = string.IsInterned(text);
				if (text == "LexicalMacro")
				{
					this.ReadLexicalMacro(language, reader);
				}
				else
				{
					this.ReportError(language, reader, "<UNEXPECTED ELEMENT>");
				}
				reader.Read();
				break;
			}
			default:
				reader.Read();
				break;
			}
		}
	}
}
