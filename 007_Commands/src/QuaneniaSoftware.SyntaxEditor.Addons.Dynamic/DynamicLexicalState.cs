namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	using System.Collections;
	using System.Collections.Specialized;

	/// <summary>
	/// Represents an ILexicalState that uses user-defined text patterns to perform lexical parsing.
	/// </summary>
	public partial class DynamicLexicalState : DefaultLexicalState
	{
		private LexicalPatternGroupCollection lexicalPatternGroups;
		private LexicalStateLoadInfo xmlLoadInfo;
		private IList zeroBasedLexicalPatternList;
		private bool zeroBasedLexicalPatternListIsValid;
		private HybridDictionary charCode0BasedLexicalPatternListMap;

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicLexicalState"/> class.
		/// </summary>
		/// <param name="key">The key.</param>
		public DynamicLexicalState(string key) : 
			this(0, key)
		{
		}

		/// <summary>
		/// Builds the lookup that MatchPattern uses, from the first character of the input to the
		/// patterns worth trying. A pattern whose character class holds fewer than 8 characters is
		/// listed under each of those characters. Every other pattern goes into
		/// zeroBasedLexicalPatternList and is also appended to every keyed list. Each list keeps
		/// group and pattern order, so definition order still sets priority.
		/// </summary>
		private void BuildDictionary()
		{
			LexicalMacroCollection lexicalMacros = ((DynamicSyntaxLanguage)Language).LexicalMacros;

			this.zeroBasedLexicalPatternList = new ArrayList();
			foreach (LexicalPatternGroup lexicalPatternGroup1 in this.lexicalPatternGroups)
				lexicalPatternGroup1.ClearRepresentingRegexList();

			// Cache lexical patterns beginning with 0-based chars
			this.charCode0BasedLexicalPatternListMap = new HybridDictionary();
			// Every key has to exist before the second pass starts. Otherwise a non-keyed pattern
			// defined before a keyed one would miss that character's list. For example, a
			// catch-all pattern followed by a pattern for '#' must still end up in the '#' list,
			// after nothing and before nothing out of order.
			foreach (LexicalPatternGroup lexicalPatternGroup2 in this.lexicalPatternGroups)
				foreach (LexicalPattern lexicalPattern in lexicalPatternGroup2)
					if ((lexicalPattern.charClass != null) && (lexicalPattern.charClass.CharacterCount < 8))

						// Get list of char intervals
						foreach (CharInterval charInterval in lexicalPattern.charClass)
							for (int i = 0; i < charInterval.Count; i++)
								if (this.charCode0BasedLexicalPatternListMap[(char)(charInterval.Start + i)] == null)
									this.charCode0BasedLexicalPatternListMap[(char)(charInterval.Start + i)] = new ArrayList();

			// Cache other lexical patterns
			foreach (LexicalPatternGroup lexicalPatternGroup in this.lexicalPatternGroups)
				foreach (LexicalPattern lexicalPattern in lexicalPatternGroup)
					if ((lexicalPattern.charClass != null) && (lexicalPattern.charClass.CharacterCount < 8))

						// Add to list of char (0-base) lists
						foreach (CharInterval charInterval in lexicalPattern.charClass)
							for (int i = 0; i < charInterval.Count; i++)
								((IList)this.charCode0BasedLexicalPatternListMap[(char)(charInterval.Start + i)]).Add(lexicalPattern);
					else
					{
						// Can't be cached
						this.zeroBasedLexicalPatternList.Add(lexicalPattern);

						// Add pattern to any lists that could start with the same char
						foreach (char charCode0 in this.charCode0BasedLexicalPatternListMap.Keys)
							((IList)this.charCode0BasedLexicalPatternListMap[charCode0]).Add(lexicalPattern);
					}

			// This is set only after both passes finish, so a half-built lookup is never marked
			// usable.
			this.zeroBasedLexicalPatternListIsValid = true;
		}

		/// <summary>
		/// The next MatchPattern call rebuilds the lookup from the current groups.
		/// </summary>
		internal void Invalidate()
		{
			this.zeroBasedLexicalPatternListIsValid = false;
		}

		internal MatchType MatchPattern(ITextBufferReader reader, out LexicalPattern lexicalPattern)
		{
			if (!this.zeroBasedLexicalPatternListIsValid)
				this.BuildDictionary();
			
			lexicalPattern = null;
		
			// If the next character has no keyed list, matching falls back to the patterns that
			// are not keyed.
			IList baseLexicalPatternList = (IList)this.charCode0BasedLexicalPatternListMap[reader.Peek()];
			if (baseLexicalPatternList == null)
				baseLexicalPatternList = this.zeroBasedLexicalPatternList;

			// The first pattern in list order that matches wins, whether the match is loose or
			// exact.
			for(int i = 0; i < baseLexicalPatternList.Count; i++)
			{
				LexicalPattern currLexicalPattern = (LexicalPattern)baseLexicalPatternList[i];
				// Matching runs while holding a lock on the pattern, so callers on other threads
				// take turns on the same compiled pattern.
				lock(currLexicalPattern) 
				{
					switch (currLexicalPattern.compiledPattern.Match(reader, false)) 
					{
						case MatchType.LooseMatch:
							lexicalPattern = currLexicalPattern;
							return MatchType.LooseMatch;
						case MatchType.ExactMatch:
							lexicalPattern = currLexicalPattern;
							return MatchType.ExactMatch;
					}
				}
			}
			// This is reached when nothing matches, including when the chosen list is empty. In
			// that case lexicalPattern stays null.
			return MatchType.NoMatch;
		}

		internal LexicalStateLoadInfo XmlLoadInfo
		{
			get { return this.xmlLoadInfo; }
			set { this.xmlLoadInfo = value; }
		}
	
		/// <summary>
		/// Gets the <see cref="LexicalPatternGroupCollection"/> associated with this <see cref="DynamicLexicalState"/>.
		/// </summary>
		/// <value>The lexical pattern groups.</value>
		/// <filterpriority>1</filterpriority>
		public LexicalPatternGroupCollection LexicalPatternGroups
		{
			get { return this.lexicalPatternGroups; }
		}
	}
}
