namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	public partial class DynamicLexicalState
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicLexicalState"/> class.
		/// </summary>
		/// <param name="id">The ID.</param>
		/// <param name="key">The key.</param>
		public DynamicLexicalState(int id, string key) : base(id, key)
		{
			// Created here so that LexicalPatternGroups is never null. The collection is handed
			// this state as its owner.
			this.lexicalPatternGroups = new LexicalPatternGroupCollection(this);
		}
	}
}
