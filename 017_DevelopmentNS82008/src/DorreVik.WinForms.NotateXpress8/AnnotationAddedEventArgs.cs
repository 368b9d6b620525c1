using System;


namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// AnnotationAddedEventArgs is the event args provided from the AnnotationAdded event
    /// The AnnotationAdded event is fired when an annotation object is added to a layer in
    /// NotateXpress.  No action is taken other than firing the event when the annotation
    /// is added.
    /// </summary>
    public class AnnotationAddedEventArgs : EventArgs
    {
        //the Element object that is being added to a Layer in the Elements collection
        private Element lclElement;

        //the layer being added to NotateXpress control Layers colleciton
        private Layer lclLayer;

        /// <summary>
        /// Layer is the layer that is being added
        /// use this instead of the current layer to make sure
        /// that you are accessing the correct layer
        /// </summary>
        public Layer Layer
        {
            // Returns whatever the raiser stored, with no null check; nothing here ties it to the
            // current layer.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element is the annotation object that was added to the layer
        /// </summary>
        public Element Element
        {
            // Set alongside Layer when the event is built; this class never checks that Layer
            // actually holds this element.
            get{ return lclElement; }
            set{ lclElement = value; }
        }
    }//end AnnotationAddedEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
