/*
 * Builds the lexical pieces of a dynamic syntax language from an XML reader: language properties,
 * lexical pattern groups, their patterns and nested lexical scopes. Every reader method follows
 * one cursor contract. It is entered positioned on a start element and records that element's
 * depth. It reads forward until the depth returns to that level, and it leaves the reader on its
 * own end element, or on the start element if the element is empty. Parent methods call a child
 * reader and then perform their own Read, so this contract keeps the loops in step. Unrecognised
 * child elements go to HandleUnknownElement, and invalid data goes to ReportError.
 */
using System;
using System.Reflection;
using System.Xml;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;

/// <summary>
/// Reads dynamic language definitions from XML.
/// </summary>
internal partial class DynamicLanguageXmlLoader {

        /// <summary>
        /// Appends one group per LexicalPatternGroup or GroupPattern child to the state, in
        /// document order.
        /// </summary>
        private void ReadStatePatternGroups(DynamicSyntaxLanguage language, XmlTextReader xmlReader, DynamicLexicalState lexicalState) {
            // An empty element has no end tag, so entering the loop would read past the parent's
            // content.
            if (xmlReader.IsEmptyElement)
                return;

            int initialDepth = xmlReader.Depth;
            xmlReader.Read();
            while (!xmlReader.EOF) {
                // Stopping at the recorded depth ends the loop on this element's own end tag, so
                // the caller's next Read moves past it.
                if (xmlReader.Depth <= initialDepth) break;

                if (xmlReader.NodeType == XmlNodeType.Element) {
                    // string.IsInterned returns null for a name not in the intern pool; such a
                    // name cannot equal any literal case label, so it falls to default and is
                    // treated as unknown.
                    switch (string.IsInterned(xmlReader.Name)) {
                        case "LexicalPatternGroup":
                            LexicalPatternGroup lexicalPatternGroup = ReadLexicalPatternGroup(language, xmlReader);
                            lexicalState.LexicalPatternGroups.Add(lexicalPatternGroup);
                            break;
                        case "GroupPattern":
                            LexicalPatternGroup group = ReadPatternGroup(language, xmlReader);
                            lexicalState.LexicalPatternGroups.Add(group);
                            break;
                        default:
                            HandleUnknownElement(language, xmlReader, "LexicalPatternGroups");
                            break;
                    }
                }

                // The child readers leave the cursor on the child's end element, so this Read
                // advances to the next sibling or to this element's end tag.
                xmlReader.Read();
            }
        }

        /// <summary>
        /// Adds the key/value pair to the language before reading any content, so the property is
        /// kept even if child elements are then reported as unknown.
        /// </summary>
        private void ReadLanguageProperties(DynamicSyntaxLanguage language, XmlTextReader xmlReader) {
            // Read the attributes
            string key = ReadAttribute(language, xmlReader, "LanguageProperty", "Key");
            string value = ReadAttribute(language, xmlReader, "LanguageProperty", "Value");
            language.Properties.Add(new SyntaxLanguageProperty(key, value));

            // Load any sub nodes
            if (!xmlReader.IsEmptyElement) {
                // A property has no child elements, so any element found is passed on as unknown
                // while the loop consumes the subtree.
                int initialDepth = xmlReader.Depth;
                xmlReader.Read();

                while (!xmlReader.EOF) {
                    if (xmlReader.Depth <= initialDepth)
                        break;

                    if (xmlReader.NodeType == XmlNodeType.Element)
                        HandleUnknownElement(language, xmlReader, "LanguageProperty");

                    xmlReader.Read();
                }
            }
        }

        /// <summary>
        /// Walks the properties container and hands each LanguageProperty child to
        /// ReadLanguageProperties.
        /// </summary>
        private void ReadLanguageElements(DynamicSyntaxLanguage language, XmlTextReader xmlReader) {
            if (xmlReader.IsEmptyElement)
                return;

            int initialDepth = xmlReader.Depth;
            xmlReader.Read();
            while (!xmlReader.EOF) {
                if (xmlReader.Depth <= initialDepth) break;

                if (xmlReader.NodeType == XmlNodeType.Element) {
                    switch (string.IsInterned(xmlReader.Name)) {
                        case "LanguageProperty":
                            ReadLanguageProperties(language, xmlReader);
                            break;
                        default:
                            HandleUnknownElement(language, xmlReader, "LanguageProperties");
                            break;
                    }
                }

                xmlReader.Read();
            }
        }

