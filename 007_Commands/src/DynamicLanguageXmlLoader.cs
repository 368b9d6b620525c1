using System;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

/// <summary>
/// Internal class that deserializes a dynamic syntax language from the specified XmlTextReader.
/// </summary>
internal partial class DynamicLanguageXmlLoader {
	private const string			SchemaVersion					= "4.0";
	private const string			LanguageDefinitionNamespace		= "http://QuaneniaSoftware/SyntaxEditor/4.0/LanguageDefinition";

	// Methods

	/// <summary>
	/// Initializes a new DynamicLanguageXmlLoader instance.
	/// </summary>
	public DynamicLanguageXmlLoader() {
	}

	/// <summary>
	/// Reads a required attribute and reports it when it is missing or empty.
	/// </summary>
	private string ReadAttribute(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader, string elementName, string attributeName) {
		// A missing attribute and an empty one are treated alike. The report names the node as
		// "attribute.element", and the value is returned unchanged, so callers can still get null
		// or empty.
		string attributeValue = reader.GetAttribute(attributeName);
		if ((attributeValue == null) || (attributeValue.Length == 0)) {
			this.HandleMissingRequiredXmlNode(dynamicLanguage, reader, attributeName + "." + elementName);
		}
		return attributeValue;
	}

	/// <summary>
	/// Deserializes an auto replace trigger element.
	/// This method also handles reading past the current element.
	/// </summary>
	private void LoadAutoReplaceTrigger(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader) {
		string type = this.ReadAttribute(dynamicLanguage, reader, DynamicLanguageXmlConstants.AUTO_REPLACE_TRIGGER_ELEMENT, DynamicLanguageXmlConstants.ATTR_TYPE);
		// Create a character class to hold the trigger characters
		CharClass triggerCharClass = new CharClass();
		// The trigger is created with the character class before its children are read. Characters
		// added later through triggerCharClass end up in this trigger.
		AutoReplaceTrigger trigger = new AutoReplaceTrigger(type, triggerCharClass);
		trigger.XmlLoadInfo = new StringListHolder();
		bool allowGlobalLookupValue = true;
		
		string allowGlobalLookupText = reader.GetAttribute(DynamicLanguageXmlConstants.ATTR_ALLOWGLOBALLOOKUP);
		if (allowGlobalLookupText != null) {
			try {
				// Boolean.Parse accepts "True" or "False" in any case. Unparsable text is ignored
				// and leaves the default of true.
				allowGlobalLookupValue = Boolean.Parse(allowGlobalLookupText);
			}
			catch {}
		}
		trigger.AllowGlobalLookup = allowGlobalLookupValue;
		// The trigger is registered before its children are read. Entries in XmlLoadInfo are
		// resolved later, not here.
		dynamicLanguage.Triggers.Add(trigger);

		// An empty element has no end tag. Reading on would consume the following siblings.
		if (reader.IsEmptyElement)
			return;

		int depth = reader.Depth;
		reader.Read();

		// The loop ends on the first node at or above the starting depth, which is this element's
		// end tag. The caller's own Read then moves past it.
		while (!reader.EOF) {
			if (reader.Depth <= depth)
				break;

			switch (reader.NodeType) {
				case System.Xml.XmlNodeType.Element:
					// IsInterned returns null for names outside the intern pool, so those never
					// match and are skipped. Matching by reference relies on the constants being
					// interned.
					var elementName = string.IsInterned(reader.Name);
					if (ReferenceEquals(elementName, DynamicLanguageXmlConstants.TRIGGERCHARACTERS_ELEMENT))
						this.ReadCharClassChildren(dynamicLanguage, reader, triggerCharClass);
					else if (ReferenceEquals(elementName, DynamicLanguageXmlConstants.REPLACEMENTFORMAT_ELEMENT))
						this.ReadTriggerChildren(dynamicLanguage, reader, trigger);
					else {
						// No handler, so skip past the element
						this.SkipXmlNode(dynamicLanguage, reader, DynamicLanguageXmlConstants.SKIP_XML_NODE_ELEMENT);
					}
					break;
			}

			reader.Read();
		}
	}

