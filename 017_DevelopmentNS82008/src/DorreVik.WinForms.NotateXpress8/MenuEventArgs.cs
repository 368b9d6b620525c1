using System;

namespace DorreVik.WinForms.NotateXpress8
{    
    /// <summary>
    /// MenuEventArgs is the event arguments passed with the NotateXpress Menu event. 
    /// <para>If you don't use a native MenuId, you MUST fill in the Tool field for
    /// NotateXpress to determine what layer/element to change.</para>
    /// </summary>
    public class MenuEventArgs : EventArgs
    {
        //the menubar that was used to alert NotateXpress of this menu event
        private MenuType lclMenu;

        //this is the original NotateXpress Toolbar this menu will be 
        //passed back on
        private AnnotationTool lclTool;

        //topmenuid is the menu that you are exectuing the event for
        private int	lclTopMenuId;

        //submenuid contains the submenu selected by the user. it is -1
        //if NoSubmenu was false for this menu and no submenu was selected
        private int	lclSubMenuId;

        //user1 is an additional long that you may use
        private int lclUser1;

        //user2 is an additional long that you may use
        private int	lclUser2;

         //the layer that is being altered by this menu selection
        private Layer lclLayer;

        //the element that is being altered by this menu selection
        private Element lclElement;

        /// <summary>
        /// Menu is the MenuType enumeration of the NotateXpress built-in menus
        /// </summary>
        public MenuType Menu
        {
            // Which built-in menu fired; for a menu not native to NotateXpress, Tool must be
            // filled in instead.
            get{ return lclMenu; }
            set{ lclMenu = value; }
        }

        /// <summary>
        /// Tool is the selected Tool for NotateXpress
        /// this is required if you are using a NotateXpress.Net menu
        /// so that NotateXpress knows which tool to update
        /// </summary>
        public AnnotationTool Tool
        {
            // Must be set by the handler for non-native menus, or NotateXpress cannot tell which
            // layer or element to change.
            get{ return lclTool; }
            set{ lclTool = value; }
        }

         /// <summary>
        /// TopMenuId is a numeric value for what top menu item is selected
        /// use the TopIndex function if you need to determine what menu was selected
        /// </summary>
        public int TopMenuId
        {
            // Raw menu identifier; map it through TopIndex rather than comparing against fixed
            // numbers.
            get{ return lclTopMenuId; }
            set{ lclTopMenuId = value; }
        }

        /// <summary>
        /// SubMenuId is a numeric value for what submenu item is selected
        /// use the SubIndex function if you need to determine what submenu was selected
        /// </summary>
        public int SubMenuId
        {
            // -1 when the menu allows submenus but none was picked, so test for -1 before using it
            // as an index.
            get{ return lclSubMenuId; }
            set{ lclSubMenuId = value; }
        }

        /// <summary>
        /// User1 is a reserved value you can use to track additional information 
        /// about this menu that you have instituted in NotateXpress.Net
        /// </summary>
        public int User1
        {
            // Not read anywhere in this class; a free 32-bit slot for the caller's own
            // bookkeeping.
            get{ return lclUser1; }
            set{ lclUser1 = value; }
        }

       /// <summary>
        /// User2 is a reserved value you can use to track additional information 
        /// about this menu that you have instituted in NotateXpress.Net
        /// </summary>
        public int User2
        {
            // Second free 32-bit slot, with the same rules as User1.
            get{ return lclUser2; }
            set{ lclUser2 = value; }
        }

        /// <summary>
        /// Layer is the layer that contains the element that is being changed (if any)
        /// </summary>
        public Layer Layer
        {
            // May be null when the menu is not tied to an element.
            get{ return lclLayer; }
            set{ lclLayer = value; }
        }

        /// <summary>
        /// Element is the actual Notate object (such as an arrow, highlight, etc.)
        /// that the user has changed
        /// </summary>
        public Element Element
        {
            // The element the menu changes; like Layer, it may be absent.
            get{ return lclElement; }
            set{ lclElement = value; }
        }

 
    }//end MenuEventArgs

}//end namespace DorreVik.WinForms.NotateXpress8
