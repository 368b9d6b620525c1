using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
    /// <summary>
    /// Executes the incremental find operation.
    /// </summary>
    public class IncrementalSearchCommand : EditCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An <c>EditCommandContext</c> that contains information about the current editing environment context.</param>
        public override void Execute(EditCommandContext context) {
            context.View.Focus();
            context.View.FindReplace.IncrementalSearch.PerformSearch(false);
        }
    }
}