	/// <summary>
	/// Deserializes the child elements that hold the replacement entries of a trigger.
	/// </summary>
	private void ReadTriggerChildren(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader, AutoReplaceTrigger trigger) {
		if (!reader.IsEmptyElement) {
			int depth = reader.Depth;
			reader.Read();

			while (!reader.EOF) {
				if (reader.Depth <= depth)
					break;

				switch (reader.NodeType) {
					case System.Xml.XmlNodeType.Element:
						string elementName = reader.Name;
						// The null check guards the reference comparison. Any element other than
						// the expected one is skipped whole.
						if ((elementName != null) && ReferenceEquals(String.IsInterned(elementName), DynamicLanguageXmlConstants.VALID_LEXICAL_STATE_ELEMENT))
							this.LoadTriggerText(dynamicLanguage, reader, trigger);
						else
							this.SkipXmlNode(dynamicLanguage, reader, DynamicLanguageXmlConstants.SKIP_XML_NODE_ELEMENT);
						break;
				}

				reader.Read();
			}
		}
	}

	/// <summary>
	/// Deserializes a replacement entry of a trigger.
	/// </summary>
	private void LoadTriggerText(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader, AutoReplaceTrigger trigger) {
		// Deserialize the "type" attribute
		string type = this.ReadAttribute(dynamicLanguage, reader, DynamicLanguageXmlConstants.VALID_LEXICAL_STATE_ELEMENT, DynamicLanguageXmlConstants.ATTR_KEY);

		// Store the replacement format to post-load
		trigger.XmlLoadInfo.Items.Add(type);

		// Don't process inner nodes (not allowed anyway)
		if (!reader.IsEmptyElement) {
			int depth = reader.Depth;
			reader.Read();

			while (!reader.EOF) {
				if (reader.Depth <= depth)
					break;

				switch (reader.NodeType) {
					case System.Xml.XmlNodeType.Element:
						// Skip any nested elements
						var elementName = reader.Name;
						// Nested elements carry no meaning here and are skipped with all their
						// content.
						this.SkipXmlNode(dynamicLanguage, reader, DynamicLanguageXmlConstants.SKIP_XML_NODE_ELEMENT);
						break;
				}

				reader.Read();
			}
		}
	}

	/// <summary>
	/// Deserializes a trigger character element.
	/// </summary>
	private void LoadCharClass(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader, CharClass charClass) {
		string chars = this.ReadAttribute(dynamicLanguage, reader, DynamicLanguageXmlConstants.TRIGGERCHARACTERS_ELEMENT, DynamicLanguageXmlConstants.ATTR_CHARACTERS);
		
		// Only the first character of the attribute is used, and the rest is ignored. A null or
		// empty value throws here.
		charClass.Add(chars[0]);

		if (!reader.IsEmptyElement) {
			int depth = reader.Depth;
			reader.Read();

			// PRECONDITION:  This reader is positioned on an XmlNodeType.Element
			while (!reader.EOF) {
				if (reader.Depth <= depth)
					break;

				switch (reader.NodeType) {
					case System.Xml.XmlNodeType.Element:
						// Skip any nested elements
						var elementName = reader.Name;
						this.SkipXmlNode(dynamicLanguage, reader, DynamicLanguageXmlConstants.SKIP_XML_NODE_ELEMENT);
						break;
				}

				reader.Read();
			}
		}
	}

	/// <summary>
	/// Deserializes the trigger characters element.
	/// This method also handles reading past the current element.
	/// </summary>
	private void ReadCharClassChildren(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader, CharClass charClass) {
		if (!reader.IsEmptyElement) {
			int depth = reader.Depth;
			reader.Read();
			
			while (!reader.EOF) {
				if (reader.Depth <= depth)
					break;

				switch (reader.NodeType) {
					case System.Xml.XmlNodeType.Element:
						string elementName = reader.Name;
						if ((elementName != null) && ReferenceEquals(String.IsInterned(elementName), DynamicLanguageXmlConstants.CHARACTERS_ELEMENT))
							this.LoadCharClass(dynamicLanguage, reader, charClass);
						else
							this.SkipXmlNode(dynamicLanguage, reader, DynamicLanguageXmlConstants.SKIP_XML_NODE_ELEMENT);
						break;
				}

				reader.Read();
			}
		}
	}

