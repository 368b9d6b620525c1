namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the requirements for an object that performs the semantic parses queued in the <see cref="SemanticParserService"/>.
	/// </summary>
	public interface ISemanticParserServiceProcessor {

		/// <summary>
		/// Performs the semantic parse of a request and stores its result in the request.
		/// </summary>
		/// <param name="request">The <see cref="SemanticParserServiceRequest"/> to process.</param>
		void Process(SemanticParserServiceRequest request);
	}
}
