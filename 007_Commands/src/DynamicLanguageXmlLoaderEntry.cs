using System;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Xml;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

/// <summary>
/// The entry points of the dynamic language XML loader and its error reporting.
/// </summary>
internal partial class DynamicLanguageXmlLoader {

	/// <summary>
	/// Loads the languages of a definition document and resolves their references.
	/// </summary>
	/// <param name="designerHost">The designer host that creates the language components, or <see langword="null"/>.</param>
	/// <param name="reader">The <see cref="XmlTextReader"/> positioned at the start of the document.</param>
	/// <param name="path">The path of the definition file, or <see langword="null"/>; includes are relative to its folder.</param>
	/// <param name="language">An existing language to load the first definition into, or <see langword="null"/>.</param>
	/// <returns>The loaded languages; the first is the language of the document.</returns>
	internal SyntaxLanguageCollection LoadFullLanguageFromXml(IDesignerHost designerHost, XmlTextReader reader, string path, DynamicSyntaxLanguage language) {
		return this.ReadSyntaxLanguages(designerHost, reader, path, language);
	}

	/// <summary>
	/// Saves a language and the child languages it includes as a definition document; a language with child languages is
	/// written with them within a <c>SyntaxLanguages</c> element.
	/// </summary>
	/// <param name="language">The <see cref="DynamicSyntaxLanguage"/> to save.</param>
	/// <param name="writer">The <see cref="XmlTextWriter"/> to write to.</param>
	internal void SaveFullLanguageToXml(DynamicSyntaxLanguage language, XmlTextWriter writer) {
		bool hasChildLanguages = (language.ChildLanguages.Count > 0);
		writer.WriteStartDocument();
		if (hasChildLanguages)
			writer.WriteStartElement("SyntaxLanguages");
		this.WriteLanguage(language, writer, new StringCollection());
		if (hasChildLanguages)
			writer.WriteEndElement();
		writer.WriteEndDocument();
	}

	/// <summary>
	/// Reads the attributes of a lexical pattern group that name other objects of the language; they are resolved once the
	/// whole language is loaded.
	/// </summary>
	/// <param name="reader">The <see cref="XmlTextReader"/> positioned on the pattern group element.</param>
	/// <param name="lexicalPatternGroup">The <see cref="LexicalPatternGroup"/> whose load information is set.</param>
	private void ReadLexicalPatternGroupReferences(XmlTextReader reader, LexicalPatternGroup lexicalPatternGroup) {
		LexicalPatternGroupXmlInfo loadInfo = lexicalPatternGroup.XmlLoadInfo;
		loadInfo.ClassName = reader.GetAttribute("ClassName");
		loadInfo.HighlightingStyleKey = reader.GetAttribute("HighlightingStyle");
		loadInfo.StartBracketKey = reader.GetAttribute("StartBracket");
		loadInfo.EndBracketKey = reader.GetAttribute("EndBracket");
	}

