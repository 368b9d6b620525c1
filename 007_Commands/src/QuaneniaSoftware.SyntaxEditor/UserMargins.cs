/*
 * Declares the handler signature for user margin paint events.
 */
namespace QuaneniaSoftware.SyntaxEditor {
    public delegate void UserMarginPaintEventHandler(object sender, UserMarginPaintEventArgs e);
}