        /// <summary>
        /// Adds one pattern built from the element's value attribute to the given group; nested
        /// elements are only consumed and reported.
        /// </summary>
        private void ReadPattern(DynamicSyntaxLanguage language, XmlTextReader xmlReader, LexicalPatternGroup lexicalPatternGroup) {
            string text = ReadAttribute(language, xmlReader, DynamicLanguageXmlConstants.PATTERN_ELEMENT, DynamicLanguageXmlConstants.ATTR_VALUE);
            LexicalPattern newInlinePattern = new LexicalPattern(text);
            lexicalPatternGroup.Add(newInlinePattern);

            if (!xmlReader.IsEmptyElement) {
                int initialDepth = xmlReader.Depth;
                xmlReader.Read();
                while (!xmlReader.EOF) {
                    if (xmlReader.Depth <= initialDepth)
                        break;

                    if (xmlReader.NodeType == XmlNodeType.Element)
                        HandleUnknownElement(language, xmlReader, DynamicLanguageXmlConstants.PATTERN_ELEMENT);

                    xmlReader.Read();
                }
            }
        }

        /// <summary>
        /// Builds a regex pattern group from a GroupPattern element's attributes, then adds any
        /// nested Pattern children. Optional attributes are applied only when present, so the
        /// constructor's values remain otherwise.
        /// </summary>
        private LexicalPatternGroup ReadPatternGroup(DynamicSyntaxLanguage language, XmlTextReader xmlReader) {
            // Process attributes
            string text = ReadAttribute(language, xmlReader, "LexicalPatternGroup", "TokenKey");
            string tokenIDText = xmlReader.GetAttribute("Pattern");
            // The TokenKey attribute is read through ReadAttribute, while the other attributes use
            // GetAttribute and yield null when absent.
            LexicalPatternGroup lexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, text, null, null, tokenIDText);
            lexicalPatternGroup.XmlLoadInfo = new LexicalPatternGroupXmlInfo();
            ReadLexicalPatternGroupReferences(xmlReader, lexicalPatternGroup);
            lexicalPatternGroup.LookBehindPattern = xmlReader.GetAttribute("LookBehindPattern");

            string className = xmlReader.GetAttribute("ClassName");
            if (className != null) {
                lexicalPatternGroup.XmlLoadInfo.ClassName = className;
            }

            string isKeyText = xmlReader.GetAttribute("Key");
            if (isKeyText != null) {
                lexicalPatternGroup.Key = isKeyText;
            }

            // An explicit TokenID attribute takes precedence. If parsing it fails, an error is
            // reported and TokenID is left unset, because the else-if branch means the type lookup
            // is not attempted as a fallback.
            string tokenIDValueText = xmlReader.GetAttribute("TokenID");
            if (tokenIDValueText != null) {
                try {
                    lexicalPatternGroup.TokenID = int.Parse(tokenIDValueText.Trim());
                }
                catch (Exception ex) {
                    ReportError(language, xmlReader, string.Format("The token ID '{1}' specified for token key '{0}' is not a valid integer.", text, tokenIDValueText), ex);
                }
            }
            else if (language.TokenIDType != null) {
                bool found = false;
                // Only static fields that are enum-typed, or int constants, are considered. A key
                // matches a field with the same name, or with the same name minus a trailing
                // Token. For example, key CommentToken matches a field named CommentToken or
                // Comment.
                foreach (FieldInfo field in language.TokenIDType.GetFields()) {
                    if (!field.IsStatic)
                        continue;
                    if ((!field.FieldType.IsEnum) && ((!field.IsLiteral) || (field.FieldType != typeof(int))))
                        continue;

                    // The length check requires more than the five characters of Token, so
                    // stripping the suffix never produces an empty name.
                    if ((field.Name == text) || ((text.Length > 5) && text.EndsWith("Token") && (field.Name == text.Substring(0, text.Length - 5)))) {
                        lexicalPatternGroup.TokenID = (int)field.GetValue(null);
                        found = true;
                        break;
                    }
                }

                // With no matching field, the error names the language, the key and the type that
                // was searched.
                if (!found)
                    ReportError(language, xmlReader, string.Format("Language '{0}': no token ID matching token key '{1}' was found in '{2}'.", language.Key, text, language.TokenIDType.FullName));
            }

