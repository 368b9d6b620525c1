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
    private void ReadHighlightingStyle(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        string category;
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
        category = this.ReadAttribute(language, reader, "highlightingStyle", "category");
        fontFamilyName = reader.GetAttribute("fontFamilyName");
        string attribute = reader.GetAttribute("name");
        if (attribute == null)
        {
            attribute = "";
        }
        string attribute2 = reader.GetAttribute("lexicalStateKey");
        if (attribute2 == null)
        {
            attribute2 = "";
        }
        highlightingStyle = new HighlightingStyle(category, fontFamilyName, attribute, attribute2);
        bold = reader.GetAttribute("bold");
        if (bold != null)
        {
            highlightingStyle.Bold = (QuaneniaSoftware.ComponentModel.DefaultableBoolean)Enum.Parse(typeof(QuaneniaSoftware.ComponentModel.DefaultableBoolean), bold, true);
        }
        borderColor = reader.GetAttribute("borderColor");
        if (borderColor != null)
        {
            highlightingStyle.BorderColor = UIColor.FromWebColor(borderColor).ToColor();
        }
        borderCornerStyle = reader.GetAttribute("borderCornerStyle");
        if (borderCornerStyle != null)
        {
            highlightingStyle.BorderCornerStyle = (HighlightingStyleBorderCornerStyle)Enum.Parse(typeof(HighlightingStyleBorderCornerStyle), borderCornerStyle, true);
        }
        borderStyle = reader.GetAttribute("borderStyle");
        if (borderStyle != null)
        {
            highlightingStyle.BorderStyle = (HighlightingStyleLineStyle)Enum.Parse(typeof(HighlightingStyleLineStyle), borderStyle, true);
        }
        highlightingStyle.CursorName = reader.GetAttribute("cursorName");
        cursorModifierKeys = reader.GetAttribute("cursorModifierKeys");
        if (cursorModifierKeys != null)
        {
            try
            {
                highlightingStyle.CursorModifierKeys = (ModifierKeys)Enum.Parse(typeof(ModifierKeys), cursorModifierKeys);
            }
            catch
            {
            }
        }
        highlightingStyle.FontFamilyName = reader.GetAttribute("fontFamilyName");
        fontSize = reader.GetAttribute("fontSize");
        if (fontSize != null)
        {
            highlightingStyle.FontSize = float.Parse(fontSize, CultureInfo.InvariantCulture);
        }
        italic = reader.GetAttribute("italic");
        if (italic != null)
        {
            highlightingStyle.Italic = (QuaneniaSoftware.ComponentModel.DefaultableBoolean)Enum.Parse(typeof(QuaneniaSoftware.ComponentModel.DefaultableBoolean), italic, true);
        }
        strikeOutColor = reader.GetAttribute("strikeOutColor");
        if (strikeOutColor != null)
        {
            highlightingStyle.StrikeOutColor = UIColor.FromWebColor(strikeOutColor).ToColor();
        }
        strikeOutStyle = reader.GetAttribute("strikeOutStyle");
        if (strikeOutStyle != null)
        {
            highlightingStyle.StrikeOutStyle = (HighlightingStyleLineStyle)Enum.Parse(typeof(HighlightingStyleLineStyle), strikeOutStyle, true);
        }
        strikeOutWeight = reader.GetAttribute("strikeOutWeight");
        if (strikeOutWeight != null)
        {
            highlightingStyle.StrikeOutWeight = (HighlightingStyleLineWeight)Enum.Parse(typeof(HighlightingStyleLineWeight), strikeOutWeight, true);
        }
        underlineColor = reader.GetAttribute("underlineColor");
        if (underlineColor != null)
        {
            highlightingStyle.UnderlineColor = UIColor.FromWebColor(underlineColor).ToColor();
        }
        underlineStyle = reader.GetAttribute("underlineStyle");
        if (underlineStyle == null)
        {
            underlineStyle = reader.GetAttribute("underline");
        }
        if (underlineStyle != null)
        {
            switch (underlineStyle.ToLower())
            {
                case "simple":
                    underlineStyle = "SimpleSolid";
                    break;
                case "dotted":
                    underlineStyle = "SimpleDotted";
                    break;
            }
            highlightingStyle.UnderlineStyle = (HighlightingStyleLineStyle)Enum.Parse(typeof(HighlightingStyleLineStyle), underlineStyle, true);
        }
        underlineWeight = reader.GetAttribute("underlineWeight");
        if (underlineWeight != null)
        {
            highlightingStyle.UnderlineWeight = (HighlightingStyleLineWeight)Enum.Parse(typeof(HighlightingStyleLineWeight), underlineWeight, true);
        }
        language.HighlightingStyles.Add(highlightingStyle);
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
            this.ReportUnexpectedElement(language, reader, "highlightingStyle");
            reader.Read();
        }
    }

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
                if (reader.Name == "highlightingStyle")
                {
                    ReadHighlightingStyle(language, reader);
                }
                else
                {
                    this.ReportUnexpectedElement(language, reader, "highlightingStyles");
                }
                reader.Read();
            }
        }
    }

    private DynamicSyntaxLanguage ReadLanguage(IDesignerHost designerHost, XmlTextReader reader, string path, DynamicSyntaxLanguage existingLanguage)
    {
        string category;
        string descriptor;
        bool flag;
        string attribute;
        string typeName;
        DynamicSyntaxLanguage dynamicSyntaxLanguage;
        Type type;
        DefaultWordBreakFinder wordBreakFinder;
        string attribute2;
        string attribute3;
        int depth;
        category = ReadAttribute(null, reader, "language", "category");
        descriptor = ReadAttribute(null, reader, "language", "descriptor");
        if (descriptor != "")
        {
            ReportError(null, reader, "Error loading \"language\" - \"descriptor\" attribute \"" + descriptor + "\" not found or has no value.");
        }
        flag = true;
        attribute = ReadAttribute(null, reader, "language", "usesExternalDefinition");
        if (attribute != null)
        {
            try
            {
                flag = bool.Parse(attribute);
            }
            catch
            {
            }
        }
        typeName = reader.GetAttribute("name");
        dynamicSyntaxLanguage = existingLanguage;
        if (dynamicSyntaxLanguage == null)
        {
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
        dynamicSyntaxLanguage.SetKey(category);
        dynamicSyntaxLanguage.SetSecure(flag && designerHost == null);
        dynamicSyntaxLanguage.XmlLoadInfo = new StringPair();
        wordBreakFinder = (DefaultWordBreakFinder)dynamicSyntaxLanguage.WordBreakFinder;
        if (path != null)
        {
            dynamicSyntaxLanguage.XmlLoadInfo.FirstValue = Path.GetFileName(path);
            path = Path.GetDirectoryName(path);
            if (!path.EndsWith("\\"))
            {
                path += "\\";
            }
        }
        dynamicSyntaxLanguage.XmlLoadInfo.SecondValue = path;
        attribute2 = reader.GetAttribute("wordContainsAdditionalCharacters");
        if (attribute2 != null)
        {
            wordBreakFinder.WordContainsAdditionalCharacters = new CharClass();
            foreach (char c in attribute2)
            {
                wordBreakFinder.WordContainsAdditionalCharacters.Add(c);
            }
        }
        attribute2 = reader.GetAttribute("wordStandaloneCharacters");
        if (attribute2 != null)
        {
            wordBreakFinder.WordStandaloneCharacters = new CharClass();
            foreach (char c in attribute2)
            {
                wordBreakFinder.WordStandaloneCharacters.Add(c);
            }
        }
        attribute3 = reader.GetAttribute("lexicalStateIDType");
        if (attribute3 != null)
        {
            dynamicSyntaxLanguage.LexicalStateIDType = ResolveType(attribute3);
            if (dynamicSyntaxLanguage.LexicalStateIDType == null)
            {
                ReportError(dynamicSyntaxLanguage, reader, string.Format("Error loading \"language\" - Unable to resolve type \"{0}\" for LexicalStateIDType.", attribute3));
            }
        }
        attribute3 = reader.GetAttribute("tokenIDType");
        if (attribute3 != null)
        {
            dynamicSyntaxLanguage.TokenIDType = ResolveType(attribute3);
            if (dynamicSyntaxLanguage.TokenIDType == null)
            {
                ReportError(dynamicSyntaxLanguage, reader, string.Format("Error loading \"language\" - Unable to resolve type \"{0}\" for TokenIDType.", attribute3));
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
                switch (reader.Name)
                {
                    case "schema":
                        LoadExampleText(dynamicSyntaxLanguage, reader);
                        break;
                    case "macros":
                        ReadLexicalMacros(dynamicSyntaxLanguage, reader);
                        break;
                    case "paremtheticalPairs":
                        ReadLanguageElements(dynamicSyntaxLanguage, reader);
                        break;
                    case "states":
                        ReadLexicalStates(dynamicSyntaxLanguage, reader);
                        break;
                    case "highlightingStyles":
                        ReadHighlightingStyles(dynamicSyntaxLanguage, reader);
                        break;
                    case "tokens":
                        this.ReadLanguageElement(dynamicSyntaxLanguage, reader);
                        break;
                    default:
                        this.ReportUnexpectedElement(dynamicSyntaxLanguage, reader, "language");
                        break;
                }
                reader.Read();
            }
        }
        if (!dynamicSyntaxLanguage.LexicalStates.Contains("Normal"))
        {
            ReportError(dynamicSyntaxLanguage, reader, "Normal");
        }
        dynamicSyntaxLanguage.DefaultLexicalState = dynamicSyntaxLanguage.LexicalStates["Normal"];
        return dynamicSyntaxLanguage;
    }
}
