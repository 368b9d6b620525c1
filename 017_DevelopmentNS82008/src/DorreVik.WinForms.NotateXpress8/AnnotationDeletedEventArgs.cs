using System;


namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// AnnotationDeletedEventArgs is the event args provided from the AnnotationDeleted event
    /// The AnnotationDeleted event is fired when an annotation object is deleted on a layer in
    /// NotateXpress.  No action is being taken other than firing the event.
    /// </summary>
    public class AnnotationDeletedEventArgs : EventArgs
    {
        //the Element object that is being deleted from a Layer in the Elements collection
        private Element lclElement;

        //the layer that contains the object being deleted from the NotateXpress control Layers collection
        private Layer lclLayer;

        /// <summary>
        /// Layer is the layer where the element resided that was just deleted
        /// use this instead of the current layer to make sure
        /// that you are accessing the correct layer
        /// </summary>
        public Layer Layer
        {
            // Holds the layer the element was removed from; read it here rather than the current
            // layer, which may differ.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element is the annotation that was deleted
        /// this element is now longer on the annotation surface and the memory for
        /// this element has been freed and is no longer valid
        /// </summary>
        public Element Element
        {
            // Kept only to identify what was removed; per the summary the element behind it is
            // already freed, so no element state should be read through it.
            get{ return lclElement; }
            set{ lclElement = value; }
        }
    }//end AnnotationDeletedEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