            string requiredIsPreceededBy = xmlReader.GetAttribute("RequiredIsPrecededByExpression");
            if (requiredIsPreceededBy != null) {
                lexicalPatternGroup.XmlLoadInfo.RequiredIsPrecededBy = requiredIsPreceededBy;
            }

            string caseSensitivityText = xmlReader.GetAttribute("CaseSensitivity");
            if (caseSensitivityText != null) {
                // Inherit is rejected case-insensitively and the error is reported, but the parse
                // below still runs.
                if (string.Compare(caseSensitivityText, "Inherit", true) == 0) {
                    ReportError(language, xmlReader, "The case sensitivity 'Inherit' was specified on a pattern group.");
                }

                // Enum.Parse here is case-sensitive, and an unrecognised value is swallowed,
                // leaving the group's existing case sensitivity.
                try {
                    lexicalPatternGroup.CaseSensitivity = (CaseSensitivity)Enum.Parse(typeof(CaseSensitivity), caseSensitivityText);
                }
                catch {
                }
            }

            string isContentDividerText = xmlReader.GetAttribute("IsContentDivider");
            if (isContentDividerText != null) {
                try {
                    // bool.Parse accepts True or False in any letter case; any other text is
                    // ignored silently.
                    lexicalPatternGroup.IsContentDivider = bool.Parse(isContentDividerText);
                }
                catch {
                }
            }

            string isWhitespaceText = xmlReader.GetAttribute("IsWhitespace");
            if (isWhitespaceText != null) {
                try {
                    lexicalPatternGroup.IsWhitespace = bool.Parse(isWhitespaceText);
                }
                catch {
                }
            }

            string descriptionText = xmlReader.GetAttribute("Description");
            if (descriptionText != null) {
                lexicalPatternGroup.XmlLoadInfo.Description = descriptionText;
            }

            string tagText = xmlReader.GetAttribute("Tag");
            if (tagText != null) {
                lexicalPatternGroup.XmlLoadInfo.Tag = tagText;
            }

            // The Pattern attribute is read now, while the cursor is still on the start element,
            // because the loop below moves it away.
            string patternValue = xmlReader.GetAttribute("Pattern");

            // Process sub nodes
            if (!xmlReader.IsEmptyElement) {
                int initialDepth = xmlReader.Depth;
                xmlReader.Read();
                while (!xmlReader.EOF) {
                    if (xmlReader.Depth <= initialDepth)
                        break;

                    if (xmlReader.NodeType == XmlNodeType.Element) {
                        switch (string.IsInterned(xmlReader.Name)) {
                            case DynamicLanguageXmlConstants.PATTERN_ELEMENT:
                                ReadPattern(language, xmlReader, lexicalPatternGroup);
                                break;
                            default:
                                HandleUnknownElement(language, xmlReader, "LexicalPatternGroup");
                                break;
                        }
                    }

                    xmlReader.Read();
                }
            }

            // The attribute is used as a fallback only when no Pattern children were added. If any
            // were added, it is ignored.
            if ((patternValue != null) && (lexicalPatternGroup.Count == 0))
                lexicalPatternGroup.Add(new LexicalPattern(patternValue));

