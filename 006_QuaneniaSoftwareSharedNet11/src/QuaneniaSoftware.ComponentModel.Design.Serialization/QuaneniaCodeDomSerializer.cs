namespace QuaneniaSoftware.ComponentModel.Design.Serialization {
    // Imports
    using System;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.CodeDom;

    /// <summary>
    /// Represents the base class for all controls and components requiring a custom CodeDOM serializer.
    /// </summary>
    public abstract class QuaneniaCodeDomSerializer : CodeDomSerializer {

        /// <summary>
        /// Initializes a new instance of the QuaneniaCodeDomSerializer class.
        /// </summary>
        public QuaneniaCodeDomSerializer() {
        }
        
        /// <summary>
        /// Deserializes the code object for a specified value using the InstanceDescriptor serializer. This check will see if this type can use a standard constructor.
        /// </summary>
        /// <param name="manager">The <see cref="IDesignerSerializationManager"/> through which the object can gain services.</param>
        /// <param name="codeObject">An object containing the serialized data for this value.</param>
        /// <returns>A new instance of the specified type that has been initialized with the correct values.</returns>
        protected object DeserializeWithInstanceDescriptorSerializer(IDesignerSerializationManager manager, object codeObject) {

            // Get the serializer and use it to deserialize the object
            CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(typeof(object), typeof(CodeDomSerializer));
            // The serializer registered for object is the general CodeDOM serializer, not this
            // type's custom one, so handing the object to it does not call back into this class.
            return serializer.Deserialize(manager, codeObject);
        }
        
        /// <summary>
        /// Finds an unused InstanceName for a given type.
        /// </summary>
        /// <param name="manager">The <see cref="IDesignerSerializationManager"/> through which the object can gain services.</param>
        /// <param name="nameBase">The base name of the instance.</param>
        /// <param name="forceNumbering">Whether to forcefully append a number to the base name instance.</param>
        /// <returns>An instance name that is not currently used.</returns>
        protected string FindUnusedInstanceName(IDesignerSerializationManager manager, string nameBase, bool forceNumbering) {

            // Define variable(s).
            int index;

            // Use the type's name as the base (force an initial lowercase character)
            if ((nameBase == null) || (nameBase.Trim().Length == 0)) nameBase = "object";
            // Only the first character is lowered, e.g. "TextBox" becomes "textBox". If that name
            // is taken the result is "textBox2", then "textBox3"; with forceNumbering the first
            // try is "textBox1".
            if (!char.IsLower(nameBase[0])) {
                char firstChar = nameBase[0];
                nameBase = firstChar.ToString().ToLower() + nameBase.Substring(1);
            }

            // Use the base name without a number if allowed and unused
            if ((!forceNumbering) && (manager.GetInstance(nameBase) == null))
                return nameBase;

            // Start numbering at 1 if forced, otherwise at 2
            index = (forceNumbering ? 1 : 2);

            // Check for instances of the base
            while (manager.GetInstance(nameBase + index) != null) index++;

            // Add the index
            nameBase = nameBase + index;

            // Return the name
            return nameBase;
        }
        
        /// <summary>
        /// Finds an unused InstanceName for a given type.
        /// </summary>
        /// <param name="manager">The <see cref="IDesignerSerializationManager"/> through which the object can gain services.</param>
        /// <param name="prefix">The naming prefix.</param>
        /// <param name="nameBase">The base name of the instance.</param>
        /// <param name="forceNumbering">Whether to forcefully append a number to the base name instance.</param>
        /// <returns>An instance name that is not currently used.</returns>
        protected string FindUnusedInstanceName(IDesignerSerializationManager manager, string prefix, string nameBase, bool forceNumbering) {

            // Define variable(s).
			string validPrefix = string.Empty;

			// Add only valid chars to the prefix
			for (int i = 0; i < prefix.Length; i++) {
				// The prefix is reduced to a valid identifier start. Characters are dropped until
				// the first letter, and after that only letters and digits are kept, so "3d-View"
				// gives "dView".
				char prefixChar = prefix[i];
				if (validPrefix.Length == 0) {
					// The prefix must not be null. A prefix with no letters gives "", and the name
					// is then built from nameBase alone.
					if (char.IsLetter(prefixChar)) 
						validPrefix += prefixChar;
				}
				else if (char.IsLetterOrDigit(prefixChar)) 
					validPrefix += prefixChar;
			}
			
			// Return the result
			return this.FindUnusedInstanceName(manager, validPrefix + nameBase, forceNumbering);
		}
        
        /// <summary>
        /// Serializes an object using the InstanceDescriptor serializer. This check will see if this type can use a standard constructor.
        /// </summary>
        /// <param name="manager">The <see cref="IDesignerSerializationManager"/> through which the object can gain services.</param>
        /// <param name="value">The object to serialize.</param>
        /// <returns>A code object containing the serialized data for the specified value.</returns>
        protected object SerializeWithInstanceDescriptorSerializer(IDesignerSerializationManager manager, object value) {
            
            // Get the serializer and use it to serialize the object
            CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(typeof(object), typeof(CodeDomSerializer));
            // This uses the general object serializer for the same reason as the deserialize
            // helper, so serialization does not recurse into this class.
            return serializer.Serialize(manager, value);
        }
    }
}
