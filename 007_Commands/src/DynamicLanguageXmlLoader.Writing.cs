/*
 * Writes a dynamic syntax language, and every language it reaches through lexical state
 * transitions, as XML through an XmlTextWriter. WriteLanguage opens one LexicalState element per
 * language and fills it with attributes for word characters and .NET types. It then adds child
 * sections for properties, triggers, highlighting styles, macros, lexical states and example text,
 * and closes the element. Languages reached from lexical states or scopes are collected along the
 * way and written afterwards by recursive calls, so they follow the parent at the same depth
 * rather than nesting inside it. A StringCollection of language keys, shared by all the calls and
 * updated before any output, keeps each language from being written twice and ends cycles between
 * languages.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using QuaneniaSoftware.WinUICore.Input;

/// <summary>
/// Serializes a set of syntax languages and language-related collections.
/// </summary>
internal partial class DynamicLanguageXmlLoader {
    // Methods
    private void WriteLanguage(DynamicSyntaxLanguage language, XmlTextWriter writer, StringCollection serializedLanguageKeys) {
        // Create an ArrayList to store child languages to recursively serialize after this one
        ArrayList childLanguages = new ArrayList();

        // A language whose key is already recorded returns here with no output, whether it is
        // reached again directly or through a cycle of transitions. Duplicate detection only works
        // if the caller passes the same collection to every call for one document.
        if (serializedLanguageKeys.Contains(language.Key)) {
            return;
        }

        // The key is recorded before any child languages are recursed into, so a child that
        // transitions back to this language stops at the check above instead of looping.
        serializedLanguageKeys.Add(language.Key);

        // Write general attributes
        writer.WriteComment(string.Format("{0} Language", language.Key));
        // This element stays open until near the end of the method. Every attribute below must be
        // written before the first comment or child element, because writing content closes the
        // start tag.
        writer.WriteStartElement("LexicalState");
        writer.WriteAttributeString("ID", language.Key);
        writer.WriteAttributeString("Type", "Language");
        writer.WriteAttributeString("Secure", language.Secure.ToString());

        // Write word characters
        if (language.WordBreakFinder is DefaultWordBreakFinder) {
            // Word-character attributes are written only for a DefaultWordBreakFinder; a word
            // break finder of any other type writes neither attribute.
            DefaultWordBreakFinder localDefaultWordBreakFinder = (DefaultWordBreakFinder) language.WordBreakFinder;
            if (localDefaultWordBreakFinder.ShouldSerializeWordContainsAdditionalCharacters()) {
                string wordChars = string.Empty;
                // Each CharInterval is expanded inclusively into every character from Start to
                // End. For example, intervals 'a'..'c' and '_'..'_' give the value "abc_", and an
                // interval whose Start is greater than End adds nothing.
                foreach (CharInterval interval in localDefaultWordBreakFinder.WordContainsAdditionalCharacters) {
                    int start = interval.Start;
                    while (start <= interval.End) {
                        wordChars = wordChars + ((char)start);
                        start++;
                    }
                }
                writer.WriteAttributeString("WordChars", wordChars);
            }
            // Standalone characters are flattened in the same inclusive way into their own
            // attribute. Either attribute is omitted when its ShouldSerialize method returns
            // false.
            if (localDefaultWordBreakFinder.ShouldSerializeWordStandaloneCharacters()) {
                string standaloneChars = string.Empty;
                foreach (CharInterval interval in localDefaultWordBreakFinder.WordStandaloneCharacters) {
                    int start = interval.Start;
                    while (start <= interval.End) {
                        standaloneChars = standaloneChars + ((char) start);
                        start++;
                    }
                }
                writer.WriteAttributeString("WordStandaloneChars", standaloneChars);
            }
        }

        string tokenIDAssemblyName;
        string languageAssemblyName;
        string lexicalStateIDAssemblyName;

        // Write language type
        if (language.GetType() != typeof(DynamicSyntaxLanguage)) {
            // Only a subclass of DynamicSyntaxLanguage records its type. The assembly's full name
            // is cut at the first comma, so "MyLanguages, Culture=neutral" becomes "MyLanguages"
            // and the attribute reads "Namespace.TypeName, MyLanguages". A name with no comma, or
            // one whose first character is a comma, is kept whole.
            languageAssemblyName = language.GetType().Assembly.FullName;
            int index = languageAssemblyName.IndexOf(',');
            if (index > 0) {
                languageAssemblyName = languageAssemblyName.Substring(0, index);
            }
            writer.WriteAttributeString("LanguageType", string.Format("{0}, {1}", language.GetType().FullName, languageAssemblyName));
        }

        // Write LexicalStateIDType type
        if (language.LexicalStateIDType != null) {
            // The lexical state id type gets the same trimming, and its attribute is skipped when
            // no such type is set.
            lexicalStateIDAssemblyName = language.LexicalStateIDType.Assembly.FullName;
            int index = lexicalStateIDAssemblyName.IndexOf(',');
            if (index > 0) {
                lexicalStateIDAssemblyName = lexicalStateIDAssemblyName.Substring(0, index);
            }
            writer.WriteAttributeString("LexicalStateIDType", string.Format("{0}, {1}", language.LexicalStateIDType.FullName, lexicalStateIDAssemblyName));
        }

        // Write TokenIDType type
        if (language.TokenIDType != null) {
            // The token id type is trimmed the same way but stored under the attribute name
            // TokenID.
            tokenIDAssemblyName = language.TokenIDType.Assembly.FullName;
            int index = tokenIDAssemblyName.IndexOf(',');
            if (index > 0) {
                tokenIDAssemblyName = tokenIDAssemblyName.Substring(0, index);
            }
            writer.WriteAttributeString("TokenID", string.Format("{0}, {1}", language.TokenIDType.FullName, tokenIDAssemblyName));
        }

        // This attribute name and value are constant and do not depend on the language being
        // written.
        writer.WriteAttributeString("Attribute", "Value");

        // Write general properties
        writer.WriteComment("Language Properties");
        // Properties are written in collection order as key/value pairs. An empty collection still
        // produces an empty LanguageProperties element, as do the triggers, styles, macros and
        // states sections below.
        writer.WriteStartElement("LanguageProperties");
        foreach (SyntaxLanguageProperty property in language.Properties) {
            writer.WriteStartElement("LanguageProperty");
            writer.WriteAttributeString("Key", property.Key);
            writer.WriteAttributeString("Value", property.Value);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        // Write triggers
        writer.WriteComment("Triggers");
        writer.WriteStartElement("Triggers");
        // Only auto-replace and key-press triggers are written. A trigger of any other type leaves
        // nothing inside Triggers.
        foreach (Trigger trigger in language.Triggers) {
            if (trigger is AutoReplaceTrigger) {
                writer.WriteStartElement("AutoReplaceTrigger");
                writer.WriteAttributeString("Key", trigger.Key);
                // AllowGlobalLookup is emitted only when it is false; when it is true the
                // attribute is left out.
                if (!((AutoReplaceTrigger) trigger).AllowGlobalLookup) {
                    writer.WriteAttributeString("AllowGlobalLookup", false.ToString());
                }

                writer.WriteStartElement("Characters");
                // Each interval is expanded inclusively into one Character element per character.
                // For example, interval 'a'..'b' gives two elements with Key "a" and Key "b".
                foreach (CharInterval triggerChars in ((AutoReplaceTrigger) trigger).Characters) {
                    int key = triggerChars.Start;
                    while (key <= triggerChars.End) {
                        writer.WriteStartElement("Character");
                        writer.WriteAttributeString("Key", ((char)key).ToString());
                        writer.WriteEndElement();
                        key++;
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("ValidLexicalStates");
                // Valid states are referenced by key only; their full definitions are written
                // later, in the LexicalStates section.
                foreach (DynamicLexicalState state in ((AutoReplaceTrigger) trigger).ValidLexicalStates) {
                    writer.WriteStartElement("LexicalState");
                    writer.WriteAttributeString("ID", state.Key);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                // Closes the AutoReplaceTrigger element; the call before it closed
                // ValidLexicalStates.
                writer.WriteEndElement();
            }
            else if (trigger is KeyPressTrigger) {
                writer.WriteStartElement("KeyPressTrigger");
                writer.WriteAttributeString("Key", trigger.Key);
                // AllowInReadOnlyMode is written only when it is true, the reverse of the
                // AllowGlobalLookup rule above.
                if (((KeyPressTrigger) trigger).AllowInReadOnlyMode) {
                    writer.WriteAttributeString("AllowInReadOnlyMode", true.ToString());
                }
                writer.WriteAttributeString("Character", ((KeyPressTrigger) trigger).Character.ToString());

                writer.WriteStartElement("ValidLexicalStates");
                foreach (DynamicLexicalState state in ((KeyPressTrigger) trigger).ValidLexicalStates) {
                    writer.WriteStartElement("LexicalState");
                    writer.WriteAttributeString("ID", state.Key);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
        writer.WriteEndElement();

        // Write highlighting styles
        writer.WriteComment("Highlighting Styles");
        writer.WriteStartElement("HighlightingStyles");
        foreach (HighlightingStyle highlightingStyle in language.HighlightingStyles) {
            writer.WriteStartElement("HighlightingStyle");
            writer.WriteAttributeString("Key", highlightingStyle.Key);
            writer.WriteAttributeString("Name", highlightingStyle.Name);
            if (highlightingStyle.ForeColor != System.Drawing.Color.Empty) {
                // Colors drop the alpha channel and are written as two uppercase hex digits per
                // channel, so R=255, G=128, B=0 becomes "#FF8000". Color.Empty counts as unset and
                // writes no attribute.
                writer.WriteAttributeString("ForeColor", string.Format("#{0:X2}{1:X2}{2:X2}", highlightingStyle.ForeColor.R, highlightingStyle.ForeColor.G, highlightingStyle.ForeColor.B));
            }
            if (highlightingStyle.BackColor != System.Drawing.Color.Empty) {
                writer.WriteAttributeString("BackColor", string.Format("#{0:X2}{1:X2}{2:X2}", highlightingStyle.BackColor.R, highlightingStyle.BackColor.G, highlightingStyle.BackColor.B));
            }
            // Each remaining style property is written only when it differs from its unset value:
            // Default for the tri-state and enum properties, null for the names, and 0 for
            // FontSize.
            if (highlightingStyle.Bold != QuaneniaSoftware.ComponentModel.DefaultableBoolean.Default) {
                writer.WriteAttributeString("Bold", highlightingStyle.Bold.ToString());
            }
            if (highlightingStyle.BorderColor != System.Drawing.Color.Empty) {
                writer.WriteAttributeString("BorderColor", string.Format("#{0:X2}{1:X2}{2:X2}", highlightingStyle.BorderColor.R, highlightingStyle.BorderColor.G, highlightingStyle.BorderColor.B));
            }
            if (highlightingStyle.BorderCornerStyle != HighlightingStyleBorderCornerStyle.Default) {
                writer.WriteAttributeString("BorderCornerStyle", highlightingStyle.BorderCornerStyle.ToString());
            }
            if (highlightingStyle.BorderStyle != HighlightingStyleLineStyle.Default) {
                writer.WriteAttributeString("BorderStyle", highlightingStyle.BorderStyle.ToString());
            }
            if (highlightingStyle.CursorName != null) {
                writer.WriteAttributeString("CursorName", highlightingStyle.CursorName);
            }
            // The modifier-key attribute is the exception: it is skipped when it equals Control
            // rather than when it equals a Default member.
            if (highlightingStyle.CursorModifierKeys != ModifierKeys.Control) {
                writer.WriteAttributeString("CursorModifierKeys", highlightingStyle.CursorModifierKeys.ToString());
            }
            if (highlightingStyle.FontFamilyName != null) {
                writer.WriteAttributeString("FontFamilyName", highlightingStyle.FontFamilyName);
            }
            if (highlightingStyle.FontSize != 0f) {
                writer.WriteAttributeString("FontSize", highlightingStyle.FontSize.ToString());
            }
            if (highlightingStyle.Italic != QuaneniaSoftware.ComponentModel.DefaultableBoolean.Default) {
                writer.WriteAttributeString("Italic", highlightingStyle.Italic.ToString());
            }
            if (highlightingStyle.StrikeOutColor != System.Drawing.Color.Empty) {
                writer.WriteAttributeString("StrikeOutColor", string.Format("#{0:X2}{1:X2}{2:X2}", highlightingStyle.StrikeOutColor.R, highlightingStyle.StrikeOutColor.G, highlightingStyle.StrikeOutColor.B));
            }
            if (highlightingStyle.StrikeOutStyle != HighlightingStyleLineStyle.Default) {
                writer.WriteAttributeString("StrikeOutStyle", highlightingStyle.StrikeOutStyle.ToString());
            }
            if (highlightingStyle.StrikeOutWeight != HighlightingStyleLineWeight.Default) {
                writer.WriteAttributeString("StrikeOutWeight", highlightingStyle.StrikeOutWeight.ToString());
            }
            if (highlightingStyle.UnderlineColor != System.Drawing.Color.Empty) {
                writer.WriteAttributeString("UnderlineColor", string.Format("#{0:X2}{1:X2}{2:X2}", highlightingStyle.UnderlineColor.R, highlightingStyle.UnderlineColor.G, highlightingStyle.UnderlineColor.B));
            }
            if (highlightingStyle.UnderlineStyle != HighlightingStyleLineStyle.Default) {
                writer.WriteAttributeString("UnderlineStyle", highlightingStyle.UnderlineStyle.ToString());
            }
            if (highlightingStyle.UnderlineWeight != HighlightingStyleLineWeight.Default) {
                writer.WriteAttributeString("UnderlineWeight", highlightingStyle.UnderlineWeight.ToString());
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        // Write lexical macros
        writer.WriteComment("Lexical Macros");
        writer.WriteStartElement("LexicalMacros");
        // Macros are written as key and pattern pairs in collection order.
        foreach (LexicalMacro macro in language.LexicalMacros) {
            writer.WriteStartElement("LexicalMacro");
            writer.WriteAttributeString("Key", macro.Key);
            writer.WriteAttributeString("Pattern", macro.Pattern);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        // Write lexical states
        writer.WriteComment("Lexical States");
        writer.WriteStartElement("LexicalStates");
        foreach (DynamicLexicalState state in language.LexicalStates) {
            writer.WriteComment(string.Format("{0} Lexical State", state.Key));
            writer.WriteStartElement("LexicalState");
            writer.WriteAttributeString("ID", state.Key);
            // A state ID of 0 writes no LexicalStateID. Otherwise FindLexicalStateName turns the
            // numeric id into a name, and the attribute is written only when that result is not
            // null.
            if (state.ID != 0) {
                string lexicalStateIDName = FindLexicalStateName(language, state.Key, state.ID);
                if (lexicalStateIDName != null) {
                    writer.WriteAttributeString("LexicalStateID", lexicalStateIDName);
                }
            }
            writer.WriteAttributeString("DefaultTokenKey", state.DefaultTokenKey);
            // The default token id follows the same rule: 0 is skipped, and any other value is
            // turned into a name by FindTokenName and written only when that name is not null.
            if (state.DefaultTokenID != 0) {
                string defaultTokenIDName = this.FindTokenName(language, state.DefaultTokenKey, state.DefaultTokenID);
                if (defaultTokenIDName != null) {
                    writer.WriteAttributeString("DefaultTokenID", defaultTokenIDName);
                }
            }
            // The default highlighting style is written by its key, which refers to an entry in
            // the HighlightingStyles section.
            writer.WriteAttributeString("DefaultHighlightingStyle", state.DefaultHighlightingStyle.Key);
            // A state that transitions into another language records that language's key and its
            // BackColor, in the same hex form. It also queues the language so that it is written
            // after this one closes.
            if (state.LexicalStateTransitionLexicalState != null) {
                writer.WriteAttributeString("Language", state.LexicalStateTransitionLexicalState.Language.Key);
                if (state.LexicalStateTransitionLexicalState.Language.BackColor != System.Drawing.Color.Empty) {
                    writer.WriteAttributeString("Language.BackColor", string.Format("#{0:X2}{1:X2}{2:X2}", state.LexicalStateTransitionLexicalState.Language.BackColor.R, state.LexicalStateTransitionLexicalState.Language.BackColor.G, state.LexicalStateTransitionLexicalState.Language.BackColor.B));
                }
                // The same language can be queued several times; the key check at the top of the
                // method turns each repeat into a no-op.
                childLanguages.Add(state.LexicalStateTransitionLexicalState.Language);
            }
            if (state.LexicalScopes.Count > 0) {
                // Write lexical scopes
                writer.WriteComment("Lexical Scopes");
                writer.WriteStartElement("LexicalScopes");
                foreach (DynamicLexicalScope lexicalScope in state.LexicalScopes) {
                    writer.WriteStartElement("LexicalScope");
                    // BackwardScopeParentCheck is written as "False" only when
                    // AncestorEndScopeCheckEnabled is off.
                    if (!lexicalScope.AncestorEndScopeCheckEnabled) {
                        writer.WriteAttributeString("BackwardScopeParentCheck", "False");
                    }
                    if ((lexicalScope.StartLexicalPatternGroup != null) && (lexicalScope.EndLexicalPatternGroup != null)) {
                        // BracketSimple marks a scope whose start and end groups point at each
                        // other as bracket partners. Both links must match, and a one-sided link
                        // writes nothing.
                        if ((lexicalScope.StartLexicalPatternGroup.EndBracket == lexicalScope.EndLexicalPatternGroup) && (lexicalScope.EndLexicalPatternGroup.StartBracket == lexicalScope.StartLexicalPatternGroup)) {
                            writer.WriteAttributeString("BracketSimple", "True");
                        }
                    }
                    // The start group is written before the end group, and both go through
                    // WriteLexicalPatternGroup, which also receives the owning language.
                    this.WriteLexicalPatternGroup(language, writer, lexicalScope.StartLexicalPatternGroup);
                    this.WriteLexicalPatternGroup(language, writer, lexicalScope.EndLexicalPatternGroup);
                    // A scope with a state transition adds a ChildLexicalScope element that names
                    // the target language and queues that language. Inside it, only the end
                    // pattern group of the child scope is written.
                    if (lexicalScope.LexicalStateTransition != null) {
                        // Write child scope
                        writer.WriteStartElement("ChildLexicalScope");
                        writer.WriteAttributeString("Language", lexicalScope.LexicalStateTransition.ChildLexicalState.Language.Key);
                        if (lexicalScope.LexicalStateTransition.ChildLexicalState.Language.BackColor != System.Drawing.Color.Empty) {
                            writer.WriteAttributeString("Language.BackColor", string.Format("#{0:X2}{1:X2}{2:X2}", lexicalScope.LexicalStateTransition.ChildLexicalState.Language.BackColor.R, lexicalScope.LexicalStateTransition.ChildLexicalState.Language.BackColor.G, lexicalScope.LexicalStateTransition.ChildLexicalState.Language.BackColor.B));
                        }
                        childLanguages.Add(lexicalScope.LexicalStateTransition.ChildLexicalState.Language);
                        // The child scope is cast to DynamicLexicalScope to reach its end pattern
                        // group.
                        this.WriteLexicalPatternGroup(language, writer, ((DynamicLexicalScope) lexicalScope.LexicalStateTransition.ChildLexicalScope).EndLexicalPatternGroup);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // Scopes, pattern groups and child states are each written only when non-empty, unlike
            // the language-level sections above, which are always emitted.
            if (state.LexicalPatternGroups.Count > 0) {
                writer.WriteComment("Lexical Pattern Groups");
                writer.WriteStartElement("LexicalPatternGroups");
                foreach (LexicalPatternGroup lexicalPatternGroup in state.LexicalPatternGroups) {
                    this.WriteLexicalPatternGroup(language, writer, lexicalPatternGroup);
                }
                writer.WriteEndElement();
            }
            if (state.ChildLexicalStates.Count > 0) {
                writer.WriteComment("Child Lexical States");
                writer.WriteStartElement("ChildLexicalStates");
                // Child states are written by key reference only.
                foreach (DynamicLexicalState childState in state.ChildLexicalStates) {
                    writer.WriteStartElement("ChildLexicalState");
                    writer.WriteAttributeString("ID", childState.Key);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        // Write example text
        if (language.ExampleText != null) {
            writer.WriteComment("Example Text");
            writer.WriteStartElement("ExampleText");
            // The example text goes in a CDATA section, so markup characters in it are written
            // without escaping.
            writer.WriteCData(language.ExampleText);
            writer.WriteEndElement();
        }

        // Closes the LexicalState element opened for this language. Child languages are written
        // only after this point, so none of them nests inside it.
        writer.WriteEndElement();

        // Write child languages
        foreach (DynamicSyntaxLanguage childLanguage in childLanguages) {
            // Each queued child recurses with the same key collection. Languages therefore come
            // out depth-first, in the order their transitions were met in the lexical states.
            this.WriteLanguage(childLanguage, writer, serializedLanguageKeys);
        }
    }
}