            return lexicalPatternGroup;
        }

        /// <summary>
        /// Creates a scope and adds it to the state before anything is parsed, so the scope is kept
        /// in the list even when later checks report errors.
        /// </summary>
        private void ReadLexicalScope(DynamicSyntaxLanguage language, XmlTextReader xmlReader, DynamicLexicalState lexicalState) {
            DynamicLexicalScope lexicalScope = new DynamicLexicalScope();
            lexicalScope.XmlLoadInfo = new DynamicLexicalScopeXmlInfo();
            lexicalState.LexicalScopes.Add(lexicalScope);

            string ancestorEndScopeCheckEnabledText = xmlReader.GetAttribute("BackwardScopeParentCheck");
            if (ancestorEndScopeCheckEnabledText != null) {
                try {
                    lexicalScope.AncestorEndScopeCheckEnabled = bool.Parse(ancestorEndScopeCheckEnabledText);
                }
                catch {
                }
            }

            // Unlike the bool.Parse attributes, BracketSimple is true only for the exact text
            // True; for example, true gives false.
            lexicalScope.XmlLoadInfo.IsBracket = (xmlReader.GetAttribute("BracketSimple") == "True");
            string allowContentDivisionText = xmlReader.GetAttribute("AllowContentDivision");
            if (allowContentDivisionText != null) {
                try {
                    lexicalScope.XmlLoadInfo.AllowContentDivision = bool.Parse(allowContentDivisionText);
                }
                catch {
                }
            }

            if (!xmlReader.IsEmptyElement) {
                int initialDepth = xmlReader.Depth;
                xmlReader.Read();

                while (!xmlReader.EOF) {
                    if (xmlReader.Depth <= initialDepth)
                        break;

                    if (xmlReader.NodeType == XmlNodeType.Element) {
                        switch (string.IsInterned(xmlReader.Name)) {
                            case "LexicalPatternGroup":
                                LexicalPatternGroup lexicalPatternGroup = ReadLexicalPatternGroup(language, xmlReader);
                                // The group's ClassName decides whether it becomes the scope's
                                // start or end group. A later group with the same role replaces an
                                // earlier one.
                                switch (lexicalPatternGroup.XmlLoadInfo.ClassName) {
                                    case "EndLexicalPattern":
                                        lexicalScope.EndLexicalPatternGroup = lexicalPatternGroup;
                                        break;
                                    case "StartLexicalPattern":
                                        lexicalScope.StartLexicalPatternGroup = lexicalPatternGroup;
                                        break;
                                    default:
                                        ReportError(language, xmlReader, "A pattern group within a lexical scope must be marked as a start or end pattern group.");
                                        break;
                                }
                                break;
                            case "GroupPattern":
                                LexicalPatternGroup patternGroup = ReadPatternGroup(language, xmlReader);
                                switch (patternGroup.XmlLoadInfo.ClassName) {
                                    case "EndLexicalPattern":
                                        lexicalScope.EndLexicalPatternGroup = patternGroup;
                                        break;
                                    case "StartLexicalPattern":
                                        lexicalScope.StartLexicalPatternGroup = patternGroup;
                                        break;
                                    default:
                                        ReportError(language, xmlReader, "A group pattern within a lexical scope must be marked as a start or end pattern group.");
                                        break;
                                }
                                break;
                            case "ChildLexicalScope":
                                // A nested ChildLexicalScope is read recursively, with the current
                                // scope as its container.
                                ReadLexicalScope(language, xmlReader, lexicalScope);
                                break;
                            default:
                                HandleUnknownElement(language, xmlReader, "LexicalScope");
                                break;
                        }
                    }

                    xmlReader.Read();
                }
            }

            // These checks run after all children are read, because the start and end groups may
            // appear in any order.
            if (lexicalScope.StartLexicalPatternGroup == null) {
                ReportError(language, xmlReader, "A lexical scope must have a start pattern group.");
            }

            // Start and end groups may each hold at most one pattern. A group built from only a
            // Pattern attribute has exactly one.
            if (lexicalScope.StartLexicalPatternGroup.Count > 1) {
                ReportError(language, xmlReader, "The start pattern group of a lexical scope may contain only one pattern.");
            }

            if ((lexicalScope.EndLexicalPatternGroup != null) && (lexicalScope.EndLexicalPatternGroup.Count > 1)) {
                ReportError(language, xmlReader, "The end pattern group of a lexical scope may contain only one pattern.");
            }

            // An end group is required only when the scope's load info carries end pattern text.
            if ((lexicalScope.XmlLoadInfo.EndPatternText != null) && (lexicalScope.EndLexicalPatternGroup == null)) {
                ReportError(language, xmlReader, "A lexical scope must have an end pattern group.");
            }
        }

        /// <summary>
        /// Walks the scopes container and hands each LexicalScope child to ReadLexicalScope, which
        /// adds it to the state.
        /// </summary>
        private void ReadLexicalScopes(DynamicSyntaxLanguage language, XmlTextReader xmlReader, DynamicLexicalState lexicalState) {
            if (xmlReader.IsEmptyElement)
                return;

            int initialDepth = xmlReader.Depth;
            xmlReader.Read();
            while (!xmlReader.EOF) {
                if (xmlReader.Depth <= initialDepth) break;

                if (xmlReader.NodeType == XmlNodeType.Element) {
                    switch (string.IsInterned(xmlReader.Name)) {
                        case "LexicalScope":
                            ReadLexicalScope(language, xmlReader, lexicalState);
                            break;
                        default:
                            HandleUnknownElement(language, xmlReader, "LexicalScopes");
                            break;
                    }
                }

                xmlReader.Read();
            }
        }
}