	/// <summary>
	/// Deserializes the example text element.
	/// This method also handles reading past the current element.
	/// </summary>
	private void LoadExampleText(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader) {
		string exampleText = null;

		if (!reader.IsEmptyElement) {
			int depth = reader.Depth;
			reader.Read();

			while (!reader.EOF) {
				if (reader.Depth <= depth)
					break;

				switch (reader.NodeType) {
					case System.Xml.XmlNodeType.Text:
						// A later text or CDATA node overwrites an earlier one, so only the last
						// run read is kept.
						exampleText = reader.ReadString();
						break;
						
					case System.Xml.XmlNodeType.Element:
						// Skip any nested elements
						var elementName = reader.Name;
						this.SkipXmlNode(dynamicLanguage, reader, DynamicLanguageXmlConstants.SKIP_XML_NODE_ELEMENT);
						break;
						
					case System.Xml.XmlNodeType.Attribute:
						// Skip attributes
						break;
						
					case System.Xml.XmlNodeType.CDATA:
						exampleText = reader.ReadString();
						break;
						
					default:
						break;
				}

				reader.Read();
			}
		}
		
		// If there is no text at all, any existing ExampleText is left unchanged. Otherwise
		// surrounding whitespace is trimmed.
		if (exampleText != null)
			dynamicLanguage.ExampleText = exampleText.Trim();
	}

	/// <summary>
	/// Deserializes a lexical pattern element.
	/// This method also handles reading past the current element.
	/// </summary>
	private void LoadLexicalPattern(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader, LexicalPatternGroup patternGroup) {
		string pattern = this.ReadAttribute(dynamicLanguage, reader, DynamicLanguageXmlConstants.PATTERN_ELEMENT, DynamicLanguageXmlConstants.ATTR_VALUE);

		// Add the lexical pattern
		LexicalPattern lexicalPattern = new LexicalPattern(pattern);
		// The pattern is added even when the attribute was reported missing, as long as the report
		// returns.
		patternGroup.Add(lexicalPattern);
		
		if (!reader.IsEmptyElement) {
			int depth = reader.Depth;
			reader.Read();

			// PRECONDITION:  This reader is positioned on an XmlNodeType.Element
			while (!reader.EOF) {
				if (reader.Depth <= depth)
					break;

				switch (reader.NodeType) {
					case System.Xml.XmlNodeType.Element:
						// Skip any nested elements
						var elementName = reader.Name;
						this.SkipXmlNode(dynamicLanguage, reader, DynamicLanguageXmlConstants.SKIP_XML_NODE_ELEMENT);
						break;
				}

				reader.Read();
			}
		}
	}

	/// <summary>
	/// Deserializes a lexical state reference element.
	/// This method also handles reading past the current element.
	/// </summary>
	private void LoadLexicalStateName(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader, DynamicLexicalState lexicalState) {
		string name = this.ReadAttribute(dynamicLanguage, reader, DynamicLanguageXmlConstants.LEXICAL_STATE_ELEMENT, DynamicLanguageXmlConstants.ATTR_KEY);

		// Keys are stored unresolved, in document order, to be matched to states after loading.
		// The same key can be added twice.
		lexicalState.XmlLoadInfo.ChildLexicalStateKeys.Add(name);
		
		if (!reader.IsEmptyElement) {
			int depth = reader.Depth;
			reader.Read();

			// PRECONDITION:  This reader is positioned on an XmlNodeType.Element
			while (!reader.EOF) {
				if (reader.Depth <= depth)
					break;

				switch (reader.NodeType) {
					case System.Xml.XmlNodeType.Element:
						// Skip any nested elements
						var elementName = reader.Name;
						this.SkipXmlNode(dynamicLanguage, reader, DynamicLanguageXmlConstants.SKIP_XML_NODE_ELEMENT);
						break;
				}

				reader.Read();
			}
		}
	}

	/// <summary>
	/// Deserializes the lexical state references of a lexical state.
	/// </summary>
	private void ReadLexicalStateChildren(DynamicSyntaxLanguage dynamicLanguage, System.Xml.XmlTextReader reader, DynamicLexicalState lexicalState) {
		if (!reader.IsEmptyElement) {
			int depth = reader.Depth;
			reader.Read();

			// PRECONDITION:  This reader is positioned on an XmlNodeType.Element
			while (!reader.EOF) {
				if (reader.Depth <= depth)
					break;

				switch (reader.NodeType) {
					case System.Xml.XmlNodeType.Element:
						string elementName = reader.Name;
						// Only lexical state references are read. Any other element is skipped
						// along with its subtree.
						if ((elementName != null) && ReferenceEquals(String.IsInterned(elementName), DynamicLanguageXmlConstants.LEXICAL_STATE_ELEMENT))
							this.LoadLexicalStateName(dynamicLanguage, reader, lexicalState);
						else
							this.SkipXmlNode(dynamicLanguage, reader, DynamicLanguageXmlConstants.SKIP_XML_NODE_ELEMENT);
						break;
				}

				reader.Read();
			}
		}
	}
}
