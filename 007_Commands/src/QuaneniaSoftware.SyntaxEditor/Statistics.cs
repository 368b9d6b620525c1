using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using QuaneniaSoftware.Products.SyntaxEditor;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents text-related statistics.
	/// </summary>
	public class TextStatistics {
		/// <summary>A dynamically calculated property.</summary>
		private int characters;

		/// <summary>A dynamically calculated property.</summary>
		private int letters;

		/// <summary>A dynamically calculated property.</summary>
		private int lines;
		/// <summary>A dynamically calculated property.</summary>
		private int sentences;
		/// <summary>A dynamically calculated property.</summary>
		private int whitespaceCharacters;
		/// <summary>A dynamically calculated property.</summary>
		private int whitespaceLines;
		/// <summary>A dynamically calculated property.</summary>
		private int syllables;
		/// <summary>A dynamically calculated property.</summary>
		private int vowels;
		/// <summary>A dynamically calculated property.</summary>
		private int words;
		
		// Define regular expressions for matching various text settings
		private const string regExpCharacters = @"\S";
		/// <summary>
		/// Matches any Unicode letter, whereas the vowel and word patterns below are limited to
		/// ASCII letters.
		/// </summary>
		private const string regExpLetters = @"\p{L}";
		/// <summary>
		/// The two-character breaks come first in the alternation, so "\r\n" and "\n\r" each count
		/// as one break. "a\r\nb\rc" gives 2 matches and so 3 lines.
		/// </summary>
		private const string regExpLines = @"\r\n|\n\r|\r|\n";
		/// <summary>
		/// In Multiline mode ^ matches only at the start or after '\n', and '.' also matches '\r'.
		/// Lines separated by '\r' alone therefore count as a single non-whitespace line here.
		/// </summary>
		private const string regExpNonWhitespaceLines = @"^.*\S";
		/// <summary>
		/// A sentence ends at one or more of . ! ? after a non-space character and must be followed
		/// by whitespace. "Hi. Bye." counts 1, because the last sentence has no trailing space, and
		/// "Wait... " counts once.
		/// </summary>
		private const string regExpSentences = @"[^\s][\.!?]+\s+";
		/// <summary>
		/// Y is treated as a vowel. Case is ignored through the RegexOptions at the call site.
		/// </summary>
		private const string regExpVowels = @"[aeiouy]";
		/// <summary>
		/// An apostrophe is kept only between letters: "don't" is one word, "dogs'" matches as
		/// "dogs", and digits never start or join a word.
		/// </summary>
		private const string regExpWords = @"[A-Za-z]([A-Za-z]|\'(?=[A-Za-z]))*";

		/// <summary>
		/// Initializes a new instance of the <see cref="TextStatistics"/> class.
		/// </summary>
		public TextStatistics() {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TextStatistics"/> class that calculates
		/// the statistics for the given text.
		/// </summary>
		/// <param name="text">The text for which to calculate the statistics.</param>
		public TextStatistics(string text) {
			// CalculateStatistics is virtual, so an override runs here before the derived class's
			// constructor body has run.
			this.CalculateStatistics(text);
		}

		/// <summary>
		/// Calculates the number of syllables for the given word.
		/// </summary>
		/// <param name="word">The word for which to count the syllables.</param>
		/// <returns>The number of syllables in the given word.</returns>
		private int CalculateSyllables(string word) {
			// Consider short words as a single syllable
			if (word.Length <= 3)
				return 1;

			// A run of adjacent vowels counts as one syllable, so the "OA" in "BOAT" gives 1.
			bool lastCharWasSyllable = false;
			int wordLength = word.Length;
			// Upper-casing lets the ending checks below use upper-case literals. Words come from
			// the ASCII-only word pattern, so the length is unchanged.
			word = word.ToUpper();
			int i = 0;

			int syllableCount = 0;
			while (i < wordLength) {
				if (IsVowel(word[i])) {
					if (!lastCharWasSyllable) {
						// A vowel directly before an apostrophe does not start a syllable
						if ((i == wordLength - 1) || (word[i + 1] != '\''))
							syllableCount++;
					}
					lastCharWasSyllable = true;
				}
				else
					lastCharWasSyllable = false;
				i++;
			}

			// Check for silent endings
			if ((word.EndsWith("E")) && (!word.EndsWith("LE")) && (!IsVowel(word[wordLength - 2])))
				syllableCount--;
			// Words reaching here have at least four characters, so indexes wordLength - 2 and
			// wordLength - 3 are in range, and at most one of the two endings can apply. "CAKE"
			// counts 2, then the silent E gives 1. "TABLE" keeps 2 because of the LE exception.
			// "HOPES" counts 2, then the ES after P gives 1.
			if (((word.EndsWith("ES")) || (word.EndsWith("LY"))) && (!IsVowel(word[wordLength - 3])))
				syllableCount--;

			// Can be 0, for example for a four-letter word with no vowel, or whose only vowel is a
			// silent final E.
			return syllableCount;
		}
		
		/// <summary>
		/// Gets whether the given letter is a vowel.
		/// </summary>
		/// <param name="letter">The letter to check.</param>
		/// <returns>True if the letter is a vowel; otherwise, false.</returns>
		private bool IsVowel(char letter) {
			// Accepts either case; only the six ASCII letters count.
			string charString = letter.ToString().ToLower();
			if ((charString == "a") ||
				(charString == "e") ||
				(charString == "i") ||
				(charString == "o") ||
				(charString == "u") ||
				(charString == "y"))
				return true;
			return false;
		}

		/// <summary>
		/// Adds the statistics within this <see cref="TextStatistics"/> instance to a <see cref="ListView"/>.
		/// Does not clear the items currently within the <see cref="ListView"/>.
		/// </summary>
		/// <param name="listView">A <see cref="ListView"/> instance.</param>
		public virtual void AddStatisticsToListView(ListView listView) {
			// One decimal place with at least one integer digit: 12.345 shows as "12.3" and 0.5 as
			// "0.5".
			const string numberFormat = "#0.0";
			// Each key used below must exist in the resources.
			Resources resources = AssemblyInfo.Instance.Resources;
			
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_Lines"), this.Lines.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_NonWhitespaceLines"), this.NonWhitespaceLines.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_Sentences"), this.Sentences.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_Words"), this.Words.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_Syllables"), this.Syllables.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_Characters"), this.Characters.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_NonWhitespaceCharacters"), this.NonWhitespaceCharacters.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_Letters"), this.Letters.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_Consonants"), this.Consonants.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_Vowels"), this.Vowels.ToString()}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_AverageWordsPerSentence"), this.AverageWordsPerSentence.ToString(numberFormat)}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_AverageSyllablesPerWord"), this.AverageSyllablesPerWord.ToString(numberFormat)}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_AverageLettersPerWord"), this.AverageLettersPerWord.ToString(numberFormat)}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_FleschReadingEaseScore"), this.FleschReadingEaseScore.ToString(numberFormat)}));
			listView.Items.Add(new ListViewItem(new string[] {resources.GetString("TextStatistics_FleschKincaidGradeLevel"), this.FleschKincaidGradeLevel.ToString(numberFormat)}));
		}
		
		/// <summary>
		/// Gets the average number of letters per word.
		/// </summary>
		/// <value>The average number of letters per word.</value>
		public float AverageLettersPerWord {
			// A zero divisor is replaced by 1, so empty text yields 0 rather than NaN or infinity.
			get { return (float)this.letters / (this.words == 0 ? (float)1 : (float)this.words); }
		}
		
		/// <summary>
		/// Gets the average number of syllables per word.
		/// </summary>
		/// <value>The average number of syllables per word.</value>
		public float AverageSyllablesPerWord {
			// A zero divisor is replaced by 1, so empty text yields 0 rather than NaN or infinity.
			get { return (float)this.syllables / (this.words == 0 ? (float)1 : (float)this.words); }
		}
	
		/// <summary>
		/// Gets the average number of words per sentence.
		/// </summary>
		/// <value>The average number of words per sentence.</value>
		public float AverageWordsPerSentence {
			// With no sentence found the result equals the word count: 20 words and 0 sentences
			// give 20.
			get { return (float)this.words / (this.sentences == 0 ? (float)1 : (float)this.sentences); }
		}
		
		/// <summary>
		/// Calculates the statistics for the given document and <see cref="TextRange"/>.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> for which to calculate the statistics.</param>
		/// <param name="textRange">The <see cref="TextRange"/> for which to calculate statistics.</param>
		public virtual void CalculateStatistics(Document document, TextRange textRange) {
			// Asking for "\r\n" line terminators lets the line pattern count each break once.
			this.CalculateStatistics(document.GetSubstring(textRange, LineTerminator.CarriageReturnNewline));
		}
		
		/// <summary>
		/// Calculates the statistics for the given text.
		/// </summary>
		/// <param name="text">The text for which to calculate statistics.</param>
		public virtual void CalculateStatistics(string text) {
			// --- Count characters and whitespace characters ---
			this.characters = text.Length;
			// Whitespace is the total length minus the non-whitespace matches: "a b\n" has 4
			// characters, 2 of them non-whitespace, so 2 are whitespace.
			this.whitespaceCharacters = this.characters - Regex.Matches(text, regExpCharacters, RegexOptions.IgnoreCase).Count;

			// --- Count letters ---
			this.letters = Regex.Matches(text, regExpLetters, RegexOptions.IgnoreCase).Count;

			// --- Count lines and whitespace lines ---
			this.lines = Regex.Matches(text, regExpLines, RegexOptions.IgnoreCase).Count + 1;
			// Lines are the line breaks plus one, so empty text has 1 line and a trailing break
			// adds an empty line. Whitespace lines are those left after subtracting lines that
			// contain a non-whitespace character.
			this.whitespaceLines = this.lines - Regex.Matches(text, regExpNonWhitespaceLines, RegexOptions.Multiline).Count;

			// --- Count the sentences ---
			this.sentences = Regex.Matches(text, regExpSentences, RegexOptions.IgnoreCase).Count;

			// --- Count the vowels ---
			this.vowels = Regex.Matches(text, regExpVowels, RegexOptions.IgnoreCase).Count;

			// --- Count words and syllables ---
			MatchCollection wordMatches = Regex.Matches(text, regExpWords, RegexOptions.IgnoreCase);
			this.words = wordMatches.Count;
			// Reset before summing, so reusing the instance does not add syllables from earlier
			// text.
			this.syllables = 0;
			foreach (Match match in wordMatches)
				this.syllables += this.CalculateSyllables(match.Value);
		}
	
		/// <summary>
		/// Gets the number of characters.
		/// </summary>
		/// <value>The number of characters.</value>
		public int Characters {
			get { return this.characters; }
		}
	
		/// <summary>
		/// Gets the number of consonants.
		/// </summary>
		/// <value>The number of consonants.</value>
		public int Consonants {
			// Letters counts any Unicode letter but Vowels only the ASCII a, e, i, o, u and y, so
			// accented vowels count as consonants here.
			get { return this.letters - this.vowels; }
		}
	
		/// <summary>
		/// Gets the Flesch–Kincaid grade level score.
		/// </summary>
		/// <value>The Flesch–Kincaid grade level score.</value>
		public float FleschKincaidGradeLevel {
			// Clamped at zero. With 15 words per sentence and 1.5 syllables per word: 0.39 × 15 +
			// 11.8 × 1.5 − 15.59 = 7.96.
			get { return Math.Max(0f, 0.39f * this.AverageWordsPerSentence + 11.8f * this.AverageSyllablesPerWord - 15.59f); }
		}

		/// <summary>
		/// Gets the Flesch reading ease score.
		/// </summary>
		/// <value>The Flesch reading ease score.</value>
		public float FleschReadingEaseScore {
			// Clamped to 0 through 100. The same 15 and 1.5 give 206.835 − 15.225 − 126.9 = 64.71.
			get { return Math.Max(0f, Math.Min(100f, 206.835f - 1.015f * this.AverageWordsPerSentence - 84.6f * this.AverageSyllablesPerWord)); }
		}

		/// <summary>
		/// Gets the line <see cref="TextRange"/> for the specified offset within the given text.
		/// </summary>
		/// <param name="text">The text containing the offset.</param>
		/// <param name="offset">The offset.</param>
		/// <returns>A <see cref="TextRange"/>.</returns>
		/// <remarks>Does not depend on the editor.</remarks>
		protected TextRange GetLineTextRange(string text, int offset) {
			// Move back to start of line
			int startOffset = offset;
			// Only '\n' ends a line here, and offset must lie between 0 and text.Length. For
			// "ab\r\ncd" with offset 1 the range is 0 to 3, so it includes the '\r'. An offset on
			// the '\n' itself returns the line before it.
			while (startOffset > 0) {
				if (text[startOffset - 1] == '\n')
					break;
				else
					startOffset--;
			}

			// Move ahead to end of line
			int endOffset = offset;
			while (endOffset < text.Length) {
				if (text[endOffset] == '\n') break;
				else endOffset++;
			}

			// Return line segment
			return new TextRange(startOffset, endOffset);
		}

		/// <summary>
		/// Gets the number of letters.
		/// </summary>
		/// <value>The number of letters.</value>
		public int Letters {
			get { return this.letters; }
		}

		/// <summary>
		/// Gets the number of lines.
		/// </summary>
		/// <value>The number of lines.</value>
		public int Lines {
			get { return this.lines; }
		}

		/// <summary>
		/// Gets the number of non-whitespace characters.
		/// </summary>
		/// <value>The number of non-whitespace characters.</value>
		public int NonWhitespaceCharacters {
			get { return this.characters - this.whitespaceCharacters; }
		}

		/// <summary>
		/// Gets the number of non-whitespace lines.
		/// </summary>
		/// <value>The number of non-whitespace lines.</value>
		public int NonWhitespaceLines {
			get { return this.lines - this.whitespaceLines; }
		}

		/// <summary>
		/// Gets the number of sentences.
		/// </summary>
		/// <value>The number of sentences.</value>
		public int Sentences {
			get { return this.sentences; }
		}

		/// <summary>
		/// Displays the statistics in a dialog box.
		/// </summary>
		/// <param name="owner">The owner of the dialog box.</param>
		public void Show(IWin32Window owner) {
			this.Show(owner, AssemblyInfo.Instance.Resources.GetString("TextStatisticsDialog_Title"));
		}

		/// <summary>
		/// Displays the statistics in a dialog box.
		/// </summary>
		/// <param name="owner">The owner of the dialog box.</param>
		/// <param name="title">The dialog box title text.</param>
		public void Show(IWin32Window owner, string title) {
			Resources resources = AssemblyInfo.Instance.Resources;
			
			Form form = new Form();
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.StartPosition = FormStartPosition.CenterParent;
			form.Text = title;
			form.FormBorderStyle = FormBorderStyle.FixedDialog;

			ListView listView = new ListView();
			listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			listView.FullRowSelect = true;
			// Setting Parent adds the list to the form's controls.
			listView.Parent = form;
			listView.View = View.Details;
			listView.Columns.Add(new ColumnHeader());
			listView.Columns.Add(new ColumnHeader());
			listView.Columns[0].Text = resources.GetString("TextStatisticsDialog_Statistic");
			listView.Columns[0].Width = 185;
			listView.Columns[1].Text = resources.GetString("TextStatisticsDialog_Value");
			listView.Columns[1].TextAlign = HorizontalAlignment.Right;
			listView.Columns[1].Width = 70;
			listView.Items.Clear();
			this.AddStatisticsToListView(listView);
			// The height holds every item at font height plus 2 pixels, plus room for the header
			// and border. With a 13 pixel font and the 15 items added above: 15 × 15 + 13 + 14 =
			// 252.
			listView.Bounds = new Rectangle(7, 7, 280, listView.Items.Count * (listView.Font.Height + 2) + listView.Font.Height + 14);

			Button closeButton = new Button();
			// A button with a DialogResult closes the modal form when clicked.
			closeButton.DialogResult = DialogResult.OK;
			closeButton.FlatStyle = FlatStyle.System;
			closeButton.Parent = form;
			closeButton.Text = resources.GetString("General_Close");
			// Enter and Escape both close the dialog through the same button.
			form.AcceptButton = closeButton;
			form.CancelButton = closeButton;
			// The form is sized before the button is placed, because the button's position uses
			// the resulting client rectangle.
			form.Size = new Size(listView.Width + 20, SystemInformation.CaptionHeight + listView.Height + closeButton.Height + 27);
			closeButton.Location = new Point((form.ClientRectangle.Left + (form.ClientRectangle.Width - closeButton.Width) / 2), listView.Bounds.Bottom + 7);

			// Blocks until the dialog closes.
			form.ShowDialog(owner);
		}

		/// <summary>
		/// Gets the number of syllables.
		/// </summary>
		/// <value>The number of syllables.</value>
		public int Syllables {
			get { return this.syllables; }
		}

		/// <summary>
		/// Gets the number of vowels.
		/// </summary>
		/// <value>The number of vowels.</value>
		public int Vowels {
			get { return this.vowels; }
		}
	
		/// <summary>
		/// Gets the number of whitespace characters.
		/// </summary>
		/// <value>The number of whitespace characters.</value>
		public int WhitespaceCharacters {
			get { return this.whitespaceCharacters; }
		}

		/// <summary>
		/// Gets the number of whitespace lines.
		/// </summary>
		/// <value>The number of whitespace lines.</value>
		public int WhitespaceLines {
			get { return this.whitespaceLines; }
		}
	
		/// <summary>
		/// Gets the number of words.
		/// </summary>
		/// <value>The number of words.</value>
		public int Words {
			get { return this.words; }
		}
	}
}
