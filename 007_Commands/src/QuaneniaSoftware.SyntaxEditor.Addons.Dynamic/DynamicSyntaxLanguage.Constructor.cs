namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	public partial class DynamicSyntaxLanguage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicSyntaxLanguage"/> class whose key is set when it is loaded.
		/// </summary>
		public DynamicSyntaxLanguage() : this((string)null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicSyntaxLanguage"/> class.
		/// </summary>
		/// <param name="key">The key of the language.</param>
		public DynamicSyntaxLanguage(string key) : base(key)
		{
		}
	}
}
