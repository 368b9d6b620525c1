using System;


namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// ItemChangedEventArgs is the event arguments delivered with the NotateXpress ItemChanged event. 
    /// This event is called when an element is updated, another object is added
    /// or removed or this element is deleted or another object is added to this element
    /// <para><b>Developers notes</b> - sending the element back to NotateXpress while processing
    /// this event will cause NotateXpress to get caught in a loop, so you must have
    /// all of your processing done before working with any items in the collections
    /// </para>
    /// </summary>
    public class ItemChangedEventArgs : EventArgs
    {
        //the attribute that was altered, that caused this event to be fired
        private NotateTrait lclAttribute;

        //the layer that contains the element or object that was modified
        private Layer lclLayer;

        //the element that was modified
        private Element lclElement;

        /// <summary>
        /// Layer is the Layer where the element resides
        /// that was changed
        /// within this Layer, use MoveElement to move the element if token is true
        /// </summary>
        public Layer Layer
        {
            // Layer holding the changed element; per the note above, pass nothing back to
            // NotateXpress from inside the handler.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element represents the actual annotation techology that was 
        /// changed
        /// </summary>
        public Element Element
        {
            // The changed element; read it inside the handler, since the summary warns that
            // sending it back loops.
            get{ return lclElement; }
            set{ lclElement = value; }
        }

        /// <summary>
        /// Attribute was an attribute that change in the element, and is contained
        /// within the element (such as points for a polyline)
        /// </summary>
        public NotateTrait Attribute
        {
            // Which trait changed, such as the point list of a polyline; check it first to skip
            // work for traits a handler ignores.
            get{ return lclAttribute; }
            set{ lclAttribute = value; }
        }	

    }//end ItemChangedEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
