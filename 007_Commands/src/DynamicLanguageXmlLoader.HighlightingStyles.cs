/*
 * Builds a DynamicSyntaxLanguage from an XML definition by walking an XmlTextReader element by
 * element. ReadLanguage creates or reuses the language, applies its root attributes and hands each
 * known child element to a matching reader method, with HighlightingStyles going to
 * ReadHighlightingStyles, which calls ReadHighlightingStyle for each style. Each reader method is
 * entered positioned on its own start element and returns positioned on that element's last node,
 * so the caller's following reader.Read() moves past it. Unexpected child elements are passed to
 * ReportUnexpectedElement instead of being silently skipped.
 */
using System;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using System.Xml;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using QuaneniaSoftware.WinUICore.Input;

internal partial class DynamicLanguageXmlLoader
{
    /// <summary>
    /// Turns one HighlightingStyle element's attributes into a HighlightingStyle and adds it to the
    /// language. Key is read through ReadAttribute, while every other attribute is optional: when
    /// an attribute is absent the property keeps whatever value the constructor gave it.
    /// Enum-valued attributes are matched case-insensitively except CursorModifierKeys.
    /// </summary>
    private void ReadHighlightingStyle(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        string key;
        string fontFamilyName;
        HighlightingStyle highlightingStyle;
        string bold;
        string borderColor;
        string borderCornerStyle;
        string borderStyle;
        string cursorModifierKeys;
        string fontSize;
        string italic;
        string strikeOutColor;
        string strikeOutStyle;
        string strikeOutWeight;
        string underlineColor;
        string underlineStyle;
        string underlineWeight;
        key = this.ReadAttribute(language, reader, "HighlightingStyle", "Key");
        fontFamilyName = reader.GetAttribute("FontFamilyName");
        string foreColor = reader.GetAttribute("ForeColor");
        // A missing ForeColor or BackColor is passed to the constructor as an empty string rather
        // than null.
        if (foreColor == null)
        {
            foreColor = "";
        }
        string backColor = reader.GetAttribute("BackColor");
        if (backColor == null)
        {
            backColor = "";
        }
        highlightingStyle = new HighlightingStyle(key, reader.GetAttribute("Name"), foreColor, backColor);
        bold = reader.GetAttribute("Bold");
        if (bold != null)
        {
            highlightingStyle.Bold = (QuaneniaSoftware.ComponentModel.DefaultableBoolean)Enum.Parse(typeof(QuaneniaSoftware.ComponentModel.DefaultableBoolean), bold, true);
        }
        borderColor = reader.GetAttribute("BorderColor");
        if (borderColor != null)
        {
            // Border, strike-out and underline colors go through UIColor.FromWebColor and are then
            // converted with ToColor before assignment.
            highlightingStyle.BorderColor = UIColor.FromWebColor(borderColor).ToColor();
        }
        borderCornerStyle = reader.GetAttribute("BorderCornerStyle");
        if (borderCornerStyle != null)
        {
            highlightingStyle.BorderCornerStyle = (HighlightingStyleBorderCornerStyle)Enum.Parse(typeof(HighlightingStyleBorderCornerStyle), borderCornerStyle, true);
        }
        borderStyle = reader.GetAttribute("BorderStyle");
        if (borderStyle != null)
        {
            highlightingStyle.BorderStyle = (HighlightingStyleLineStyle)Enum.Parse(typeof(HighlightingStyleLineStyle), borderStyle, true);
        }
        highlightingStyle.CursorName = reader.GetAttribute("CursorName");
        cursorModifierKeys = reader.GetAttribute("CursorModifierKeys");
        if (cursorModifierKeys != null)
        {
            // CursorModifierKeys is parsed case-sensitively, and any parse failure is swallowed,
            // so a bad value leaves the property at its default instead of stopping the load.
            try
            {
                highlightingStyle.CursorModifierKeys = (ModifierKeys)Enum.Parse(typeof(ModifierKeys), cursorModifierKeys);
            }
            catch
            {
            }
        }
        highlightingStyle.FontFamilyName = fontFamilyName;
        fontSize = reader.GetAttribute("FontSize");
        if (fontSize != null)
        {
            // Parsing with the invariant culture makes "10.5" mean ten and a half on every
            // machine, whatever the current locale's decimal separator.
            highlightingStyle.FontSize = float.Parse(fontSize, CultureInfo.InvariantCulture);
        }
        italic = reader.GetAttribute("Italic");
        if (italic != null)
        {
            highlightingStyle.Italic = (QuaneniaSoftware.ComponentModel.DefaultableBoolean)Enum.Parse(typeof(QuaneniaSoftware.ComponentModel.DefaultableBoolean), italic, true);
        }
        strikeOutColor = reader.GetAttribute("StrikeOutColor");
        if (strikeOutColor != null)
        {
            highlightingStyle.StrikeOutColor = UIColor.FromWebColor(strikeOutColor).ToColor();
        }
        strikeOutStyle = reader.GetAttribute("StrikeOutStyle");
        if (strikeOutStyle != null)
        {
            highlightingStyle.StrikeOutStyle = (HighlightingStyleLineStyle)Enum.Parse(typeof(HighlightingStyleLineStyle), strikeOutStyle, true);
        }
        strikeOutWeight = reader.GetAttribute("StrikeOutWeight");
        if (strikeOutWeight != null)
        {
            highlightingStyle.StrikeOutWeight = (HighlightingStyleLineWeight)Enum.Parse(typeof(HighlightingStyleLineWeight), strikeOutWeight, true);
        }
        underlineColor = reader.GetAttribute("UnderlineColor");
        if (underlineColor != null)
        {
            highlightingStyle.UnderlineColor = UIColor.FromWebColor(underlineColor).ToColor();
        }
        underlineStyle = reader.GetAttribute("UnderlineStyle");
        // UnderlineStyle takes precedence, and the older Underline attribute is read only when
        // UnderlineStyle is absent.
        if (underlineStyle == null)
        {
            underlineStyle = reader.GetAttribute("Underline");
        }
        if (underlineStyle != null)
        {
            // The values "simple" and "dotted" are rewritten to the enum names Solid and Dot, so
            // Underline="Simple" becomes "Solid" before Enum.Parse. Any other text goes to
            // Enum.Parse unchanged.
            switch (underlineStyle.ToLower())
            {
                case "simple":
                    underlineStyle = "Solid";
                    break;
                case "dotted":
                    underlineStyle = "Dot";
                    break;
            }
            highlightingStyle.UnderlineStyle = (HighlightingStyleLineStyle)Enum.Parse(typeof(HighlightingStyleLineStyle), underlineStyle, true);
        }
        underlineWeight = reader.GetAttribute("UnderlineWeight");
        if (underlineWeight != null)
        {
            highlightingStyle.UnderlineWeight = (HighlightingStyleLineWeight)Enum.Parse(typeof(HighlightingStyleLineWeight), underlineWeight, true);
        }
        // The style is added before its content is scanned, so it is registered even if child
        // elements are then reported.
        language.HighlightingStyles.Add(highlightingStyle);
        // An empty element has no end tag, so returning here leaves the reader on the element
        // itself for the caller to advance.
        if (reader.IsEmptyElement)
        {
            return;
        }
        int depth = reader.Depth;
        reader.Read();
        // HighlightingStyle allows no children: every element found below it, at any nesting
        // depth, is reported as unexpected, and the loop ends on the closing tag at the starting
        // depth.
        while (!reader.EOF && reader.Depth > depth)
        {
            if (reader.NodeType != XmlNodeType.Element)
            {
                reader.Read();
                continue;
            }
            this.ReportUnexpectedElement(language, reader, "HighlightingStyle");
            reader.Read();
        }
    }

