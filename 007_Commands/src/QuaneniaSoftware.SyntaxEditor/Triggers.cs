namespace QuaneniaSoftware.SyntaxEditor {
    /// <summary>
    /// Represents the method that handles a trigger event.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">A <see cref="TriggerEventArgs"/> containing the event data.</param>
    public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);
}
