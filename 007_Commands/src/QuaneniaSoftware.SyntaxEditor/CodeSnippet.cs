using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

namespace QuaneniaSoftware.SyntaxEditor
{
    /// <summary>
    /// Provides a self-contained code snippet XML file manager class.
    /// </summary>
    public class CodeSnippet
    {
        // Fields
        private const string FORMATVERSION = "1.0.0";
        private const string SNIPPETSNAMESPACE = "http://schemas.microsoft.com/VisualStudio/2005/CodeSnippet";
        internal const string EndMarker = "$end$";
        internal const string SelectedMarker = "$selected$";
        
        // Fields
        private string author;
        private string codeKind;
        private string codeLanguage;
        private string codeText;
        private CodeSnippetDeclarationCollection declarations;
        private string description;
        private string format;
        private string helpUrl;
        private int imageIndex;
        private CodeSnippetImportCollection imports;
        private bool isHeaderOnly;
        private StringCollection keywords;
        private CodeSnippetReferenceCollection references;
        private string shortcut;
        private CodeSnippetTypes snippetTypes;
        private string sourceFile;
        private string title;
        private object tag;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeSnippet"/> class.
        /// </summary>
        public CodeSnippet(string title, string codeLanguage, string codeText) : this()
        {
            this.title = title;
            this.codeLanguage = codeLanguage;
            this.codeText = codeText;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeSnippet"/> class.
        /// </summary>
        internal CodeSnippet()
        {
            this.declarations = new CodeSnippetDeclarationCollection();
            this.format = FORMATVERSION;
            this.imageIndex = 1;
            this.imports = new CodeSnippetImportCollection();
            this.keywords = new StringCollection();
            this.references = new CodeSnippetReferenceCollection();
            // Expansion is the default type, kept when a loaded file names no recognized type.
            this.snippetTypes = CodeSnippetTypes.Expansion;
        }

        // Loads a CodeSnippet[] from the XML specified
        private static CodeSnippet[] LoadFromXml(XmlDocument document, string sourceFile, bool headerOnly)
        {			
            // XPath needs a prefix bound to the snippet namespace; an unprefixed name would match
            // only elements in no namespace.
            XmlNamespaceManager nm = new XmlNamespaceManager(document.NameTable);
            nm.AddNamespace("Cs", SNIPPETSNAMESPACE);
            XmlNode[] nodes;
            // Name includes any prefix, so only an unprefixed root named CodeSnippet is taken as a
            // single snippet. Otherwise the direct CodeSnippet children of the root are read, and
            // a root without them gives an empty array.
            if (document.DocumentElement.Name == "CodeSnippet")
                nodes = new XmlNode[] { document.DocumentElement };
            else
            {
                XmlNodeList xnl = document.DocumentElement.SelectNodes("Cs:CodeSnippet", nm);
                nodes = new XmlNode[xnl.Count];
                for (int i = 0; i < nodes.Length; i++)
                    nodes[i] = xnl[i];
            }

            CodeSnippetTypes snippetTypes;
            CodeSnippet codeSnippet;
            CodeSnippet[] returnVal = new CodeSnippet[nodes.Length];
            for (int n = 0; n < nodes.Length; n++)
            {
                XmlNode node = nodes[n];
                codeSnippet = new CodeSnippet();
                codeSnippet.SourceFile = sourceFile;
                codeSnippet.IsHeaderOnly = headerOnly;
                // The snippet is stored in the array before its fields are filled, so it is
                // returned even when most elements are missing.
                returnVal[n] = codeSnippet;
                if (node.SelectSingleNode("Cs:Header/Cs:Title", nm) != null)
                    codeSnippet.Title = node.SelectSingleNode("Cs:Header/Cs:Title", nm).InnerText;
                if (node.SelectSingleNode("Cs:Header/Cs:Author", nm) != null)
                    codeSnippet.Author = node.SelectSingleNode("Cs:Header/Cs:Author", nm).InnerText;
                if (node.SelectSingleNode("Cs:Header/Cs:Shortcut", nm) != null)
                    codeSnippet.Shortcut = node.SelectSingleNode("Cs:Header/Cs:Shortcut", nm).InnerText;
                if (node.SelectSingleNode("Cs:Header/Cs:Description", nm) != null)
                    codeSnippet.Description = node.SelectSingleNode("Cs:Header/Cs:Description", nm).InnerXml;
                if (node.SelectSingleNode("Cs:Header/Cs:HelpUrl", nm) != null)
                    codeSnippet.HelpUrl = node.SelectSingleNode("Cs:Header/Cs:HelpUrl", nm).InnerText;
                foreach (XmlNode keywordNode in node.SelectNodes("Cs:Header/Cs:Keywords/Cs:Keyword", nm))
                    codeSnippet.Keywords.Add(keywordNode.InnerText.Trim());
                // Reset for each snippet. Values are trimmed and lowered with the current culture,
                // and unrecognized values are ignored.
                snippetTypes = 0;
                foreach (XmlNode snippetTypeNode in node.SelectNodes("Cs:Header/Cs:SnippetTypes/Cs:SnippetType", nm))
                {
                    switch (snippetTypeNode.InnerText.Trim().ToLower())
                    {
                        case "expansion":
                            snippetTypes |= CodeSnippetTypes.Expansion;
                            break;

                        case "surroundswith":
                            snippetTypes |= CodeSnippetTypes.SurroundsWith;
                            break;

                        case "refactoring":
                            snippetTypes |= CodeSnippetTypes.Refactoring;
                            break;
                    }
                }
                // Only a recognized type replaces the Expansion default set by the constructor.
                if (snippetTypes != 0)
                    codeSnippet.SnippetTypes = snippetTypes;

                // Header-only loading stops here, so imports, code, declarations and references
                // stay empty and CodeText stays null.
                if (headerOnly)
                    continue;

                foreach (XmlNode importNode in node.SelectNodes("Cs:Snippet/Cs:Imports/Cs:Import", nm))
                {
                    // An Import without a Namespace child is skipped.
                    if (importNode.SelectSingleNode("Cs:Namespace", nm) != null)
                        codeSnippet.Imports.Add(new CodeSnippetImport (importNode.SelectSingleNode("Cs:Namespace", nm).InnerText));
                }

                XmlNode node2 = node.SelectSingleNode("Cs:Snippet/Cs:Code", nm);
                if (node2 != null)
                {
                    if (node2.Attributes["Kind"] != null)
                        codeSnippet.CodeKind = node2.Attributes["Kind"].InnerText;
                    if (node2.Attributes["Language"] != null)
                        codeSnippet.CodeLanguage = node2.Attributes["Language"].InnerText;
                    // This is the same node as node2. InnerText includes CDATA content, so code
                    // saved as CDATA reads back unchanged.
                    codeSnippet.CodeText = node.SelectSingleNode("Cs:Snippet/Cs:Code", nm).InnerText;
                }
                // A snippet with no recognized SnippetType keeps the Expansion default. If its
                // code holds the "$selected$" marker, SurroundsWith is added, giving Expansion |
                // SurroundsWith.
                if ((codeSnippet.CodeText != null) && (snippetTypes == 0) && (codeSnippet.CodeText.IndexOf("$selected$") != -1))
                    codeSnippet.SnippetTypes |= CodeSnippetTypes.SurroundsWith;
                foreach (XmlNode declarationNode in node.SelectNodes("Cs:Snippet/Cs:Declarations/*", nm))
                {
                    string defaultVal = null;
                    string id = null;
                    string toolTip = null;
                    string name = declarationNode.Name;
                    // string.IsInterned returns null for strings not in the intern pool. The
                    // literals here are interned, so names equal to "Literal" or "Object" pass,
                    // and every other declaration element is ignored.
                    if (("Literal" == (name = string.IsInterned(name))) ||
                        ("Object" == name))
                    {
                        if (declarationNode.SelectSingleNode("Cs:Default", nm) != null)
                            defaultVal = declarationNode.SelectSingleNode("Cs:Default", nm).InnerText;
                        if (declarationNode.SelectSingleNode("Cs:ID", nm) != null)
                            id = declarationNode.SelectSingleNode("Cs:ID", nm).InnerText;
                        if (declarationNode.SelectSingleNode("Cs:ToolTip", nm) != null)
                            toolTip = declarationNode.SelectSingleNode("Cs:ToolTip", nm).InnerText;
                        CodeSnippetDeclaration codeSnippetDeclaration;
                        // An element that passed the check but is not named Literal becomes an
                        // Object declaration.
                        if (declarationNode.Name == "Literal")
                            codeSnippetDeclaration = new CodeSnippetLiteral(id, defaultVal, toolTip);
                        else
                            codeSnippetDeclaration = new CodeSnippetObject(id, defaultVal, toolTip);
                        // Convert.ToBoolean accepts "true" or "false" in any casing and throws
                        // FormatException for other text.
                        if (declarationNode.Attributes["Editable"] != null)
                            codeSnippetDeclaration.Editable = Convert.ToBoolean(((XmlNode) declarationNode.Attributes["Editable"]).InnerText);
                        if (declarationNode.SelectSingleNode("Cs:Function", nm) != null)
                            codeSnippetDeclaration.Function = declarationNode.SelectSingleNode("Cs:Function", nm).InnerText;
                        if (declarationNode.SelectSingleNode("Cs:Type", nm) != null)
                            codeSnippetDeclaration.Type = declarationNode.SelectSingleNode("Cs:Type", nm).InnerText;
                        codeSnippet.Declarations.Add(codeSnippetDeclaration);
                    }
                }
                foreach (XmlNode referenceNode in node.SelectNodes("Cs:Snippet/Cs:References/Cs:Reference", nm))
                {
                    // A Reference without an Assembly child is skipped, and its Url is optional.
                    if (referenceNode.SelectSingleNode("Cs:Assembly", nm) != null)
                    {
                        CodeSnippetReference codeSnippetReference = new CodeSnippetReference(referenceNode.SelectSingleNode("Cs:Assembly", nm).InnerText);
                        if (referenceNode.SelectSingleNode("Cs:Url", nm) != null)
                            codeSnippetReference.Url = referenceNode.SelectSingleNode("Cs:Url", nm).InnerText;
                        codeSnippet.References.Add(codeSnippetReference);
                    }
                }
            }
            return returnVal;
        }
       
        /// <summary>
        /// Saves the <see cref="CodeSnippet"/> to the specified <see cref="XmlTextWriter"/>.
        /// </summary>
        /// <param name="writer">The <see cref="XmlTextWriter"/> used to write data.</param>
        private void SaveToXml(XmlTextWriter writer)
        {
            // Elements are written without a prefix and inherit the default namespace that the
            // callers declare on the CodeSnippets root.
            writer.WriteStartElement("CodeSnippet");

            // Null fields are omitted rather than written as empty elements.
            if (this.format != null)
                writer.WriteAttributeString("Format", this.format);

            writer.WriteStartElement("Header");

            if (this.title != null)
                writer.WriteElementString("Title", this.title);

            if (this.shortcut != null)
                writer.WriteElementString("Shortcut", this.shortcut);

            if (this.description != null)
                writer.WriteElementString("Description", this.description);

            if (this.author != null)
                writer.WriteElementString("Author", this.author);

            if (this.helpUrl != null)
                writer.WriteElementString("HelpUrl", this.helpUrl);

            // SnippetTypes is always written, even when no flag is set, and then stays empty.
            writer.WriteStartElement("SnippetTypes");

            if ((this.snippetTypes & CodeSnippetTypes.Expansion) == CodeSnippetTypes.Expansion)
                writer.WriteElementString("SnippetType", "Expansion");

            if ((this.snippetTypes & CodeSnippetTypes.SurroundsWith) == CodeSnippetTypes.SurroundsWith)
                writer.WriteElementString("SnippetType", "SurroundsWith");

            if ((this.snippetTypes & CodeSnippetTypes.Refactoring) == CodeSnippetTypes.Refactoring)
                writer.WriteElementString("SnippetType", "Refactoring");

            writer.WriteEndElement();

            if (this.keywords.Count > 0)
            {
                writer.WriteStartElement("Keywords");
                foreach (string keyword in this.keywords)
                    writer.WriteElementString("Keyword", keyword);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteStartElement("Snippet");

            if (this.references.Count > 0)
            {
                writer.WriteStartElement("References");
                foreach (CodeSnippetReference reference in this.references)
                {
                    writer.WriteStartElement("Reference");
                    if (reference.Assembly != null)
                        writer.WriteElementString("Assembly", reference.Assembly);
                    if (reference.Url != null)
                        writer.WriteElementString("Url", reference.Url);

                    // End "Reference" element
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            if (this.imports.Count > 0)
            {
                writer.WriteStartElement("Imports");
                IEnumerator enumerator = this.imports.GetEnumerator();
                try
                {
                    CodeSnippetImport import;
                    while (enumerator.MoveNext())
                    {
                        import = (CodeSnippetImport)enumerator.Current;
                        writer.WriteStartElement("Import");
                        if (import.Namespace != null)
                            writer.WriteElementString("Namespace", import.Namespace);

                        // End "Import" element
                        writer.WriteEndElement();
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
                writer.WriteEndElement();
            }

            if (this.declarations.Count > 0)
            {
                writer.WriteStartElement("Declarations");
                IEnumerator enumerator = this.declarations.GetEnumerator();
                try
                {
                    CodeSnippetDeclaration declaration;
                    while (enumerator.MoveNext())
                    {
                        declaration = (CodeSnippetDeclaration)enumerator.Current;

                        // Start either a "Literal" or "Object" element
                        if (declaration is CodeSnippetObject)
                            writer.WriteStartElement("Object");
                        else
                            writer.WriteStartElement("Literal");

                        // Write any "Editable" attribute
                        if (!declaration.Editable)
                            writer.WriteAttributeString("Editable", declaration.Editable.ToString().ToLower());

                        if (declaration.ID != null)
                            writer.WriteElementString("ID", declaration.ID);

                        if (declaration.ToolTip != null)
                            writer.WriteElementString("ToolTip", declaration.ToolTip);

                        if (declaration.Function != null)
                            writer.WriteElementString("Function", declaration.Function);

                        if (declaration.Type != null)
                            writer.WriteElementString("Type", declaration.Type);

                        if (declaration.Default != null)
                            writer.WriteElementString("Default", declaration.Default);

                        // End either a "Literal" or "Object" element
                        writer.WriteEndElement();
                    }
                }
                finally
                {
                    IDisposable disposable3 = enumerator as IDisposable;
                    if (disposable3 != null)
                        disposable3.Dispose();
                }
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Code");

            if (this.codeLanguage != null)
                writer.WriteAttributeString("Language", this.codeLanguage);

            if (this.codeKind != null)
                writer.WriteAttributeString("Kind", this.codeKind);

            // WriteCData keeps the markers and markup unescaped; it throws ArgumentException when
            // the text contains "]]>".
            if (this.codeText != null)
                writer.WriteCData(this.codeText);

            // Closes Code, then Snippet, then CodeSnippet, in that order.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gets or sets the name of the author.
        /// </summary>
        public string Author
        {
            get { return this.author; }
            set { this.author = value; }
        }

        /// <summary>
        /// Gets or sets the kind of code in the snippet.
        /// </summary>
        public string CodeKind
        {
            get { return this.codeKind; }
            set { this.codeKind = value; }
        }

        /// <summary>
        /// Gets or sets the language of the code in the snippet.
        /// </summary>
        public string CodeLanguage
        {
            get { return this.codeLanguage; }
            set { this.codeLanguage = value; }
        }

        /// <summary>
        /// Gets or sets the text of the code in the snippet.
        /// </summary>
        public string CodeText
        {
            get { return this.codeText; }
            set { this.codeText = value; }
        }

        /// <summary>
        /// Gets the collection of named declarations that will be exposed by the snippet.
        /// </summary>
        public CodeSnippetDeclarationCollection Declarations
        {
            get { return this.declarations; }
        }

        /// <summary>
        /// Gets or sets the description of the snippet.
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// Gets or sets the format of the <see cref="CodeSnippet"/>.
        /// </summary>
        public string Format
        {
            get { return this.format; }
            set { this.format = value; }
        }

        /// <summary>
        /// Gets or sets the help URL of the snippet.
        /// </summary>
        public string HelpUrl
        {
            get { return this.helpUrl; }
            set { this.helpUrl = value; }
        }

        /// <summary>
        /// Gets or sets the image index.
        /// </summary>
        public int ImageIndex
        {
            get { return this.imageIndex; }
            set { this.imageIndex = value; }
        }

        /// <summary>
        /// Gets the collection of required namespaces.
        /// </summary>
        public CodeSnippetImportCollection Imports
        {
            get { return this.imports; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether metadata (header) was loaded only for the <see cref="CodeSnippet"/>.
        /// </summary>
        public bool IsHeaderOnly
        {
            get { return this.isHeaderOnly; }
            set { this.isHeaderOnly = value; }
        }

        /// <summary>
        /// Gets the keywords list.
        /// </summary>
        public StringCollection Keywords
        {
            get { return this.keywords; }
        }

        /// <summary>
        /// Loads all code snippets from a code snippets XML file, reading only their header portions.
        /// </summary>
        /// <param name="path">The path to the XML file containing the code snippets to load.</param>
        /// <returns>An array of code snippets loaded from the file.</returns>
        public static CodeSnippet[] LoadFromXml(string path)
        {
            // The path overload reads headers only unless headerOnly is passed as false.
            return LoadFromXml(path, true);
        }

        /// <summary>
        /// Loads all code snippets from a code snippets XML file.
        /// </summary> 
        /// <param name="path">The path to the XML file containing the code snippets to load.</param>
        /// <param name="headerOnly">Determines if all metadata or only the header portions will be accessible in the returned snippets.  A performance optimization.</param> 
        /// <returns>An array of code snippets loaded from the file.</returns>
        public static CodeSnippet[] LoadFromXml(string path, bool headerOnly)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched while loading.
            document.XmlResolver = null;
            // Load throws for a missing file or malformed XML, and no snippets are returned.
            document.Load(path);
            return LoadFromXml(document, path, headerOnly);
        }

        /// <summary>
        /// Loads all code snippets contained in an XML document, reading only their header portions.
        /// </summary>
        /// <param name="document">The XML document containing the code snippets to load.</param>
        /// <returns>An array of code snippets loaded from the document.</returns>
        public static CodeSnippet[] LoadFromXml(XmlDocument document)
        {
            return LoadFromXml(document, true);
        }

        /// <summary>
        /// Loads all code snippets contained in an XML document.
        /// </summary>
        /// <param name="document">The XML document containing the code snippets to load.</param>
        /// <param name="headerOnly">Determines if all metadata or only the header portions will be accessible in the returned snippets.  A performance optimization.</param>
        /// <returns>An array of code snippets loaded from the document.</returns>
        public static CodeSnippet[] LoadFromXml(XmlDocument document, bool headerOnly)
        {
            // A snippet loaded from a document has no source file, so SourceFile stays null.
            return LoadFromXml(document, null, headerOnly);
        }

        /// <summary>
        /// Gets the <see cref="CodeSnippetReferenceCollection"/> to be used by the code snippet.
        /// </summary>
        public CodeSnippetReferenceCollection References
        {
            get { return this.references; }
        }

        /// <summary>
        /// Saves the <see cref="CodeSnippet"/> to the specified path.
        /// </summary>
        /// <param name="path">The path to the XML file to write.</param>
        public void SaveToXml(string path)
        {
            // A null encoding makes the writer use UTF-8.
            XmlTextWriter writer = new XmlTextWriter(path, null);
            writer.Formatting = Formatting.Indented;
            writer.IndentChar = '\t';
            writer.Indentation = 1;
            writer.WriteStartDocument();
            writer.WriteStartElement("CodeSnippets");
            // Declares the snippet namespace as the default, so the unprefixed elements written
            // below land in it and match the Cs: queries used when loading.
            writer.WriteAttributeString("xmlns", "http://schemas.microsoft.com/VisualStudio/2005/CodeSnippet");
            this.SaveToXml(writer);
            // WriteEndDocument closes the CodeSnippets root left open above.
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Returns an <see cref="XmlDocument"/> representing this <see cref="CodeSnippet"/>.
        /// </summary>
        /// <returns>An <see cref="XmlDocument"/> representing this <see cref="CodeSnippet"/>.</returns>
        public XmlDocument SaveToXml()
        {
            // The in-memory form is not indented, unlike the file form.
            MemoryStream stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, null);
            writer.WriteStartDocument();
            writer.WriteStartElement("CodeSnippets");
            writer.WriteAttributeString("xmlns", "http://schemas.microsoft.com/VisualStudio/2005/CodeSnippet");
            this.SaveToXml(writer);
            writer.WriteEndDocument();
            writer.Flush();
            // The stream must be rewound, or Load would start reading at the end.
            stream.Position = 0;
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            stream.Close();
            return doc;
        }

        /// <summary>
        /// Saves the code snippets to the specified path.
        /// </summary>
        /// <param name="codeSnippets">The <see cref="CodeSnippet"/> objects to save.</param>
        /// <param name="path">The path to the XML file to write.</param>
        public static void SaveToXml(CodeSnippet[] codeSnippets, string path)
        {
            XmlTextWriter writer = new XmlTextWriter(path, null);
            writer.Formatting = Formatting.Indented;
            writer.IndentChar = '\t';
            writer.Indentation = 1;
            writer.WriteStartDocument();
            writer.WriteStartElement("CodeSnippets");
            writer.WriteAttributeString("xmlns", "http://schemas.microsoft.com/VisualStudio/2005/CodeSnippet");

            // An empty array writes an empty CodeSnippets root.
            foreach (CodeSnippet codeSnippet in codeSnippets)
                codeSnippet.SaveToXml(writer);

            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Returns an <see cref="XmlDocument"/> representing the <see cref="CodeSnippet"/> objects in the array.
        /// </summary>
        /// <param name="codeSnippets">The <see cref="CodeSnippet"/> objects to save.</param>
        /// <returns>An <see cref="XmlDocument"/> representing the <see cref="CodeSnippet"/> objects in the array.</returns>
        public static XmlDocument SaveToXml(CodeSnippet[] codeSnippets)
        {
            MemoryStream stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, null);
            writer.WriteStartDocument();
            writer.WriteStartElement("CodeSnippets");
            writer.WriteAttributeString("xmlns", "http://schemas.microsoft.com/VisualStudio/2005/CodeSnippet");
            
            foreach (CodeSnippet codeSnippet in codeSnippets)
                codeSnippet.SaveToXml(writer);

            writer.WriteEndDocument();
            writer.Flush();
            stream.Position = 0;
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            stream.Close();
            return document;
        }

        /// <summary>
        /// Gets or sets the key used to quickly access the snippet.
        /// </summary>
        public string Shortcut
        {
            get { return this.shortcut; }
            set { this.shortcut = value; }
        }

        /// <summary>
        /// Gets or sets the type of <see cref="CodeSnippet"/>.
        /// </summary>
        public CodeSnippetTypes SnippetTypes
        {
            get { return this.snippetTypes; }
            set { this.snippetTypes = value; }
        }

        /// <summary>
        /// Gets or sets the source file.
        /// </summary>
        public string SourceFile
        {
            get { return this.sourceFile; }
            set { this.sourceFile = value; }
        }

        /// <summary>
        /// Gets or sets the title of the snippet.
        /// </summary>
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }
        
        /// <summary>
        /// Gets or sets an object to use as the tag.
        /// </summary>
        public object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }
    }
}