    /// <summary>
    /// Walks the children of a HighlightingStyles element, sending each HighlightingStyle to
    /// ReadHighlightingStyle and reporting any other element. Text, comments and whitespace are
    /// skipped. An empty element adds no styles and leaves the reader where it was.
    /// </summary>
    private void ReadHighlightingStyles(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        int depth;
        if (!reader.IsEmptyElement)
        {
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && reader.Depth > depth)
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    reader.Read();
                    continue;
                }
                if (reader.Name == "HighlightingStyle")
                {
                    ReadHighlightingStyle(language, reader);
                }
                else
                {
                    this.ReportUnexpectedElement(language, reader, "HighlightingStyles");
                }
                // Each child reader returns on its child's last node, so this Read moves on to the
                // next sibling or to the closing tag.
                reader.Read();
            }
        }
    }

    /// <summary>
    /// Creates or reuses the language named by the root element, applies its attributes, reads its
    /// sections and makes sure a DefaultState lexical state exists. When existingLanguage is given
    /// it is filled in place and no new instance is created. The path, when given, is recorded in
    /// XmlLoadInfo.
    /// </summary>
    private DynamicSyntaxLanguage ReadLanguage(IDesignerHost designerHost, XmlTextReader reader, string path, DynamicSyntaxLanguage existingLanguage)
    {
        string key;
        string descriptor;
        bool isSecure;
        string secure;
        string typeName;
        DynamicSyntaxLanguage dynamicSyntaxLanguage;
        Type type;
        DefaultWordBreakFinder wordBreakFinder;
        string wordChars;
        string idTypeName;
        int depth;
        // Null is passed as the language here because the language object has not been created
        // yet.
        key = ReadAttribute(null, reader, "LexicalState", "ID");
        descriptor = ReadAttribute(null, reader, "LexicalState", "Type");
        if (descriptor != "Language")
        {
            ReportError(null, reader, "Error loading \"LexicalState\" - \"Type\" attribute \"" + descriptor + "\" is not \"Language\".");
        }
        // Secure defaults to true. A value that bool.Parse cannot read is ignored, so it also
        // stays true.
        isSecure = true;
        secure = ReadAttribute(null, reader, "LexicalState", "Secure");
        if (secure != null)
        {
            try
            {
                isSecure = bool.Parse(secure);
            }
            catch
            {
            }
        }
        typeName = reader.GetAttribute("LanguageType");
        dynamicSyntaxLanguage = existingLanguage;
        if (dynamicSyntaxLanguage == null)
        {
            // Without LanguageType the base DynamicSyntaxLanguage is used. With a designer host
            // the instance comes from CreateComponent so that the host creates it, and otherwise
            // it is constructed directly.
            if (typeName == null)
            {
                if (designerHost == null)
                {
                    dynamicSyntaxLanguage = new DynamicSyntaxLanguage();
                }
                else
                {
                    dynamicSyntaxLanguage = (DynamicSyntaxLanguage)designerHost.CreateComponent(typeof(DynamicSyntaxLanguage));
                }
            }
            else
            {
                type = ResolveType(typeName);
                if (type == null)
                {
                    ReportError(null, reader, string.Format("Error loading \"language\" - Unable to resolve type \"{0}\".", typeName));
                }
                if (!type.IsSubclassOf(typeof(DynamicSyntaxLanguage)))
                {
                    ReportError(null, reader, string.Format("Error loading \"language\" - Type \"{0}\" is not valid or not a subclass of \"DynamicSyntaxLanguage\".", typeName));
                }
                if (designerHost == null)
                {
                    try
                    {
                        // A named type must be a subclass of DynamicSyntaxLanguage and is created
                        // through its parameterless constructor when no designer host is present.
                        dynamicSyntaxLanguage = (DynamicSyntaxLanguage)Activator.CreateInstance(type, new object[0]);
                    }
                    catch (Exception ex)
                    {
                        ReportError(null, reader, string.Format("Error loading \"language\" - Unable to resolve type \"{0}\".\r\n{1}.", typeName, ex.Message));
                    }
                }
                else
                {
                    dynamicSyntaxLanguage = (DynamicSyntaxLanguage)designerHost.CreateComponent(type);
                }
            }
        }
        dynamicSyntaxLanguage.IsUpdating = true;
        dynamicSyntaxLanguage.SetKey(key);
        // A language loaded under a designer host is never marked secure, whatever the Secure
        // attribute says.
        dynamicSyntaxLanguage.SetSecure(isSecure && designerHost == null);
        dynamicSyntaxLanguage.XmlLoadInfo = new StringPair();
        // The direct cast requires the language's WordBreakFinder to be a DefaultWordBreakFinder,
        // and throws InvalidCastException for any other type.
        wordBreakFinder = (DefaultWordBreakFinder)dynamicSyntaxLanguage.WordBreakFinder;
        // For a path such as "grammars/Lang.xml", FirstValue becomes "Lang.xml" and SecondValue
        // becomes the absolute directory with a trailing separator. With a null path, FirstValue
        // is left unset and SecondValue is null.
        if (path != null)
        {
            dynamicSyntaxLanguage.XmlLoadInfo.FirstValue = Path.GetFileName(path);
            path = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path += Path.DirectorySeparatorChar;
            }
        }
        dynamicSyntaxLanguage.XmlLoadInfo.SecondValue = path;
        wordChars = reader.GetAttribute("WordChars");
        if (wordChars != null)
        {
            // A new CharClass replaces any existing one, and each character of the attribute
            // becomes a member, so WordChars="_$" adds exactly '_' and '$'. WordStandaloneChars
            // below is handled the same way.
            wordBreakFinder.WordContainsAdditionalCharacters = new CharClass();
            foreach (char c in wordChars)
            {
                wordBreakFinder.WordContainsAdditionalCharacters.Add(c);
            }
        }
        wordChars = reader.GetAttribute("WordStandaloneChars");
        if (wordChars != null)
        {
            wordBreakFinder.WordStandaloneCharacters = new CharClass();
            foreach (char c in wordChars)
            {
                wordBreakFinder.WordStandaloneCharacters.Add(c);
            }
        }
        idTypeName = reader.GetAttribute("LexicalStateIDType");
        if (idTypeName != null)
        {
            dynamicSyntaxLanguage.LexicalStateIDType = ResolveType(idTypeName);
            if (dynamicSyntaxLanguage.LexicalStateIDType == null)
            {
                ReportError(dynamicSyntaxLanguage, reader, string.Format("Error loading \"language\" - Unable to resolve type \"{0}\" for LexicalStateIDType.", idTypeName));
            }
        }
        // The type used for TokenIDType is read from the attribute named TokenID.
        idTypeName = reader.GetAttribute("TokenID");
        if (idTypeName != null)
        {
            dynamicSyntaxLanguage.TokenIDType = ResolveType(idTypeName);
            if (dynamicSyntaxLanguage.TokenIDType == null)
            {
                ReportError(dynamicSyntaxLanguage, reader, string.Format("Error loading \"language\" - Unable to resolve type \"{0}\" for TokenIDType.", idTypeName));
            }
        }
        if (!reader.IsEmptyElement)
        {
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && reader.Depth > depth)
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    reader.Read();
                    continue;
                }
                // Each section reader consumes its whole element, so sections may appear in any
                // order and more than once. Repeated sections are read again into the same
                // language.
                switch (reader.Name)
                {
                    case "ExampleText":
                        LoadExampleText(dynamicSyntaxLanguage, reader);
                        break;
                    case "LexicalMacros":
                        ReadLexicalMacros(dynamicSyntaxLanguage, reader);
                        break;
                    case "LanguageProperties":
                        ReadLanguageElements(dynamicSyntaxLanguage, reader);
                        break;
                    case "LexicalStates":
                        ReadLexicalStates(dynamicSyntaxLanguage, reader);
                        break;
                    case "HighlightingStyles":
                        ReadHighlightingStyles(dynamicSyntaxLanguage, reader);
                        break;
                    case "Triggers":
                        this.ReadLanguageElement(dynamicSyntaxLanguage, reader);
                        break;
                    default:
                        this.ReportUnexpectedElement(dynamicSyntaxLanguage, reader, "LexicalState");
                        break;
                }
                reader.Read();
            }
        }
        // Every language must define a lexical state with ID DefaultState, which becomes
        // DefaultLexicalState. The check comes after all sections are read because the states are
        // added by ReadLexicalStates.
        if (!dynamicSyntaxLanguage.LexicalStates.Contains("DefaultState"))
        {
            ReportMissingElement(dynamicSyntaxLanguage, reader, "LexicalState ID=\"DefaultState\"");
        }
        dynamicSyntaxLanguage.DefaultLexicalState = dynamicSyntaxLanguage.LexicalStates["DefaultState"];
        return dynamicSyntaxLanguage;
    }
}
