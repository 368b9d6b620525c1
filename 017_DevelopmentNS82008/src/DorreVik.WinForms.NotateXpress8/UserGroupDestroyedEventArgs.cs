using System;
using System.Windows.Forms;

namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// UserGroupDestroyedEventArgs is the event arguments passed with the NotateXpress UserGroupDestroyed event. 
    /// </summary>
    public class UserGroupDestroyedEventArgs : EventArgs
    {
        //the layer that contains the elements within this group
        private Layer lclLayer;

        //the group that is being destroyed
        private Group lclGroup;

        /// <summary>
        /// Layer is the Layer where the group resides
        /// </summary>
        public Layer Layer
        {
            // Layer the group's elements belong to, stored as given.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Group represents the group of elements that is being destroyed
        /// the group resides on the layer
        /// </summary>
        public Group Group
        {
            // Group being destroyed; only the reference is stored, with no copy of its element
            // list.
            get{ return lclGroup; }
            set{ lclGroup = value; }
        }
    }//end UserGroupDestroyedEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
