namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the requirements for an object that receives the result of a semantic parse.
	/// </summary>
	public interface ISemanticParseDataTarget {

		/// <summary>
		/// Notifies the target that a semantic parse operation is complete.
		/// </summary>
		/// <param name="request">The request containing the results of the semantic parse operation.</param>
		void NotifySemanticParseComplete(SemanticParserServiceRequest request);

		/// <summary>Gets a globally unique identifier of the target.</summary>
		string Guid { get; }
	}
}
