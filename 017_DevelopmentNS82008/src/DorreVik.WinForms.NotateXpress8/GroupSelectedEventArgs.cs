using System;


namespace DorreVik.WinForms.NotateXpress8
{
    /// <summary>
    /// GroupSelectedEventArgs is the event args provided from the GroupSelected event
    /// The GroupSelected event is fired when a group element is selected in
    /// the NotateXpress.  No action is being taken other than raising the event.
    /// </summary>
    public class GroupSelectedEventArgs : EventArgs
    {
        //the Group object that has been selected 
        private Group lclGroup;

        /// <summary>
        /// Group is the group that was selected
        /// </summary>
        public Group Group
        {
            // The selected group; unlike the element events these args carry no Layer, so the
            // group is the only reference passed.
            get{ return lclGroup; }
            set{ lclGroup = value; }
        }
    }//end GroupSelectedEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
