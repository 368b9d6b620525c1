using System;


namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// LayerRestoredEventArgs is the event args provided from the LayerRestored event
    /// </summary>
    public class LayerRestoredEventArgs : EventArgs
    {
        //the Layer object that was added to the Layers collection
        private Layer lclLayer;

        /// <summary>
        /// Layer is the layer that contains the NotateXpress 
        /// from the Restore method
        /// </summary>
        public Layer Layer
        {
            // The layer rebuilt by the Restore method and added to the Layers collection.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }
    }//end LayerRestoredEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
