/*
 * Reads a dynamic language definition from XML through an XmlTextReader, building lexical pattern
 * groups, key-press triggers, lexical macros and the collection of languages. Most reader methods
 * start on an element's start tag. For a non-empty element they record its depth, read forward
 * while deeper, and hand each recognized child to a nested reader. They return with the reader on
 * that element's end tag, so the caller's next Read moves past it. Unknown child elements go to
 * ReportError and are skipped, and languages are cross-linked only after the whole document has
 * been read.
 */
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
		// A group whose Type attribute is the Regex name is read entirely by ReadPatternGroup.
		// Every other value, including a missing Type, builds an explicit group below.
		if (reader.GetAttribute("Type") == LexicalPatternType.Regex.ToString())
		{
			return this.ReadPatternGroup(language, reader);
		}
		// TokenKey goes through ReadAttribute, while every other attribute on the group is
		// optional and read directly with GetAttribute.
		string tokenKey = this.ReadAttribute(language, reader, "LexicalPatternGroup", "TokenKey");
		string pattern = reader.GetAttribute("Pattern");
		LexicalPatternGroup lexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, tokenKey, null, null, pattern);
		lexicalPatternGroup.XmlLoadInfo = new LexicalPatternGroupXmlInfo();
		this.ReadLexicalPatternGroupReferences(reader, lexicalPatternGroup);
		lexicalPatternGroup.LookBehindPattern = reader.GetAttribute("LookBehindPattern");
		string disableMacroReplacements = reader.GetAttribute("DisableMacroReplacements");
		if (disableMacroReplacements != null)
		{
			lexicalPatternGroup.XmlLoadInfo.DisableMacroReplacements = disableMacroReplacements;
		}
		string ignorePriority = reader.GetAttribute("IgnorePriority");
		if (ignorePriority != null)
		{
			lexicalPatternGroup.XmlLoadInfo.IgnorePriority = ignorePriority;
		}
		string isWhitespace = reader.GetAttribute("IsWhitespace");
		if (isWhitespace != null)
		{
			// A boolean that fails to parse is ignored on purpose, so IsWhitespace keeps the
			// group's default instead of aborting the load; CaseSensitivity and IsContentDivider
			// below follow the same rule.
			try
			{
				lexicalPatternGroup.IsWhitespace = bool.Parse(isWhitespace);
			}
			catch
			{
			}
		}
		string caseSensitivity = reader.GetAttribute("CaseSensitivity");
		if (caseSensitivity != null)
		{
			try
			{
				lexicalPatternGroup.CaseSensitivity = (CaseSensitivity)Enum.Parse(typeof(CaseSensitivity), caseSensitivity);
			}
			catch
			{
			}
		}
		string isContentDivider = reader.GetAttribute("IsContentDivider");
		if (isContentDivider != null)
		{
			try
			{
				lexicalPatternGroup.IsContentDivider = bool.Parse(isContentDivider);
			}
			catch
			{
			}
		}
		string extendedUsageMode = reader.GetAttribute("ExtendedUsageMode");
		if (extendedUsageMode != null)
		{
			lexicalPatternGroup.XmlLoadInfo.ExtendedUsageMode = extendedUsageMode;
		}
		string key = reader.GetAttribute("Key");
		if (key != null)
		{
			lexicalPatternGroup.Key = key;
		}
		string extendedKey = reader.GetAttribute("ExtendedKey");
		if (extendedKey != null)
		{
			lexicalPatternGroup.XmlLoadInfo.ExtendedKey = extendedKey;
		}
		// An explicit TokenID attribute takes precedence over any lookup by name. Surrounding
		// whitespace is trimmed, and a non-numeric value is reported as an error rather than
		// silently ignored.
		string tokenID = reader.GetAttribute("TokenID");
		if (tokenID != null)
		{
			try
			{
				lexicalPatternGroup.TokenID = int.Parse(tokenID.Trim());
			}
			catch (Exception originalException)
			{
				this.ReportError(language, reader, string.Format("Invalid Token ID Value: \"{0}\" (\"{1}\")", tokenKey, tokenID), originalException);
			}
		}
		else
		{
			bool tokenIDFound;
			// With no TokenIDType set there is nothing to look the key up in, so the ID is treated
			// as found and no warning is issued.
			if (language.TokenIDType != null)
			{
				tokenIDFound = false;
				// GetFields with no arguments returns only public fields. The filter below keeps
				// static fields that are either enum-typed or int constants, which skips ordinary
				// instance or mutable members.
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
					// The key matches a field either exactly or with a trailing "Token" removed,
					// so a key "CommentToken" matches a field named "Comment". The Length > 5
					// check stops a bare "Token" key from matching an empty name.
					if (fieldInfo.Name == tokenKey || (tokenKey.Length > 5 && tokenKey.EndsWith("Token") && fieldInfo.Name == tokenKey.Substring(0, tokenKey.Length - 5)))
					{
						lexicalPatternGroup.TokenID = (int)fieldInfo.GetValue(null);
						tokenIDFound = true;
						break;
					}
				}
			}
			else
			{
				tokenIDFound = true;
			}
			if (!tokenIDFound)
			{
				this.ReportWarning(language, reader, string.Format("Invalid Token ID Value: \"{0}\" (\"{1}\") for Group Type: {2}", language.Key, tokenKey, language.TokenIDType.FullName));
			}
		}
		string patternAttribute = reader.GetAttribute("Pattern");
		if (!reader.IsEmptyElement)
		{
			// Child Pattern elements and LexicalPatterns blocks are both added to the same group,
			// in document order.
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
		// The Pattern attribute is a fallback used only when no child element supplied a pattern,
		// so children override the attribute rather than adding to it.
		if (lexicalPatternGroup.Count == 0 && patternAttribute != null)
		{
			lexicalPatternGroup.Add(new LexicalPattern(patternAttribute));
		}
		return lexicalPatternGroup;
	}

	/// <summary>
	/// Splits the element's text on spaces, tabs, CR and LF, adding one pattern per word. Runs of
	/// whitespace never produce empty patterns, so "if  else\nwhile" yields exactly "if", "else"
	/// and "while".
	/// </summary>
	private void ReadLexicalPatterns(DynamicSyntaxLanguage language, XmlTextReader reader, LexicalPatternGroup group)
	{
		string pattern = string.Empty;
		string patternsText = reader.ReadString();
		int index = 0;
		while (true)
		{
			if (index >= patternsText.Length)
			{
				// The last word has no whitespace after it, so it is flushed here once the text
				// runs out.
				if (pattern.Length > 0)
				{
					group.Add(new LexicalPattern(pattern));
				}
				// If ReadString did not already leave the reader on an end tag, the remaining
				// nested content is skipped, with any element reported, so the caller still
				// resumes after this element.
				if (reader.IsEmptyElement || reader.NodeType == XmlNodeType.EndElement)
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
			char c = patternsText[index];
			switch (c)
			{
			case ' ':
			case '\t':
			case '\n':
			case '\r':
				if (pattern.Length > 0)
				{
					group.Add(new LexicalPattern(pattern));
				}
				pattern = string.Empty;
				break;
			default:
				pattern += c;
				break;
			}
			index++;
		}
	}

	/// <summary>
	/// Reads elements until EOF. A top-level LexicalState element becomes one language, and a
	/// SyntaxLanguages element is handed to ReadLanguages to fill the shared collection.
	/// Non-element nodes are skipped.
	/// </summary>
	private SyntaxLanguageCollection ReadSyntaxLanguages(IDesignerHost designerHost, XmlTextReader reader, string source, DynamicSyntaxLanguage language)
	{
		SyntaxLanguageCollection syntaxLanguageCollection = new SyntaxLanguageCollection();
		while (true)
		{
			if (!reader.EOF)
			{
				reader.Read();
				if (reader.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				string name = reader.Name;
				name = string.IsInterned(name);
				if (name == "LexicalState")
				{
					// Finding a LexicalState after a language has already been collected only
					// warns; the extra language is still added.
					if (syntaxLanguageCollection.Count > 0)
					{
						this.ReportWarning(null, reader, "Start Tag Expected: \"[reader]\"");
					}
					syntaxLanguageCollection.AddLanguage(this.ReadLanguage(designerHost, reader, source, language));
				}
				else if (name == "SyntaxLanguages")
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
			// References are resolved only after every language is loaded, so a language can refer
			// to one defined later in the file. Each entry is cast to DynamicSyntaxLanguage and
			// resolved in reverse order against the full collection.
			for (int i = syntaxLanguageCollection.Count - 1; i >= 0; i--)
			{
				((DynamicSyntaxLanguage)syntaxLanguageCollection[i]).ResolveReferences(syntaxLanguageCollection);
			}
			break;
		}
		return syntaxLanguageCollection;
	}

	private void ReadKeyPressTrigger(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		string key = this.ReadAttribute(language, reader, "KeyPressTrigger", "Key");
		// AllowInReadOnlyMode defaults to false and stays false if the attribute is missing or
		// does not parse as a boolean.
		bool allowInReadOnlyMode = false;
		string allowInReadOnlyModeText = reader.GetAttribute("AllowInReadOnlyMode");
		if (allowInReadOnlyModeText != null)
		{
			try
			{
				allowInReadOnlyMode = bool.Parse(allowInReadOnlyModeText);
			}
			catch
			{
			}
		}
		// Only the first character of the Character attribute is used as the trigger character.
		char c = this.ReadAttribute(language, reader, "KeyPressTrigger", "Character")[0];
		KeyPressTrigger keyPressTrigger = new KeyPressTrigger(key, allowInReadOnlyMode, c);
		keyPressTrigger.XmlLoadInfo = new KeyPressTriggerXmlInfo();
		// The trigger is added to the language before its children are read, so ValidLexicalStates
		// entries are stored on the instance already registered.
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

	/// <summary>
	/// Records the ID attribute of one LexicalState element as a string key in the trigger's
	/// XmlLoadInfo. The LexicalState element itself may not contain child elements.
	/// </summary>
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

	/// <summary>
	/// Walks a ValidLexicalStates element, passing each LexicalState child to ReadTriggerKeys. The
	/// Read after each call moves past that child's end tag.
	/// </summary>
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

	/// <summary>
	/// Key and Pattern are both read through ReadAttribute, and the macro is registered before the
	/// element body is checked. Any child element is reported, since a macro has no nested content.
	/// </summary>
	private void ReadLexicalMacro(DynamicSyntaxLanguage language, XmlTextReader reader)
	{
		string key = this.ReadAttribute(language, reader, "LexicalMacro", "Key");
		string pattern = this.ReadAttribute(language, reader, "LexicalMacro", "Pattern");
		LexicalMacro lexicalMacro = new LexicalMacro(key, pattern);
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

	/// <summary>
	/// Container for LexicalMacro elements. Each one is read and added to language.LexicalMacros,
	/// and any other child element is reported and skipped.
	/// </summary>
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
				string name = reader.Name;
				name = string.IsInterned(name);
				if (name == "LexicalMacro")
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
