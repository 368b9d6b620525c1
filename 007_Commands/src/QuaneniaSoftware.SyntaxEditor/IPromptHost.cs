namespace QuaneniaSoftware.SyntaxEditor
{
    using System;
    using System.ComponentModel;

    /// <summary>Provides the members by which a member list popup hands its user actions back to the member list.</summary>
    internal interface IPromptHost
    {
        /// <summary>Closes the list without inserting the selected item.</summary>
        void AbortList();

        /// <summary>Closes the list and inserts the selected item.</summary>
        void CompleteList();

        /// <summary>Gives the focus back to the editor.</summary>
        void MaintainFocus();

        /// <summary>Inserts the selected item.</summary>
        void DismissList();

        /// <summary>Reports that the list was closed.</summary>
        /// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
        void NotifyEditorClosed(CancelEventArgs e);

        /// <summary>Reports that the list is closing.</summary>
        /// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
        void ApplyEditorClosing(CancelEventArgs e);

        /// <summary>Asks for the description of the selected item.</summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        void NotifyEditorEvent(EventArgs e);

        /// <summary>Reports that another item was selected.</summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        void NotifySelectedItemChanged(EventArgs e);
    }
}
