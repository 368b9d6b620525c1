using System;


namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// ToolbarEventArgs is the event arguments delivered with the NotateXpress Toolbar event. 
    /// ToolChanged is fired every time the user clicks on the toolbar to:
    /// 1) Cancel out of an existing operation - AnnotationTool.AnnoNone is the selected
    /// Tool for NotateXpress and the user is taking an action that must be interpreted
    /// by you
    /// 2) As an FYI that the user has changed from one annotation tool to another via
    /// clicking the toolbar
    /// <para><b>Developers note</b> - if you cancel out of an operation over the mouse because
    /// you are creating your own events, remember that when dealing with 
    /// interactive objects (such as polygon) on a layer with a callback for that 
    /// mouse event AND you have constructed your own mouse callback, you need to 
    /// make sure that you release the mouse on that specific layer so that the underlying
    /// control can process this event out properly
    /// </para>
    /// </summary>
    public class ToolbarEventArgs : EventArgs
    {
        //the toolbar (annotation) that was selected
        private AnnotationTool lclTool;

        //the layer that contains the element that was clicked on, if AnnoNone
        //was selected, this is a NULL layer
        private Layer lclLayer;

        /// <summary>
        /// Tool represents the Toolbar button that the uesr has selected
        /// </summary>
        public AnnotationTool Tool
        {
            // Newly chosen tool; AnnoNone signals a cancel that the handler must interpret.
            get{ return lclTool; }
            set{ lclTool = value; }
        }

        /// <summary>
        /// Layer is the Layer where the resides
        /// that was modified
        /// within this Layer, use MoveElement to move the element,etc..
        /// using layer.elements
        /// </summary>
        public Layer Layer
        {
            // Null when AnnoNone was selected, so check it before reaching layer.elements.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

    }//end ToolbarEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
