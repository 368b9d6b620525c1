using System;

namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// GetLayerPasswordEventArgs is the event arguments delivered with the NotateXpress GetLayerPassword event. 
    /// This event is called when the control determines that the layer is locked with a password 
    /// and it needs the actual password in order to decrypt that layer.
    /// </summary>
    public class GetLayerPasswordEventArgs : EventArgs
    {
        //the layer name that is requesting the password
        private string lclLayerName;

        //the password that should be used to decrypt the layer
        private string lclPassword;

        /// <summary>
        /// LayerName is the Layer name of the layer that has been locked
        /// </summary>
        public string LayerName
        {
            // Name of the locked layer asking for a password, so one handler can serve several
            // layers.
            get{ return lclLayerName; }
            set{ lclLayerName = value; }
        }

        /// <summary>
        /// LayerPassword is the password that must be entered in order to access the layer
        /// </summary>
        public string LayerPassword
        {
            // Filled in by the handler to supply the password; stored as is, with no check for
            // null or empty text.
            get{ return lclPassword; }
            set{ lclPassword = value; }
        } 

    }//end GetLayerPasswordEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
