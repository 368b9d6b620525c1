using System;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;

namespace QuaneniaSoftware.SyntaxEditor {
	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Implements a request for a semantic parse.
	/// </summary>
	public class SemanticParserServiceRequest {

		public const int HighPriority = 300;
		public const int MediumPriority = 200;
		public const int LowPriority = 100;

		private DateTime createdDateTime;
		private Document document = null;
		private string filename;
		private SemanticParseFlags flags;
		private string parseHashKey;
		private TextRange parseTextRange;
		private TimeSpan parseTimeSpan;
		private int priority;
		private int repeatedRequestPause = 250;
		private ISemanticParserServiceProcessor processor;
		private ISemanticParseData semanticParseData;
		private ISemanticParseDataTarget semanticParseDataTarget;
		private object syncRoot;
		private object tag;
		private ITextBufferReader textBufferReader;

		/// <summary>
		/// Initializes a new instance of the <see cref="SemanticParserServiceRequest"/> class.
		/// </summary>
		/// <param name="priority">An <see cref="Int32"/> indicating the relative priority of the request.</param>
		/// <param name="document">The <see cref="Document"/> object to parse against.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> to parse.</param>
		/// <param name="flags">A bitwise combination of <see cref="SemanticParseFlags"/> enumeration values.</param>
		/// <param name="processor">The <see cref="ISemanticParserServiceProcessor"/> that will perform the semantic parse.</param>
		/// <param name="semanticParseDataTarget">The <see cref="ISemanticParseDataTarget"/> that will receive the result of the semantic parse.</param>
		public SemanticParserServiceRequest(int priority, Document document, TextRange parseTextRange, SemanticParseFlags flags, ISemanticParserServiceProcessor processor, ISemanticParseDataTarget semanticParseDataTarget) {
			this.priority = priority;
			this.createdDateTime = DateTime.Now;
			this.document = document;
			this.filename = document.Filename;
			this.parseHashKey = GetParseHashKey(document, semanticParseDataTarget);
			this.parseTextRange = parseTextRange;
			this.flags = flags;
			this.processor = processor;
			this.semanticParseDataTarget = semanticParseDataTarget;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SemanticParserServiceRequest"/> class.
		/// </summary>
		/// <param name="priority">An <see cref="Int32"/> indicating the relative priority of the request.</param>
		/// <param name="filename">A <see cref="String"/> representing the filename.</param>
		/// <param name="text">A <see cref="String"/> to parse.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> to parse.</param>
		/// <param name="flags">A bitwise combination of <see cref="SemanticParseFlags"/> enumeration values.</param>
		/// <param name="processor">The <see cref="ISemanticParserServiceProcessor"/> that will perform the semantic parse.</param>
		/// <param name="semanticParseDataTarget">The <see cref="ISemanticParseDataTarget"/> that will receive the result of the semantic parse.</param>
		public SemanticParserServiceRequest(int priority, string filename, string text, TextRange parseTextRange, SemanticParseFlags flags, ISemanticParserServiceProcessor processor, ISemanticParseDataTarget semanticParseDataTarget) {
			this.priority = priority;
			this.createdDateTime = DateTime.Now;
			this.textBufferReader = new StringTextBufferReader(text, 0, 0);
			this.filename = filename;
			this.parseHashKey = text.GetHashCode().ToString() + "|" + semanticParseDataTarget.Guid;
			this.parseTextRange = parseTextRange;
			this.flags = flags;
			this.processor = processor;
			this.semanticParseDataTarget = semanticParseDataTarget;
		}

		/// <summary>
		/// Captures the text from the <see cref="Document"/> object.
		/// </summary>
		internal void BuildTextBufferReader() {
			if (this.document != null) {
				lock(this.document.SyncRoot) {
					this.textBufferReader = new StringTextBufferReader(
						(this.document.HeaderText == null ? String.Empty : this.document.HeaderText) + this.document.GetCoreTextBuffer().ToString() + (this.document.FooterText == null ? String.Empty : this.document.FooterText), 0, 0,
						(this.document.HeaderText == null ? 0 : this.document.HeaderText.Length)
					);
					this.document = null;
				}
			}
		}

		/// <summary>
		/// Sets the <see cref="TimeSpan"/> indicating how long the semantic parse actually took.
		/// </summary>
		/// <param name="parseTimeSpan">A <see cref="TimeSpan"/> indicating how long the semantic parse actually took.</param>
		internal void SetParseTimeSpan(TimeSpan parseTimeSpan) {
			this.parseTimeSpan = parseTimeSpan;
		}

		/// <summary>
		/// Gets or sets the object to synchronize on (the object will not be <c>null</c> if the service is actively processing the request).
		/// </summary>
		/// <value>A <see cref="object"/> to synchronize on (the object will not be <c>null</c> if the service is actively processing the request).</value>
		internal object SyncRoot {
			get { return this.syncRoot; }
			set { this.syncRoot = value; }
		}

		/// <summary>
		/// Gets the <see cref="DateTime"/> indicating when this request was created.
		/// </summary>
		/// <value>A <see cref="DateTime"/> indicating when this request was created.</value>
		public DateTime CreatedDateTime {
			get { return this.createdDateTime; }
		}

		/// <summary>
		/// Gets the filename associated with this request.
		/// </summary>
		/// <value>A <see cref="String"/> representing the filename.</value>
		public string Filename {
			get { return this.filename; }
		}

		/// <summary>
		/// Gets the flags used when parsing.
		/// </summary>
		/// <value>A bitwise combination of <see cref="SemanticParseFlags"/> enumeration values.</value>
		public SemanticParseFlags Flags {
			get { return this.flags; }
		}

		/// <summary>
		/// Returns the parse hash key for a specific document and parse data target.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> being semantically parsed.</param>
		/// <param name="semanticParseDataTarget">The <see cref="ISemanticParseDataTarget"/> that will receive the parse result.</param>
		/// <returns>
		/// A <see cref="String"/> signature representing a document being semantically parsed by a specific parse data target.
		/// </returns>
		public static string GetParseHashKey(Document document, ISemanticParseDataTarget semanticParseDataTarget) {
			return document.Guid + "|" + semanticParseDataTarget.Guid;
		}

		/// <summary>
		/// Gets a signature representing a document being semantically parsed by a specific parse data target.
		/// </summary>
		/// <value>
		/// A <see cref="String"/> signature representing a document being semantically parsed by a specific parse data target.
		/// </value>
		public string ParseHashKey {
			get { return this.parseHashKey; }
		}

		/// <summary>
		/// Gets or sets the <see cref="TextRange"/> to parse.
		/// </summary>
		/// <value>The <see cref="TextRange"/> to parse.</value>
		public TextRange ParseTextRange {
			get { return this.parseTextRange; }
			set { this.parseTextRange = value; }
		}

		/// <summary>
		/// Gets the <see cref="TimeSpan"/> indicating how long the semantic parse actually took.
		/// </summary>
		/// <value>A <see cref="TimeSpan"/> indicating how long the semantic parse actually took.</value>
		public TimeSpan ParseTimeSpan {
			get { return this.parseTimeSpan; }
		}

		/// <summary>
		/// Gets the <see cref="ISemanticParserServiceProcessor"/> that will perform the semantic parse.
		/// </summary>
		/// <value>
		/// The <see cref="ISemanticParserServiceProcessor"/> that will perform the semantic parse.
		/// </value>
		public ISemanticParserServiceProcessor Processor {
			get { return this.processor; }
		}

		/// <summary>
		/// Gets the priority of this request.
		/// </summary>
		/// <value>An <see cref="Int32"/> indicating the priority of this request.</value>
		public int Priority {
			get { return this.priority; }
		}

		/// <summary>
		/// Gets or sets the required pause in milliseconds between requests for the same parse data.
		/// </summary>
		/// <value>
		/// The required pause in milliseconds between requests for the same parse data; the default is 250.
		/// </value>
		public int RepeatedRequestPause {
			get { return this.repeatedRequestPause; }
			set { this.repeatedRequestPause = Math.Max(0, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="ISemanticParseData"/> indicating the causal data for reparsing.
		/// </summary>
		/// <value>
		/// The <see cref="ISemanticParseData"/> indicating the causal data for reparsing.
		/// </value>
		public ISemanticParseData SemanticParseData {
			get { return this.semanticParseData; }
			set { this.semanticParseData = value; }
		}

		/// <summary>
		/// Gets the <see cref="ISemanticParseDataTarget"/> that will receive the result of the semantic parse.
		/// </summary>
		/// <value>
		/// The <see cref="ISemanticParseDataTarget"/> that will receive the result of the semantic parse.
		/// </value>
		public ISemanticParseDataTarget SemanticParseDataTarget {
			get { return this.semanticParseDataTarget; }
		}

		/// <summary>
		/// Gets or sets an arbitrary object to associated with this request.
		/// </summary>
		/// <value>
		/// An arbitrary object to associated with this request.
		/// </value>
		public object Tag {
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Gets the text buffer reader.
		/// </summary>
		/// <value>
		/// The text buffer reader.
		/// </value>
		public ITextBufferReader TextBufferReader {
			get { return this.textBufferReader; }
		}
	}

	/// <summary>
	/// Defines the implementation of a service to parse syntax and generate semantic objects for things like symbol tables or type graphs.
	/// </summary>
	public class SemanticParserService {

		private SemanticParserService() {
		}

		// Private Static Members

		private static string currentParseHashKey;
		private static volatile bool isEnabled;
		private static string lastParseHashKey;
		private static DateTime lastParseDateTime = DateTime.MinValue;
		private static object parseCompleteSyncObject = new object();
		private static ArrayList pendingRequests = new ArrayList();
		private static Thread serviceThread = null;
		private static object syncObject = new object();

		private static bool Enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					if (isEnabled) StartService();
					else StopService();
				}
			}
		}

		/// <summary>
		/// Queues a <see cref="SemanticParserServiceRequest"/> to the service queue.
		/// </summary>
		/// <param name="request">The <see cref="SemanticParserServiceRequest"/>.</param>
		private static void ParseInternal(SemanticParserServiceRequest request) {
			if (!isEnabled) {
				ProcessRequest(request);
				return;
			}

			bool hadPendingRequests = false;
			lock(SemanticParserService.pendingRequests) {
				hadPendingRequests = (SemanticParserService.pendingRequests.Count > 0);

				// First, check if there is an existing request for the same parse hash key and merge its text range...
				if ((request.ParseHashKey != null)) {
					for (int index = SemanticParserService.pendingRequests.Count - 1; index >= 0; index--) {
						SemanticParserServiceRequest existingRequest = (SemanticParserServiceRequest) SemanticParserService.pendingRequests[index];
						if (existingRequest.ParseHashKey == request.ParseHashKey) {
							request.ParseTextRange = TextRange.Union(request.ParseTextRange, existingRequest.ParseTextRange);
							SemanticParserService.pendingRequests.RemoveAt(index);
							break;
						}
					}
				}

				// Second, place the documents into the queue in the order that they currently exist (based on priority)...
				bool added = false;
				for (int index = 0; index < SemanticParserService.pendingRequests.Count; index++) {
					if (request.Priority > ((SemanticParserServiceRequest) SemanticParserService.pendingRequests[index]).Priority) {
						added = true;
						SemanticParserService.pendingRequests.Insert(index, request);
						break;
					}
				}

				if (!added) SemanticParserService.pendingRequests.Add(request);

				// Restart the repeated request pause for the last parsed data...
				if (request.ParseHashKey == SemanticParserService.lastParseHashKey) SemanticParserService.lastParseDateTime = DateTime.Now;
			}

			if (hadPendingRequests) return;

			// Notify the service thread to check the pending queue...
			lock(SemanticParserService.syncObject) Monitor.Pulse(SemanticParserService.syncObject);
		}

		/// <summary>
		/// Processes a <see cref="SemanticParserServiceRequest"/>.
		/// </summary>
		/// <param name="request">The <see cref="SemanticParserServiceRequest"/>.</param>
		private static void ProcessRequest(SemanticParserServiceRequest request) {
			lock (SemanticParserService.pendingRequests) SemanticParserService.currentParseHashKey = request.ParseHashKey;

			lock(SemanticParserService.parseCompleteSyncObject) request.SyncRoot = SemanticParserService.parseCompleteSyncObject;
			try {
				request.BuildTextBufferReader();
				DateTime timerStartDateTime = DateTime.Now;
				if (request.Processor != null) request.Processor.Process(request);
				request.SetParseTimeSpan(DateTime.Now - timerStartDateTime);

				if (request.SemanticParseDataTarget != null) request.SemanticParseDataTarget.NotifySemanticParseComplete(request);
			}
			finally {
				lock (SemanticParserService.pendingRequests) {
					SemanticParserService.currentParseHashKey = null;
					SemanticParserService.lastParseHashKey = request.ParseHashKey;
					SemanticParserService.lastParseDateTime = DateTime.Now;
				}

				lock(SemanticParserService.parseCompleteSyncObject) {
					request.SyncRoot = null;
					Monitor.Pulse(SemanticParserService.parseCompleteSyncObject);
				}
			}
		}

		/// <summary>
		/// The method that is called when the service thread is started.
		/// </summary>
		private static void ServiceMethod() {
			// This method is running on a worker thread...
			SemanticParserServiceRequest request = null;
			int waitTime = 10000;
			TimeSpan elapsedSpan;
			bool hasPendingRequests;

			while (true) {
				if (!isEnabled) return;

				// Determine the next request to process...
				request = null;
				waitTime = 10000;
				lock(pendingRequests) {
					hasPendingRequests = (pendingRequests.Count > 0);
					if (hasPendingRequests) {
						for (int index = 0; index < pendingRequests.Count; index++) {
							request = (SemanticParserServiceRequest) pendingRequests[index];
							if (request.RepeatedRequestPause > 0) {
								if (request.ParseHashKey == currentParseHashKey) {
									// The same parse data is currently being parsed...
									waitTime = Math.Min(waitTime, request.RepeatedRequestPause + 100);
									request = null;
									continue;
								}
								if (request.ParseHashKey == lastParseHashKey) {
									elapsedSpan = DateTime.Now - lastParseDateTime;
									if (elapsedSpan.TotalMilliseconds < request.RepeatedRequestPause) {
										waitTime = Math.Min(waitTime, (int) (request.RepeatedRequestPause - elapsedSpan.TotalMilliseconds) + 100);
										request = null;
										continue;
									}
								}
							}

							// Remove request from queue...
							pendingRequests.RemoveAt(index);
							break;
						}
					}
				}

				if ((hasPendingRequests) && (request == null)) {
					// Wait until a paused request may be processed...
					lock(syncObject) Monitor.Wait(syncObject, waitTime);
					continue;
				}

				// A request whose processor fails must not end the service thread
				if (request != null) {
					try { ProcessRequest(request); }
					catch (Exception) {}
				}

				lock(syncObject) {
					lock(pendingRequests) hasPendingRequests = (pendingRequests.Count > 0);
					// No request to process...
					if (!hasPendingRequests) Monitor.Wait(syncObject);
				}
			}
		}

		private static void StartService() {
			lock (pendingRequests) {
				// Start the worker thread
				if (serviceThread == null) {
					serviceThread = new Thread(new ThreadStart(SemanticParserService.ServiceMethod));
					serviceThread.Priority = ThreadPriority.BelowNormal;
					serviceThread.IsBackground = true;
					serviceThread.Name = "Semantic Parser Service Thread";
				}
				serviceThread.Start();
			}
		}

		private static void StopService() {
			// Stop the worker thread...
			lock (pendingRequests) {
				if (serviceThread != null) {
					serviceThread.Abort();
					serviceThread = null;
				}
				pendingRequests.Clear();
			}
		}

		/// <summary>
		/// Gets a list of all pending semantic parser service requests.
		/// </summary>
		/// <value>An array of <see cref="SemanticParserServiceRequest"/> objects.</value>
		public static SemanticParserServiceRequest[] GetPendingRequests {
			get {
				lock (pendingRequests) {
					SemanticParserServiceRequest[] result = new SemanticParserServiceRequest[pendingRequests.Count];
					pendingRequests.CopyTo(result);
					return result;
				}
			}
		}

		/// <summary>
		/// Gets whether the service is currently in the process of running a parse.
		/// </summary>
		/// <value><c>true</c> if the service is currently in the process of running a parse; otherwise, <c>false</c>.</value>
		public static bool IsBusy {
			get {
				lock (pendingRequests) {
					return (currentParseHashKey != null);
				}
			}
		}

		/// <summary>
		/// Gets whether the service is currently running.
		/// </summary>
		/// <value><c>true</c> if the service is currently running; otherwise, <c>false</c>.</value>
		public static bool IsRunning {
			get { return isEnabled; }
		}

		/// <summary>
		/// Queues a <see cref="SemanticParserServiceRequest"/> to the service queue.
		/// </summary>
		/// <param name="request">The <see cref="SemanticParserServiceRequest"/>.</param>
		public static void Parse(SemanticParserServiceRequest request) {
			ParseInternal(request);
		}

		/// <summary>
		/// Gets the number of requests in the queue.
		/// </summary>
		/// <value>An <see cref="Int32"/> indicating the number of requests in the queue.</value>
		public static int PendingRequestCount {
			get {
				lock (pendingRequests) return pendingRequests.Count;
			}
		}

		/// <summary>
		/// Removes pending requests from the queue for a specific parse key.
		/// </summary>
		/// <param name="parseHashKey">The parse hash key to remove queued requests for.</param>
		/// <returns>
		/// The number of requests removed.
		/// </returns>
		public static int RemovePendingRequests(string parseHashKey) {
			int result = 0;

			lock (pendingRequests) {
				SemanticParserServiceRequest request;
				for (int index = pendingRequests.Count - 1; index >= 0; index--) {
					request = (SemanticParserServiceRequest) pendingRequests[index];
					if (request.ParseHashKey == parseHashKey) {
						pendingRequests.RemoveAt(index);
						result++;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Starts the service.
		/// </summary>
		public static void Start() {
			Enabled = true;
		}

		/// <summary>
		/// Stops the service.
		/// </summary>
		public static void Stop() {
			Enabled = false;
		}

		/// <summary>
		/// Waits the specified amount of time for the service to complete processing a parse key.
		/// </summary>
		/// <param name="parseHashKey">The parse hash key to wait for the parse to complete for.</param>
		public static void WaitForParse(string parseHashKey) {
			SemanticParserService.WaitForParse(parseHashKey, 250);
		}

		/// <summary>
		/// Waits the specified amount of time for the service to complete processing a parse key.
		/// </summary>
		/// <param name="parseHashKey">The parse hash key to wait for the parse to complete for.</param>
		/// <param name="maximumWaitTime">The maximum time to wait in milliseconds to wait.</param>
		public static void WaitForParse(string parseHashKey, int maximumWaitTime) {
			bool foundKey = false;
			bool foundInQueue = false;
			lock (pendingRequests) {
				if (parseHashKey == currentParseHashKey) {
					foundKey = true;
				} else {
					for (int index = 0; index < SemanticParserService.pendingRequests.Count; index++) {
						if (((SemanticParserServiceRequest) pendingRequests[index]).ParseHashKey == parseHashKey) {
							foundKey = true;
							foundInQueue = true;
							break;
						}
					}
				}
			}

			if (!foundKey) return;

			if (foundInQueue) {
				// Clear the repeated request pause and notify the service thread...
				lock (pendingRequests) lastParseDateTime = DateTime.MinValue;
				lock (syncObject) Monitor.Pulse(syncObject);
			}

			// Wait for parse to end...
			lock (parseCompleteSyncObject) {
				Monitor.Wait(SemanticParserService.parseCompleteSyncObject, maximumWaitTime);
			}
		}
	}
}