	/// <summary>
	/// Writes a lexical pattern group and its patterns.
	/// </summary>
	/// <param name="language">The <see cref="DynamicSyntaxLanguage"/> being saved.</param>
	/// <param name="writer">The <see cref="XmlTextWriter"/> to write to.</param>
	/// <param name="lexicalPatternGroup">The <see cref="LexicalPatternGroup"/> to write, or <see langword="null"/>.</param>
	private void WriteLexicalPatternGroup(DynamicSyntaxLanguage language, XmlTextWriter writer, LexicalPatternGroup lexicalPatternGroup) {
		if (lexicalPatternGroup == null)
			return;
		DynamicLexicalScope lexicalScope = lexicalPatternGroup.Parent as DynamicLexicalScope;
		writer.WriteStartElement("LexicalPatternGroup");
		writer.WriteAttributeString("Type", lexicalPatternGroup.Type.ToString());
		if (lexicalScope != null)
			writer.WriteAttributeString("ClassName", (lexicalScope.StartLexicalPatternGroup == lexicalPatternGroup ? "StartLexicalPattern" : "EndLexicalPattern"));
		writer.WriteAttributeString("TokenKey", lexicalPatternGroup.TokenKey);
		writer.WriteAttributeString("TokenID", lexicalPatternGroup.TokenID.ToString());
		if (lexicalPatternGroup.HighlightingStyle != null)
			writer.WriteAttributeString("HighlightingStyle", lexicalPatternGroup.HighlightingStyle.Key);
		if ((lexicalScope == null) && (lexicalPatternGroup.StartBracket != null))
			writer.WriteAttributeString("StartBracket", lexicalPatternGroup.StartBracket.Key);
		if ((lexicalScope == null) && (lexicalPatternGroup.EndBracket != null))
			writer.WriteAttributeString("EndBracket", lexicalPatternGroup.EndBracket.Key);
		if (lexicalPatternGroup.LookBehindPattern != null)
			writer.WriteAttributeString("LookBehindPattern", lexicalPatternGroup.LookBehindPattern);
		if (lexicalPatternGroup.CaseSensitivity != CaseSensitivity.Sensitive)
			writer.WriteAttributeString("CaseSensitivity", lexicalPatternGroup.CaseSensitivity.ToString());
		if (lexicalPatternGroup.IsWhitespace)
			writer.WriteAttributeString("IsWhitespace", "True");
		if (lexicalPatternGroup.IsContentDivider)
			writer.WriteAttributeString("IsContentDivider", "True");
		foreach (LexicalPattern lexicalPattern in lexicalPatternGroup) {
			writer.WriteStartElement("LexicalPattern");
			writer.WriteAttributeString("Value", lexicalPattern.Pattern);
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Reports a required attribute that is missing or empty.
	/// </summary>
	private void HandleMissingRequiredXmlNode(DynamicSyntaxLanguage language, XmlTextReader reader, string name) {
		this.ReportError(language, reader, String.Format("The required attribute \"{0}\" is missing or empty.", name));
	}

	/// <summary>
	/// Reports an element that is not allowed where it stands.
	/// </summary>
	private void HandleUnknownElement(DynamicSyntaxLanguage language, XmlTextReader reader, string parentName) {
		this.ReportUnexpectedElement(language, reader, parentName);
	}

	/// <summary>
	/// Reports an error of the definition as an <see cref="InvalidLanguageDefinitionException"/>.
	/// </summary>
	private void ReportError(DynamicSyntaxLanguage language, XmlTextReader reader, string message) {
		this.ReportError(language, reader, message, null);
	}

	/// <summary>
	/// Reports an error of the definition as an <see cref="InvalidLanguageDefinitionException"/>.
	/// </summary>
	private void ReportError(DynamicSyntaxLanguage language, XmlTextReader reader, string message, Exception innerException) {
		string text = message;
		if ((language != null) && (language.Key != null))
			text = String.Format("Language '{0}': {1}", language.Key, text);
		if (reader != null)
			text = String.Format("{0} (line {1}, position {2})", text, reader.LineNumber, reader.LinePosition);
		throw new InvalidLanguageDefinitionException(text, innerException);
	}

	/// <summary>
	/// Reports an element where another is expected.
	/// </summary>
	private void ReportInvalidElement(DynamicSyntaxLanguage language, XmlTextReader reader, string expectedName) {
		this.ReportError(language, reader, String.Format("The element \"{0}\" is not valid here; \"{1}\" is expected.", reader.Name, expectedName));
	}

	/// <summary>
	/// Reports a required element that is missing.
	/// </summary>
	private void ReportMissingElement(DynamicSyntaxLanguage language, XmlTextReader reader, string name) {
		this.ReportError(language, reader, String.Format("The required element \"{0}\" is missing.", name));
	}

	/// <summary>
	/// Reports an element that is not allowed within its parent.
	/// </summary>
	private void ReportUnexpectedElement(DynamicSyntaxLanguage language, XmlTextReader reader, string parentName) {
		this.ReportError(language, reader, String.Format("The element \"{0}\" is not allowed within \"{1}\".", reader.Name, parentName));
	}

	/// <summary>
	/// Reports a problem of the definition that does not stop the load.
	/// </summary>
	private void ReportWarning(DynamicSyntaxLanguage language, XmlTextReader reader, string message) {
		System.Diagnostics.Trace.WriteLine(String.Format("{0} (line {1})", message, (reader != null ? reader.LineNumber : 0)));
	}

	/// <summary>
	/// Skips the current element and its content; the caller's next read moves past its end.
	/// </summary>
	private void SkipXmlNode(DynamicSyntaxLanguage language, XmlTextReader reader, string name) {
		if (reader.IsEmptyElement)
			return;
		int depth = reader.Depth;
		reader.Read();
		while ((!reader.EOF) && ((reader.Depth > depth) || (reader.NodeType != XmlNodeType.EndElement)))
			reader.Read();
	}
}
