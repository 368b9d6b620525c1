using System;
using System.Windows.Forms;

namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// UserGroupCreatedEventArgs is the event arguments passed with the NotateXpress UserGroupCreated event. 
    /// </summary>
    public class UserGroupCreatedEventArgs : EventArgs
    {
        //the layer that contains the new group
        private Layer lclLayer;

        //the new group that is being created
        private Group lclGroup;

        /// <summary>
        /// Layer is the Layer where the new group resides
        /// </summary>
        public Layer Layer
        {
            // Layer holding the new group, stored as given.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Group is a Group object that represents a group of Elements
        /// </summary>
        public Group Group
        {
            // Newly created group, stored without a null check.
            get{ return lclGroup; }
            set{ lclGroup = value; }
        }
    }//end UserGroupCreatedEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
