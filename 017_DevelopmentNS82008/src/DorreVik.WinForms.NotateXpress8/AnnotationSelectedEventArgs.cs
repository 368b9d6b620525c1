using System;

namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// AnnotationSelectedEventArgs is the event args provided from the AnnotationSelected event
    /// The AnnotationSelected event is fired when an annotation object is selected with
    /// the mouse on a layer in NotateXpress.  No action is being taken other than raising the event.
    /// </summary>
    public class AnnotationSelectedEventArgs : EventArgs
    {
        //the Element object that has been selected in a Layer in the Elements collection
        private Element lclElement;

        //the layer that contains the object being selected from the NotateXpress control Layers collection
        private Layer lclLayer;

        /// <summary>
        /// Layer is the layer where the element resided that was just selected
        /// use this instead of the current layer to make sure
        /// that you are accessing the correct layer
        /// </summary>
        public Layer Layer
        {
            // Layer of the selected element, stored as given with no null check; prefer it over
            // the current layer.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element is the annotation that was selected
        /// </summary>
        public Element Element
        {
            // The selected element; nothing here records whether it stays selected after the
            // handler returns.
            get{ return lclElement; }
            set{ lclElement = value; }
        }
    }//end AnnotationSelectedEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
