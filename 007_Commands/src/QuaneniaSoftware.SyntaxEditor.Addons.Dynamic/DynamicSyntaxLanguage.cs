using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using QuaneniaSoftware.Security.Cryptography;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	/// <summary>
	/// Represents a dynamic syntax language.
	/// </summary>

	public partial class DynamicSyntaxLanguage : MergableSyntaxLanguage, IMergableLexicalParser
	{
		/// <summary>
		/// A dynamic syntax language macro set.
		/// </summary>
		private LexicalMacroCollection lexicalMacros = new LexicalMacroCollection();
		
		/// <summary>
		/// Indicates the class type to use for the lexical state ID.
		/// </summary>
		private Type lexicalStateIDType;
		
		/// <summary>
		/// Indicates the class type to use for the token ID.
		/// </summary>
		private Type tokenIDType;
		
		/// <summary>
		/// Indicates if saving to XML should encrypt the definition.
		/// </summary>
		private bool secure;
		
		/// <summary>
		/// Contains transient XML load information.
		/// </summary>
		private StringPair xmlLoadInfo;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicSyntaxLanguage"/> class.
		/// </summary>
		/// <param name="container">An <see cref="IContainer"/> that contains the language.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public DynamicSyntaxLanguage(IContainer container): this()
		{
			// Required for Windows.Forms Class Composition Designer support
			container.Add(this);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicSyntaxLanguage"/> class.
		/// </summary>
		/// <param name="key">The key used to identify the language.</param>
		/// <param name="secure">Indicates if saving to XML should encrypt the definition.</param>
		public DynamicSyntaxLanguage(string key, bool secure): this(key)
		{
			// With secure set, SaveDefinitionToXml refuses an encryption key of 0.
			this.secure = secure;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicSyntaxLanguage"/> class.
		/// </summary>
		/// <param name="assembly">The <see cref="Assembly"/> that has an embedded XML resource denoting the language's definition.</param>
		/// <param name="manifestResourceName">The name of the XML manifest resource denoting the language's definition.</param>
		/// <param name="encryptionKey">The encryption key for an encrypted XML file; or 0 (zero) if not encrypted.</param>
		protected DynamicSyntaxLanguage(Assembly assembly, string manifestResourceName, int encryptionKey): this()
		{
			// Get the embedded resource
			Stream stream = assembly.GetManifestResourceStream(manifestResourceName);
			// The stream is closed even when loading throws.
			try 
			{
				// Load the language
				DynamicSyntaxLanguage.LoadLanguage(null, stream, encryptionKey, this);
			}
			finally
			{
				// Close the stream
				stream.Close();
			}
		}

		/// <summary>
		/// Parses the current lexical state's default <see cref="IToken"/> which begins the next line.
		/// </summary>
		/// <param name="reader">An <see cref="ITextBufferReader"/> used to read textual data.</param>
		/// <param name="lexicalState">An <see cref="ILexicalState"/> that indicates the current lexical state.</param>
		/// <returns>An <see cref="ITokenLexicalParseData"/> that represents the lexical parsing data for an <see cref="IToken"/>.</returns>
		ITokenLexicalParseData IMergableLexicalParser.GetLexicalStateDefaultTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState)
		{
			// Skip the first character
			reader.Read();

			// Return the token parse data
			return new LexicalStateParseData(lexicalState);
		}

		/// <summary>
		/// Parses the next <see cref="IToken"/>.
		/// </summary>
		/// <param name="reader">An <see cref="ITextBufferReader"/> used to read textual data.</param>
		/// <param name="lexicalState">An <see cref="ILexicalState"/> that indicates the current lexical state.</param>
		/// <param name="lexicalParseData">An <see cref="ITokenLexicalParseData"/> that represents the next lexical parsing data.</param>
		/// <returns>A <see cref="MatchType"/> indicating the next token's match type.</returns>
		MatchType IMergableLexicalParser.GetNextTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState, ref ITokenLexicalParseData lexicalParseData)
		{
			// Ensure the lexical state is valid
			if ((lexicalState as DynamicLexicalState) == null)
				throw new ArgumentException(SR.GetString("Exception_LexicalStateIsInvalid"));
			
			// Get the match
			LexicalPattern matchedLexicalPattern;
			// The state's own pattern lookup decides the match.
			MatchType matchType = ((DynamicLexicalState)lexicalState).MatchPattern(reader, out matchedLexicalPattern);
			// On NoMatch, lexicalParseData keeps the value the caller passed in.
			if (matchType != MatchType.NoMatch)
				lexicalParseData = new LexicalPatternParseData(matchedLexicalPattern);
			return matchType;
		}
		
		/// <summary>
		/// Returns the specified manifest resource stream, if the manifest resource exists.
		/// </summary>
		/// <param name="path">The path to the manifest resource stream.</param>
		/// <returns>A <see cref="Stream"/> or null if the manifest resource does not exist.</returns>
		private static Stream GetManifestStream(string path)
		{
			// Check for a name: "MyAssembly, MyNamespace.MyResource"
			if (path.IndexOf(",") != -1)
			{
				// Expects exactly "Assembly, Resource". Any other number of commas, such as a name
				// that also carries a version, returns null.
				string[] pathParts = path.Split(',');
				if (pathParts.Length != 2)
					return null;
					
				// Loop through each assembly
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				for (int i = 0; i < assemblies.Length; i++)
				{
					Assembly currentAssembly = assemblies[i];
					// The comparison ignores case and requires a trailing comma. That way "Foo"
					// matches "Foo, Version=..." but not "FooBar, ...".
					if (currentAssembly.FullName.ToLower().StartsWith(pathParts[0].Trim().ToLower() + ",")) 
						return currentAssembly.GetManifestResourceStream(pathParts[1].Trim());
				}

				// Load the assembly by name
				Assembly assembly = Assembly.Load(pathParts[0]);
				if (assembly != null)
					return assembly.GetManifestResourceStream(pathParts[1].Trim());
			}

			// No match
			return null;
		}

		/// <summary>
		/// Loads the <see cref="DynamicSyntaxLanguage"/> from the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="designerHost">The host through which writing to the language definition should take place.</param>
		/// <param name="stream">A <see cref="Stream"/> that contains the XML used to define dynamic languages.</param>
		/// <param name="encryptionKey">The encryption key for an encrypted XML file; or 0 (zero) if not encrypted.</param>
		/// <param name="language">The <see cref="DynamicSyntaxLanguage"/> to receive the loaded XML data.</param>
		internal static DynamicSyntaxLanguage LoadLanguage(IDesignerHost designerHost, Stream stream, int encryptionKey, DynamicSyntaxLanguage language)
		{
			// Only a FileStream provides a path. The loader receives null for any other stream.
			string streamPath = null;
			if (stream is FileStream)
				streamPath = ((FileStream)stream).Name;

			// Read the text into memory
			MemoryStream memoryStm = new MemoryStream();
			// The whole stream is read as text first, because decryption works on a string rather
			// than on the stream.
			string streamContent = ((TextReader)new StreamReader(stream)).ReadToEnd();
			// A key of 0 means the text is plain XML.
			if (encryptionKey != 0) 
			{
				// Decrypt the text
				CryptoHelper helper = new CryptoHelper();
				streamContent = helper.DecryptString(streamContent, encryptionKey);
			}
			// The plain text is written back into a memory stream so the XmlTextReader reads the
			// decrypted content. The position is reset so reading starts at the beginning.
			StreamWriter streamWriter = new StreamWriter(memoryStm);
			streamWriter.Write(streamContent);
			streamWriter.Flush();
			memoryStm.Position = 0;
			
			// Load the language
			XmlTextReader reader = new XmlTextReader(memoryStm);
			// With no resolver, external resources referenced by the XML are not fetched.
			reader.XmlResolver = null;
			
			DynamicLanguageXmlLoader xmlIOHelper = new DynamicLanguageXmlLoader();
			// Only the first language the loader returns is handed back, even when the XML yields
			// more than one.
			DynamicSyntaxLanguage returnValue = (DynamicSyntaxLanguage)xmlIOHelper.LoadFullLanguageFromXml(designerHost, reader, streamPath, language)[0];
			return returnValue;
		}

		/// <summary>
		/// Resolves the highlighting style and brackets of a lexical pattern group from its XML load information.
		/// </summary>
		/// <param name="lexicalPatternGroup">The <see cref="LexicalPatternGroup"/> to resolve.</param>
		private void ResolveLexicalPatternGroupFromXmlLoadInfo(LexicalPatternGroup lexicalPatternGroup)
		{
			// Ensure a valid pattern was defined
			if (lexicalPatternGroup == null)
				return;
			
			// Resolve the highlighting style
			LexicalPatternGroupXmlInfo loadInfo = lexicalPatternGroup.XmlLoadInfo;
			// A group that names no style takes its state's default style. That means the state's
			// default has to be resolved before the group is.
			if (loadInfo.HighlightingStyleKey != null)
			{
				if (!this.HighlightingStyles.Contains(loadInfo.HighlightingStyleKey))
					throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalPatternHighlightingStyleInvalid", loadInfo.HighlightingStyleKey, lexicalPatternGroup.TokenKey, this.Key));
				lexicalPatternGroup.HighlightingStyle = this.HighlightingStyles[loadInfo.HighlightingStyleKey];
			}
			else
				lexicalPatternGroup.HighlightingStyle = lexicalPatternGroup.LexicalState.DefaultHighlightingStyle;

			// A pattern group may not define both brackets
			if ((loadInfo.StartBracketKey != null) && (loadInfo.EndBracketKey != null))
				throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalPatternBracketInvalid", lexicalPatternGroup.TokenKey, this.Key));

			// Resolve the brackets
			if ((loadInfo.StartBracketKey != null) && ((DynamicLexicalState)lexicalPatternGroup.LexicalState).LexicalPatternGroups.Contains(loadInfo.StartBracketKey))
				lexicalPatternGroup.StartBracket = ((DynamicLexicalState)lexicalPatternGroup.LexicalState).LexicalPatternGroups[loadInfo.StartBracketKey];
			// A bracket key that names no group in the same state is skipped, and no exception is
			// raised.
			if ((loadInfo.EndBracketKey != null) && ((DynamicLexicalState)lexicalPatternGroup.LexicalState).LexicalPatternGroups.Contains(loadInfo.EndBracketKey))
				lexicalPatternGroup.EndBracket = ((DynamicLexicalState)lexicalPatternGroup.LexicalState).LexicalPatternGroups[loadInfo.EndBracketKey];

			// Clear out the Xml load info
			lexicalPatternGroup.XmlLoadInfo = null;

			// Compile the patterns, so that an invalid one is reported while loading
			lexicalPatternGroup.ClearRepresentingRegexList();
		}

		/// <summary>
		/// Resolves the references read from XML once all languages have loaded.
		/// </summary>
		/// <param name="syntaxLanguages">The <see cref="SyntaxLanguageCollection"/> of loaded languages.</param>
		internal void ResolveReferences(SyntaxLanguageCollection syntaxLanguages)
		{
			// Resolve each lexical state
			foreach (DynamicLexicalState lexicalState in this.LexicalStates) 
			{
				// Each state's load info is set during loading and cleared at the end of this
				// iteration.
				LexicalStateLoadInfo loadInfo = lexicalState.XmlLoadInfo;
				
				if (loadInfo.IncludeDefinition != null)
				{
					// Need to load the child language to use
					DynamicSyntaxLanguage childLanguage = null;
					
					// A definition in square brackets refers to a language that is already in the
					// collection. For example, "[Child]" looks up the key "Child".
					if (loadInfo.IncludeDefinition.StartsWith("[") && loadInfo.IncludeDefinition.EndsWith("]"))
					{
						// Loaded from another language in the collection
						string languageKey = loadInfo.IncludeDefinition.Substring(1, loadInfo.IncludeDefinition.Length - 2);
						if (syntaxLanguages.Contains(languageKey))
							childLanguage = (DynamicSyntaxLanguage)syntaxLanguages[languageKey];
						else
							throw new InvalidLanguageDefinitionException(SR.GetString("Exception_CalledLexicalStateIncludeNotFound", languageKey));
					}
					else
					{
						// Loaded from an external XML file or manifest resource
						string xmlFilename = this.xmlLoadInfo.SecondValue + loadInfo.IncludeDefinition;
						// The include is appended to SecondValue as a plain string, so "Langs\" +
						// "Child.xml" gives "Langs\Child.xml". If no file exists at that path, it
						// is tried as an "Assembly, Resource" manifest name.
						XmlTextReader reader = null;
						if (File.Exists(xmlFilename))
							reader = new XmlTextReader(xmlFilename);
						else
						{
							Stream stream = GetManifestStream(xmlFilename);
							if (stream == null)
								throw new InvalidLanguageDefinitionException(SR.GetString("Exception_CalledLexicalStateIncludeFileNotFound", xmlFilename));
							reader = new XmlTextReader(stream);
						}
						// With no resolver, external resources referenced by an included file are
						// not fetched.
						reader.XmlResolver = null;
						try 
						{
							DynamicLanguageXmlLoader xmlIOHelper = new DynamicLanguageXmlLoader();
							// The child is parsed without a target language and takes the first
							// language that the loader returns.
							childLanguage = (DynamicSyntaxLanguage)xmlIOHelper.LoadFullLanguageFromXml(null, reader, this.xmlLoadInfo.SecondValue, null)[0];
						}
						finally
						{
							reader.Close();
						}

						// Use the already loaded language if there is one
						if (syntaxLanguages.Contains(childLanguage.Key))
							childLanguage = (DynamicSyntaxLanguage)syntaxLanguages[childLanguage.Key];
						else
							syntaxLanguages.AddLanguage(childLanguage);
					}
					
					// When the child is an instance that was already loaded, this sets the color
					// on the shared language. The last include processed sets the value.
					childLanguage.BackColor = loadInfo.BackColor;
					
					// Resolve the LexicalState
					if (!childLanguage.LexicalStates.Contains("DefaultState"))
						throw new InvalidLanguageDefinitionException(SR.GetString("Exception_CalledDefaultLexicalStateInvalid", "DefaultState", childLanguage.Key, this.Key));
						
					// Attach to the child language
					if (childLanguage != this && !this.ChildLanguages.Contains(childLanguage))
						this.ChildLanguages.AddLanguage(childLanguage);

					// An included language is always entered through its "DefaultState".
					lexicalState.LexicalStateTransitionLexicalState = childLanguage.LexicalStates["DefaultState"];
				}
				
				// Resolve the default highlighting style
				if (!this.HighlightingStyles.Contains(loadInfo.HighlightingStyleKey))
					throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalStateHighlightingStyleInvalid", loadInfo.HighlightingStyleKey, lexicalState.Key, this.Key));
				// This must come before the scopes and pattern groups below, because groups that
				// name no style fall back to this default.
				lexicalState.DefaultHighlightingStyle = this.HighlightingStyles[loadInfo.HighlightingStyleKey];
				
				// Resolve the child lexical states
				foreach (string childLexicalStateKey in loadInfo.ChildLexicalStateKeys)
				{
					// Child states must belong to this language. An unknown key stops the load.
					if (this.LexicalStates.Contains(childLexicalStateKey))
						lexicalState.ChildLexicalStates.Add(this.LexicalStates[childLexicalStateKey]);
					else
						throw new InvalidLanguageDefinitionException(SR.GetString("Exception_ChildLexicalStateInvalid", childLexicalStateKey, lexicalState.Key, this.Key));
				}
				
				// Resolve the lexical scopes
				foreach (DynamicLexicalScope lexicalScope in lexicalState.LexicalScopes)
				{
					DynamicLexicalScopeXmlInfo scopeLoadInfo = lexicalScope.XmlLoadInfo;
					// A scope without a state key creates no transition. Only its start and end
					// groups are resolved.
					if (scopeLoadInfo.LexicalStateKey != null)
					{
						// Reference this language unless another one is included
						DynamicSyntaxLanguage childLanguage = this;
						// With no include, the target state is looked up in this language.
						if (scopeLoadInfo.IncludeDefinition != null)
						{
							if (scopeLoadInfo.IncludeDefinition.StartsWith("[") && scopeLoadInfo.IncludeDefinition.EndsWith("]"))
							{
								// Loaded from another language in the collection
								string languageKey = scopeLoadInfo.IncludeDefinition.Substring(1, scopeLoadInfo.IncludeDefinition.Length - 2);
								if (syntaxLanguages.Contains(languageKey))
									childLanguage = (DynamicSyntaxLanguage)syntaxLanguages[languageKey];
								else
									throw new InvalidLanguageDefinitionException(SR.GetString("Exception_CalledLexicalStateIncludeNotFound", languageKey));
							}
							else
							{
								// Loaded from an external XML file or manifest resource
								string xmlFilename = this.xmlLoadInfo.SecondValue + scopeLoadInfo.IncludeDefinition;
								XmlTextReader reader = null;
								if (File.Exists(xmlFilename))
									reader = new XmlTextReader(xmlFilename);
								else
								{
									Stream stream = GetManifestStream(xmlFilename);
									if (stream == null)
										throw new InvalidLanguageDefinitionException(SR.GetString("Exception_CalledLexicalStateIncludeFileNotFound", xmlFilename));
									reader = new XmlTextReader(stream);
								}
								reader.XmlResolver = null;
								try 
								{
									DynamicLanguageXmlLoader xmlIOHelper = new DynamicLanguageXmlLoader();
									childLanguage = (DynamicSyntaxLanguage)xmlIOHelper.LoadFullLanguageFromXml(null, reader, this.xmlLoadInfo.SecondValue, null)[0];
								}
								finally
								{
									reader.Close();
								}

								// Use the already loaded language if there is one
								if (syntaxLanguages.Contains(childLanguage.Key))
									childLanguage = (DynamicSyntaxLanguage)syntaxLanguages[childLanguage.Key];
								else
									syntaxLanguages.AddLanguage(childLanguage);
							}
						}
						
						childLanguage.BackColor = scopeLoadInfo.BackColor;
						
						// Resolve the LexicalState
						if (!childLanguage.LexicalStates.Contains(scopeLoadInfo.LexicalStateKey))
							throw new InvalidLanguageDefinitionException(SR.GetString("Exception_CalledDefaultLexicalStateInvalid", scopeLoadInfo.LexicalStateKey, childLanguage.Key, this.Key));
							
						// Attach to the child language
						if (childLanguage != this && !this.ChildLanguages.Contains(childLanguage))
							this.ChildLanguages.AddLanguage(childLanguage);

						// Create the transition
						DynamicLexicalScope childLexicalScope = new DynamicLexicalScope();
						// The new child scope holds the end group, so the child state can
						// recognize where the scope ends.
						childLexicalScope.EndLexicalPatternGroup = scopeLoadInfo.EndLexicalPatternGroup;
						lexicalScope.LexicalStateTransition = new LexicalScopeLexicalStateTransition(childLanguage.LexicalStates[scopeLoadInfo.LexicalStateKey], childLexicalScope);
						// The end group is resolved against this language's highlighting styles,
						// not the child's.
						this.ResolveLexicalPatternGroupFromXmlLoadInfo(((DynamicLexicalScope)lexicalScope.LexicalStateTransition.ChildLexicalScope).EndLexicalPatternGroup);
					}
					
					this.ResolveLexicalPatternGroupFromXmlLoadInfo(lexicalScope.StartLexicalPatternGroup);
					this.ResolveLexicalPatternGroupFromXmlLoadInfo(lexicalScope.EndLexicalPatternGroup);
					
					// Pair the brackets
					if (scopeLoadInfo.IsBracket)
					{
						// A bracket pair needs both a start group and an end group.
						if ((lexicalScope.StartLexicalPatternGroup == null) || (lexicalScope.EndLexicalPatternGroup == null))
							throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalScopeBracketInvalid", lexicalState.Key, this.Key));
						lexicalScope.StartLexicalPatternGroup.EndBracket = lexicalScope.EndLexicalPatternGroup;
						lexicalScope.EndLexicalPatternGroup.StartBracket = lexicalScope.StartLexicalPatternGroup;
					}
					
					// Clear out the Xml load info
					lexicalScope.XmlLoadInfo = null;
				}
				
				// Resolve the lexical pattern groups
				foreach (LexicalPatternGroup lexicalPatternGroup in lexicalState.LexicalPatternGroups)
					this.ResolveLexicalPatternGroupFromXmlLoadInfo(lexicalPatternGroup);
						
				// Clear out the Xml load info
				lexicalState.XmlLoadInfo = null;
			}
			
			// Resolve the valid lexical states of each trigger
			foreach (Trigger trigger in this.Triggers) 
			{
				// Cross-check valid lexical state for each trigger
				if (trigger is AutoReplaceTrigger)
				{
					// Triggers are resolved after every state, so they can name any state key of
					// this language.
					foreach (string lexicalStateKey in ((AutoReplaceTrigger)trigger).XmlLoadInfo.Items)
					{
						if (this.LexicalStates.Contains(lexicalStateKey))
							((AutoReplaceTrigger)trigger).ValidLexicalStates.Add(this.LexicalStates[lexicalStateKey]);
						else
							throw new InvalidLanguageDefinitionException(SR.GetString("Exception_ValidLexicalStateInvalid", lexicalStateKey, trigger.Key, this.Key));
					}
					((AutoReplaceTrigger)trigger).XmlLoadInfo = null;
				}
				else if (trigger is KeyPressTrigger)
				{
					foreach (string lexicalStateKey in ((KeyPressTrigger)trigger).XmlLoadInfo.ValidLexicalStateKeys)
					{
						if (this.LexicalStates.Contains(lexicalStateKey))
							((KeyPressTrigger)trigger).ValidLexicalStates.Add(this.LexicalStates[lexicalStateKey]);
						else
							throw new InvalidLanguageDefinitionException(SR.GetString("Exception_ValidLexicalStateInvalid", lexicalStateKey, trigger.Key, this.Key));
					}
					((KeyPressTrigger)trigger).XmlLoadInfo = null;
				}
			}
			
			// Clear the Xml load info
			this.xmlLoadInfo = null;
			
			// No longer updating 
			this.IsUpdating = false;
		}

		/// <summary>
		/// Saves the <see cref="DynamicSyntaxLanguage"/> to the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">A <see cref="Stream"/> to save to.</param>
		/// <param name="encryptionKey">The encryption key to use to encrypt the XML file; or 0 (zero) to not encrypt.</param>
		private void SaveDefinitionToXml(Stream stream, int encryptionKey)
		{
			// The encryption key may not be negative
			if (encryptionKey < 0)
				throw new ApplicationException(SR.GetString("Exception_EncryptionKeyInvalid"));

			// Secure files must be encrypted
			if ((encryptionKey == 0) && this.secure)
				throw new ApplicationException(SR.GetString("Exception_EncryptionKeyInvalid"));

			// Save to memory stream
			MemoryStream tempStream = new MemoryStream();
			// A null encoding makes the writer use UTF-8.
			XmlTextWriter writer = new XmlTextWriter(tempStream, null);
			// Elements are indented with one tab per nesting level.
			writer.Formatting = Formatting.Indented;
			writer.Indentation = 1;
			writer.IndentChar = '\t';
			DynamicLanguageXmlLoader xmlIOHelper = new DynamicLanguageXmlLoader();
			xmlIOHelper.SaveFullLanguageToXml(this, writer);
			writer.Flush();
			// The temporary stream is rewound so the whole document is read back as text.
			tempStream.Position = 0;

			// Write
			string text = ((TextReader)new StreamReader(tempStream)).ReadToEnd();
			
			// Determine if the text needs to be encrypted
			if (encryptionKey != 0)
			{
				CryptoHelper helper = new CryptoHelper();
				// Encryption is applied to the finished XML text, the same form that LoadLanguage
				// decrypts.
				text = helper.EncryptString(text, encryptionKey);
			}

			// Write all at once
			StreamWriter streamWriter = new StreamWriter(stream);
			// The writer is flushed but not closed, so the caller's stream stays open for the
			// caller to close.
			streamWriter.Write(text);
			streamWriter.Flush();
		}

		/// <summary>
		/// Sets the process secure mode of the language.
		/// </summary>
		internal void SetSecure(bool secure)
		{
			// This only changes the flag. It affects later saves and does not re-encrypt anything
			// already written.
			this.secure = secure;
		}

		/// <summary>
		/// Verifies the language definition.
		/// </summary>
		/// <exception cref="InvalidLanguageDefinitionException"><b>InvalidLanguageDefinitionException</b> is thrown if the language definition fails validation.</exception>
		private void Verify()
		{
			// Every language must define the "$WhiteSpace" style.
			if (!this.HighlightingStyles.Contains("$WhiteSpace"))
				throw new InvalidLanguageDefinitionException(SR.GetString("Exception_StandardHighlightingStyleRequired", this.Key));
			
			// Verify default LexicalState
			if (this.DefaultLexicalState == null)
				throw new InvalidLanguageDefinitionException(SR.GetString("Exception_DefaultLexicalStateRequired", this.Key));
			else if (!this.LexicalStates.Contains(this.DefaultLexicalState) || (this.DefaultLexicalState.Language != this))
				throw new InvalidLanguageDefinitionException(SR.GetString("Exception_DefaultLexicalStateNotValid", this.Key));
			
			// Check LexicalStates
			foreach (DynamicLexicalState lexicalState in this.LexicalStates) 
			{
				// Check the language, Highlighting Style and Token Key
				if (lexicalState.Language != this)
					throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalStateInvalid", lexicalState.Key, this.Key));
				else if (lexicalState.DefaultHighlightingStyle == null)
					throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalStateInvalid", lexicalState.Key, this.Key));
				else if (!this.HighlightingStyles.Contains(lexicalState.DefaultHighlightingStyle))
					throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalStateInvalid", lexicalState.Key, this.Key));
				else if (lexicalState.DefaultTokenKey == null)
					throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalStateInvalid", lexicalState.Key, this.Key));
				else if ((lexicalState.LexicalStateTransitionLexicalState != null) && (lexicalState.LexicalPatternGroups.Count > 0))
					throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalStateInvalid", lexicalState.Key, this.Key));
				else if ((lexicalState.LexicalStateTransitionLexicalState != null) && (lexicalState.ChildLexicalStates.Count > 0))
					throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalStateInvalid", lexicalState.Key, this.Key));
				
				// Cross-check listed lexical scopes
				foreach (DynamicLexicalScope lexicalScope in lexicalState.LexicalScopes)
				{
					// Check the startBracket and endBracket Highlighting Style and Token Key
					this.VerifyTokenKeyHighlightingStyle(lexicalScope.StartLexicalPatternGroup);
					this.VerifyTokenKeyHighlightingStyle(lexicalScope.EndLexicalPatternGroup);
					
					if (lexicalScope.LexicalStateTransition != null)
					{
						// Cross-check the transition's end pattern group
						DynamicLexicalScope parentEndLexicalScope = (DynamicLexicalScope) lexicalScope.LexicalStateTransition.ChildLexicalScope;
						// The end group held by the transition's child scope is checked as well as
						// the scope's own groups.
						this.VerifyTokenKeyHighlightingStyle(parentEndLexicalScope.EndLexicalPatternGroup);
					}
				}
				
				// Check the Highlighting Style and Token Key of each pattern group
				foreach (LexicalPatternGroup lexicalPatternGroup in lexicalState.LexicalPatternGroups) 
					this.VerifyTokenKeyHighlightingStyle(lexicalPatternGroup);
					
				// Cross-check child lexical states
				foreach (DynamicLexicalState childLexicalState in lexicalState.ChildLexicalStates) 
				{
					// A child state listed here must be one of this language's own states.
					if ((!this.LexicalStates.Contains(childLexicalState)) || (childLexicalState.Language != this))
						throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalStateInvalid", childLexicalState.Key, this.Key));
				}
			}
			
			// Check triggers
			foreach (Trigger trigger in this.Triggers) 
			{
				if (trigger is AutoReplaceTrigger)
				{
					AutoReplaceTrigger autoReplaceTrigger = (AutoReplaceTrigger)trigger;
					foreach (DynamicLexicalState lexicalState in autoReplaceTrigger.ValidLexicalStates)
					{
						// Trigger states must belong to this language, because they are used as
						// given.
						if ((lexicalState.Language != this) || !this.LexicalStates.Contains(lexicalState))
							throw new InvalidLanguageDefinitionException(SR.GetString("Exception_ValidLexicalStateInvalid", lexicalState.Key, trigger.Key, this.Key));
					}
				}
				else if (trigger is KeyPressTrigger)
				{
					KeyPressTrigger keyPressTrigger = (KeyPressTrigger) trigger;
					foreach (DynamicLexicalState lexicalState in keyPressTrigger.ValidLexicalStates)
					{
						if ((lexicalState.Language != this) || !this.LexicalStates.Contains(lexicalState))
							throw new InvalidLanguageDefinitionException(SR.GetString("Exception_ValidLexicalStateInvalid", lexicalState.Key, trigger.Key, this.Key));
					}
				}
			}
		}

		/// <summary>
		/// When saving, verify the highlighting style and token key.
		/// </summary>
		private void VerifyTokenKeyHighlightingStyle(LexicalPatternGroup lexicalPatternGroup)
		{
			// Ensure a valid pattern was defined
			if (lexicalPatternGroup == null)
				return;
			
			// Cross-check token key
			if (lexicalPatternGroup.TokenKey == null)
				throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalPatternInvalid", this.Key));
			
			// Cross-check the highlighting style
			if (lexicalPatternGroup.HighlightingStyle == null)
				throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalPatternInvalid", lexicalPatternGroup.TokenKey, this.Key));
			else if (!this.HighlightingStyles.Contains(lexicalPatternGroup.HighlightingStyle))
				throw new InvalidLanguageDefinitionException(SR.GetString("Exception_LexicalPatternInvalid", lexicalPatternGroup.TokenKey, this.Key));
		}
		#region XmlLoadInfo Property
		/// <summary>
		/// Gets or sets a <see cref="StringPair"/> object, which contains transient XML load information.
		/// </summary>
		/// <value>A <see cref="StringPair"/> object, which contains transient XML load information.</value>
		internal StringPair XmlLoadInfo
		{
			get
			{
				return this.xmlLoadInfo;
			}
			set
			{
				this.xmlLoadInfo = value;
			}
		}
		#endregion

		#region CreateDocumentEndToken Method
		/// <summary>
		/// Creates an <see cref="IToken"/> representing the end of the document.
		/// </summary>
		/// <param name="startOffset">The offset of the start of the token.</param>
		/// <param name="lexicalState">An <see cref="ILexicalState"/> that indicates the last lexical state.</param>
		/// <returns>An <see cref="IToken"/> representing the end of the document.</returns>
		public override IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState) 
		{
			// The end-of-document token has zero length and no parent.
			return new DynamicToken(startOffset, 0, LexicalParseFlags.None, null, new UnknownTokenParseData(lexicalState));
		}
		#endregion
		
		#region CreateInvalidToken Method
		/// <summary>
		/// Creates an <see cref="IToken"/> representing a token that has been marked as Invalid.
		/// </summary>
		/// <param name="startOffset">The offset of the start of the token.</param>
		/// <param name="length">The length of the token in characters.</param>
		/// <param name="lexicalState">An <see cref="ILexicalState"/> that was in effect while parsing content.</param>
		/// <returns>An <see cref="IToken"/> representing the characters from the start offset to the length.</returns>
		public override IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState) 
		{
			// An invalid token keeps the active lexical state, so highlighting falls back to that
			// state's default.
			return new DynamicToken(startOffset, length, LexicalParseFlags.None, null, new DefaultTokenParseData(lexicalState));
		}
		#endregion
		
		#region CreateToken Method
		/// <summary>
		/// Creates an <see cref="IToken"/> starting at the specified offset and with the specified length.
		/// </summary>
		/// <param name="startOffset">The offset of the start of the token.</param>
		/// <param name="length">The length of the token in characters.</param>
		/// <param name="lexicalParseFlags">A bitwise combination of <see cref="LexicalParseFlags"/> enumeration values that provide additional information about 
		/// the token.</param>
		/// <param name="parentToken">An <see cref="IToken"/> that represents the token's logical parent.</param>
		/// <param name="lexicalParseData">An <see cref="ITokenLexicalParseData"/> that represents specialized token data.</param>
		/// <returns>An <see cref="IToken"/> representing the characters from the start offset to the length.</returns>
		/// <remarks>	  
		/// This method can be used by custom lexical parsers to create standard tokens that work in conjunction with the <b>CreateInvalidToken</b> 
		/// method and the <see cref="ISyntaxLanguage.CreateDocumentEndToken"/> method.  
		/// </remarks>
		public override IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData) 
		{
			return new DynamicToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);
		}
		#endregion
			
		#region DefinitionXml Property
		/// <summary>
		/// Gets or sets a string that represents the language by serializing its content.
		/// </summary>
		/// <value>A string that represents the language by serializing its content.</value>
		[EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(false)]
		public string DefinitionXml
		{
			get
			{
				// Key 0 asks for plain XML. For a secure language, SaveToXml throws here.
				MemoryStream memoryStm = new MemoryStream();
				try 
				{
					// Save to the stream
					this.SaveToXml(memoryStm, 0);

					// Transfer the memory to the text content
					memoryStm.Position = 0;
					// The memory stream is closed in the finally block after the text has been
					// read.
					return new StreamReader(memoryStm).ReadToEnd();
				}
				finally 
				{
					// Close the stream
					memoryStm.Close();
				}
			}
			set
			{
				MemoryStream memoryStm = new MemoryStream();
				try 
				{
					// Transfer the text content to memory
					StreamWriter streamWriter = new StreamWriter(memoryStm);
					streamWriter.Write(value);
					streamWriter.Flush();
					// The stream is rewound so LoadLanguage reads from the first character. Key 0
					// means the text is expected to be plain XML.
					memoryStm.Position = 0;

					// Load from the stream
					DynamicSyntaxLanguage.LoadLanguage(null, memoryStm, 0, this);
				}
				finally 
				{
					// Close the stream
					memoryStm.Close();
				}
			}
		}
		#endregion
			
		#region LexicalMacros Property
		/// <summary>
		/// Gets the collection of macros that are defined within the language.
		/// </summary>
		/// <value>A <see cref="LexicalMacroCollection"/>, which is a collection of macros that are defined within the language.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public LexicalMacroCollection LexicalMacros
		{
			get { return this.lexicalMacros; }
		}
		#endregion
		
		#region LexicalStateIDType Property
		/// <summary>
		/// Gets or sets the <see cref="Type"/> of <see cref="System.Enum"/> derived class used to access lexical state IDs.
		/// </summary>
		/// <value>The <see cref="Type"/> of <see cref="System.Enum"/> derived class used to access lexical state IDs.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Type LexicalStateIDType
		{
			get { return lexicalStateIDType; }
			set { lexicalStateIDType = value; }
		}
		#endregion

		#region GetHighlightingStyle Method
		/// <summary>
		/// Gets the <see cref="HighlightingStyle"/> associated with the specified <see cref="IToken"/>.
		/// </summary>
		/// <param name="token">The <see cref="IToken"/> for which to retrieve the <see cref="HighlightingStyle"/>.</param>
		/// <returns>A <see cref="HighlightingStyle"/> for the specified <see cref="IToken"/>.</returns>
		public override HighlightingStyle GetHighlightingStyle(IToken token
		) 
		{
			return token.HighlightingStyle;
		}
		#endregion
		
		#region LoadFromXml Method
		/// <summary>
		/// Loads the <see cref="DynamicSyntaxLanguage"/> from the specified file.
		/// </summary>
		/// <param name="path">The path of the XML file to load.</param>
		/// <param name="encryptionKey">The encryption key for an encrypted XML file; or 0 (zero) if not encrypted.</param>
		public static DynamicSyntaxLanguage LoadFromXml(string path, int encryptionKey)
		{
			// An existing file takes precedence. Otherwise the path is treated as an "Assembly,
			// Resource" manifest name.
			if (File.Exists(path))
			{
				// The stream is closed even when loading throws.
				Stream stream = File.OpenRead(path);
				try 
				{
					return DynamicSyntaxLanguage.LoadLanguage(null, stream, encryptionKey, null);
				}
				finally 
				{
					// Close the stream
					stream.Close();
				}
			}
			else
			{
				// A null result, whether from a missing resource or a malformed name, ends in
				// FileNotFoundException.
				Stream stream = GetManifestStream(path);
				if (stream != null)
				{
					try 
					{
						return DynamicSyntaxLanguage.LoadFromXml(stream, encryptionKey);
					}
					finally 
					{
						stream.Close();
					}
				}
				else
					throw new FileNotFoundException("\"" + path + "\"");
			}
		}
		#endregion

		#region LoadFromXml Method
		/// <summary>
		/// Loads the <see cref="DynamicSyntaxLanguage"/> from the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">A <see cref="Stream"/> that contains the XML used to define dynamic languages.</param>
		/// <param name="encryptionKey">The encryption key for an encrypted XML file; or 0 (zero) if not encrypted.</param>
		public static DynamicSyntaxLanguage LoadFromXml(Stream stream, int encryptionKey) => DynamicSyntaxLanguage.LoadLanguage(null, stream, encryptionKey, null);
		#endregion

		#region MergableLexicalParser Property
		/// <summary>
		/// Gets the <see cref="IMergableLexicalParser"/>, which is the lexical parser that will be 
		/// merged into the other parsers of the owned <see cref="SyntaxEditor"/>.
		/// </summary>
		/// <value>An <see cref="IMergableLexicalParser"/> that represents a lexical parser.</value>
		protected internal override IMergableLexicalParser MergableLexicalParser
		{
			get 
			{
				// The language is its own lexical parser.
				return this;
			}
		}
		#endregion
			
		#region OnChanged Method
		/// <summary>
		/// Occurs when an aspect of the language has changed.
		/// </summary>
		/// <param name="e">A <see cref="SyntaxLanguageEventArgs"/> that contains event data.</param>
		protected override void OnChanged(SyntaxLanguageEventArgs e)
		{
			// Clear the cached patterns of each lexical pattern group
			foreach (DynamicLexicalState lexicalState in this.LexicalStates) 
			{
				// The cached regular expressions are cleared before verification. If Verify
				// throws, base.OnChanged is not reached and the change is not announced.
				foreach (LexicalPatternGroup lexicalPatternGroup in lexicalState.LexicalPatternGroups) 
					lexicalPatternGroup.ClearRegularExpression(null);
			}
			
			// Verify language
			this.Verify();

			// Call base class
			base.OnChanged(e);
		}
		#endregion		

		#region SaveToXml Method
		/// <summary>
		/// Saves the <see cref="DynamicSyntaxLanguage"/> to the specified path.
		/// </summary>
		/// <param name="path">The path to which to save the XML file.</param>
		/// <param name="encryptionKey">The encryption key to use to encrypt the XML file; or 0 (zero) to not encrypt.</param>
		public void SaveToXml(string path, int encryptionKey)
		{
			// File.Create replaces any existing file at the path.
			Stream stream = File.Create(path);
			try 
			{
				// Encrypt
				this.SaveDefinitionToXml(stream, encryptionKey);
			}
			finally 
			{
				// Close the stream
				stream.Close();
			}
		}
		#endregion

		#region SaveToXml Method
		/// <summary>
		/// Saves the <see cref="DynamicSyntaxLanguage"/> to the specified stream.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> to which to save the XML file.</param>
		/// <param name="encryptionKey">The encryption key to use to encrypt the XML file; or 0 (zero) to not encrypt.</param>
		public void SaveToXml(Stream stream, int encryptionKey) => this.SaveDefinitionToXml(stream, encryptionKey);
		#endregion
			

		#region Secure Property
		/// <summary>
		/// Gets if saving to XML will encrypt the definition.
		/// </summary>
		/// <value><b>true</b> if saving to XML will encrypt the definition; otherwise, <b>false</b>.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool Secure
		{
			get { return secure; }
		}
		#endregion

		#region TokenIDType Property
		/// <summary>
		/// Gets or sets the <see cref="Type"/> of <see cref="System.Enum"/> derived class used to access token IDs.
		/// </summary>
		/// <value>The <see cref="Type"/> of <see cref="System.Enum"/> derived class used to access token IDs.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Type TokenIDType
		{
			get { return tokenIDType; }
			set { tokenIDType = value; }
		}
		#endregion
		
	}
}
