namespace QuaneniaSoftware.Products.SyntaxEditor {

	/// <summary>
	/// Specifies the icons of the SyntaxEditor assembly, as shown in IntelliPrompt member lists.
	/// </summary>
	public enum IconResource {

		/// <summary>
		/// An assembly.
		/// </summary>
		Assembly,

		/// <summary>
		/// A code snippet.
		/// </summary>
		CodeSnippet,

		/// <summary>
		/// An item of an enumeration.
		/// </summary>
		EnumerationItem,

		/// <summary>
		/// A folder.
		/// </summary>
		Folder,

		/// <summary>
		/// A generic type argument.
		/// </summary>
		GenericArgument,

		/// <summary>
		/// A keyword.
		/// </summary>
		Keyword,

		/// <summary>
		/// A namespace.
		/// </summary>
		Namespace,

		/// <summary>
		/// An operator.
		/// </summary>
		Operator,

		/// <summary>
		/// A warning.
		/// </summary>
		Warning,

		/// <summary>
		/// An XML attribute.
		/// </summary>
		XmlAttribute,

		/// <summary>
		/// An XML CDATA section.
		/// </summary>
		XmlCDataSection,

		/// <summary>
		/// An XML comment.
		/// </summary>
		XmlComment,

		/// <summary>
		/// An XML declaration.
		/// </summary>
		XmlDeclaration,

		/// <summary>
		/// An XML processing instruction.
		/// </summary>
		XmlProcessingInstruction,

		/// <summary>
		/// An XML tag.
		/// </summary>
		XmlTag,

		/// <summary>
		/// A public class.
		/// </summary>
		PublicClass,

		/// <summary>
		/// A public constant.
		/// </summary>
		PublicConstant,

		/// <summary>
		/// A public delegate.
		/// </summary>
		PublicDelegate,

		/// <summary>
		/// A public enumeration.
		/// </summary>
		PublicEnumeration,

		/// <summary>
		/// A public event.
		/// </summary>
		PublicEvent,

		/// <summary>
		/// A public field.
		/// </summary>
		PublicField,

		/// <summary>
		/// A public interface.
		/// </summary>
		PublicInterface,

		/// <summary>
		/// A public method.
		/// </summary>
		PublicMethod,

		/// <summary>
		/// A public property.
		/// </summary>
		PublicProperty,

		/// <summary>
		/// A public standard module.
		/// </summary>
		PublicStandardModule,

		/// <summary>
		/// A public structure.
		/// </summary>
		PublicStructure,

		/// <summary>
		/// A protected class.
		/// </summary>
		ProtectedClass,

		/// <summary>
		/// A protected constant.
		/// </summary>
		ProtectedConstant,

		/// <summary>
		/// A protected delegate.
		/// </summary>
		ProtectedDelegate,

		/// <summary>
		/// A protected enumeration.
		/// </summary>
		ProtectedEnumeration,

		/// <summary>
		/// A protected event.
		/// </summary>
		ProtectedEvent,

		/// <summary>
		/// A protected field.
		/// </summary>
		ProtectedField,

		/// <summary>
		/// A protected interface.
		/// </summary>
		ProtectedInterface,

		/// <summary>
		/// A protected method.
		/// </summary>
		ProtectedMethod,

		/// <summary>
		/// A protected property.
		/// </summary>
		ProtectedProperty,

		/// <summary>
		/// A protected structure.
		/// </summary>
		ProtectedStructure,

		/// <summary>
		/// A internal class.
		/// </summary>
		InternalClass,

		/// <summary>
		/// A internal constant.
		/// </summary>
		InternalConstant,

		/// <summary>
		/// A internal delegate.
		/// </summary>
		InternalDelegate,

		/// <summary>
		/// A internal enumeration.
		/// </summary>
		InternalEnumeration,

		/// <summary>
		/// A internal event.
		/// </summary>
		InternalEvent,

		/// <summary>
		/// A internal field.
		/// </summary>
		InternalField,

		/// <summary>
		/// A internal interface.
		/// </summary>
		InternalInterface,

		/// <summary>
		/// A internal method.
		/// </summary>
		InternalMethod,

		/// <summary>
		/// A internal property.
		/// </summary>
		InternalProperty,

		/// <summary>
		/// A internal standard module.
		/// </summary>
		InternalStandardModule,

		/// <summary>
		/// A internal structure.
		/// </summary>
		InternalStructure,

		/// <summary>
		/// A private class.
		/// </summary>
		PrivateClass,

		/// <summary>
		/// A private constant.
		/// </summary>
		PrivateConstant,

		/// <summary>
		/// A private delegate.
		/// </summary>
		PrivateDelegate,

		/// <summary>
		/// A private enumeration.
		/// </summary>
		PrivateEnumeration,

		/// <summary>
		/// A private event.
		/// </summary>
		PrivateEvent,

		/// <summary>
		/// A private field.
		/// </summary>
		PrivateField,

		/// <summary>
		/// A private interface.
		/// </summary>
		PrivateInterface,

		/// <summary>
		/// A private method.
		/// </summary>
		PrivateMethod,

		/// <summary>
		/// A private property.
		/// </summary>
		PrivateProperty,

		/// <summary>
		/// A private structure.
		/// </summary>
		PrivateStructure

	}

}
