namespace QuaneniaSoftware.SyntaxEditor {

	public partial class IntelliPromptSmartTag {

		/// <summary>
		/// The key of the span indicator layer that holds the smart tag indicators.
		/// </summary>
		public const string SpanIndicatorLayerID = "SmartTags";

	}

}
