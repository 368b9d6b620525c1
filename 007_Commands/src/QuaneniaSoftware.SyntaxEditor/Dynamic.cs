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
		string text = this.ReadAttribute(language, reader, "key", null);
		string attribute = reader.GetAttribute("group");
		LexicalPatternGroup lexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, text, null, null, attribute);
		lexicalPatternGroup.XmlLoadInfo = new LexicalPatternGroupXmlInfo();
		lexicalPatternGroup.LookBehindPattern = reader.GetAttribute("lookBehindPattern");
		string attribute2 = reader.GetAttribute("disableMacroReplacements");
		if (attribute2 != null)
		{
			lexicalPatternGroup.XmlLoadInfo.DisableMacroReplacements = attribute2;
		}
		string attribute3 = reader.GetAttribute("ignorePriority");
		if (attribute3 != null)
		{
			lexicalPatternGroup.XmlLoadInfo.IgnorePriority = attribute3;
		}
		string attribute4 = reader.GetAttribute("isWhitespace");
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
		string attribute5 = reader.GetAttribute("caseSensitivity");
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
		string attribute6 = reader.GetAttribute("isContentDivider");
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
		string attribute7 = reader.GetAttribute("xUsageMode");
		if (attribute7 != null)
		{
			lexicalPatternGroup.XmlLoadInfo.ExtendedUsageMode = attribute7;
		}
		string attribute8 = reader.GetAttribute("key");
		if (attribute8 != null)
		{
			lexicalPatternGroup.Key = attribute8;
		}
		string attribute9 = reader.GetAttribute("xKey");
		if (attribute9 != null)
		{
			lexicalPatternGroup.XmlLoadInfo.ExtendedKey = attribute9;
		}
		string attribute10 = reader.GetAttribute("tokenID");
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
					if (fieldInfo.Name == text || (text.Length > 5 && text.EndsWith("_Start") && fieldInfo.Name == text.Substring(0, text.Length - 5)))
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
		string attribute11 = reader.GetAttribute("pattern");
		if (!reader.IsEmptyElement)
		{
			int depth = reader.Depth;
			reader.Read();
			while (!reader.EOF && reader.Depth > depth)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					string name = string.IsInterned(reader.Name);
					if (name == "pattern")
					{
						this.LoadLexicalPattern(language, reader, lexicalPatternGroup);
					}
					else if (name == "patterns")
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
				if (text == "languageBlock")
				{
					if (syntaxLanguageCollection.Count > 0)
					{
						this.ReportWarning(null, reader, "Start Tag Expected: \"[reader]\"");
					}
					syntaxLanguageCollection.AddLanguage(this.ReadLanguage(designerHost, reader, source, language));
				}
				else if (text == "languageBlocks")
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
		string text = this.ReadAttribute(language, reader, "key", null);
		bool ignorePriority = false;
		string attribute = reader.GetAttribute("ignorePriority");
		if (attribute != null)
		{
			try
			{
				ignorePriority = bool.Parse(attribute);
			}
			catch
			{
			}
		}
		char c = this.ReadAttribute(language, reader, "keyCode", "keyCode")[0];
		KeyPressTrigger keyPressTrigger = new KeyPressTrigger(text, ignorePriority, c);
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
				if (name != "xPaintScope")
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
		string key = this.ReadAttribute(language, reader, "key", "<UNKNOWN SCOPE KEY>");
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
				if (name == "paintSequence")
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
		string text = this.ReadAttribute(language, reader, "key", null);
		string text2 = this.ReadAttribute(language, reader, "value", null);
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
				if (text == "macro")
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
