namespace QuaneniaSoftware.SyntaxEditor
{
    using System;
    using System.ComponentModel;

    /// <summary>Represents the IPromptHost implementation used to let the member list popup interact with its member list.</summary>
    internal class MemberListAdapter : IPromptHost
    {
        private IntelliPromptMemberList memberList;

        /// <summary>Initializes a new instance of the MemberListAdapter class.</summary>
        /// <param name="memberList">The IntelliPromptMemberList instance that owns this instance.</param>
        internal MemberListAdapter(IntelliPromptMemberList memberList)
        {
            this.memberList = memberList;
        }

        /// <summary>Indicates that the list is to be aborted.</summary>
        public void AbortList() => this.memberList.Abort();

        /// <summary>Indicates that the list is to be completed.</summary>
        public void CompleteList() => this.memberList.Complete();

        /// <summary>Ensures focus stays attached to the editor that owns the member list.</summary>
        public void MaintainFocus() => this.memberList.IntelliPrompt.SyntaxEditor.Focus();

        /// <summary>Indicates that the selected item is to be applied.</summary>
        public void DismissList() => this.memberList.ApplySelectedItem();

        /// <summary>Indicates that hiding of the pop-up window was completed.</summary>
        public void NotifyEditorClosed(CancelEventArgs e) => this.memberList.IntelliPrompt.SyntaxEditor.RaiseIntelliPromptMemberListClosed(e);

        /// <summary>Indicates that hiding of the pop-up window is about to occur and can be canceled.</summary>
        public void ApplyEditorClosing(CancelEventArgs e)
        {
            this.memberList.IntelliPrompt.SyntaxEditor.RaiseIntelliPromptMemberListClosing(e);
            this.memberList.Context = null;
        }

        /// <summary>Indicates that the description of the selected item is requested.</summary>
        public void NotifyEditorEvent(EventArgs e) => this.memberList.IntelliPrompt.SyntaxEditor.RaiseMemberListItemDescriptionRequested(e);

        /// <summary>Called when the SelectedItem property has changed.</summary>
        public void NotifySelectedItemChanged(EventArgs e) => this.memberList.IntelliPrompt.SyntaxEditor.OnIntelliPromptMemberListSelectedItemChanged(e);
    }
}
