partial class MainClass {
    /// <summary>
    /// Shows the text of an exception that nothing caught in a message box.
    /// </summary>
    static void HandleException (object sender, System.UnhandledExceptionEventArgs e)
    {
        System.Windows.Forms.MessageBox.Show (e.ExceptionObject.ToString ());
    }
}
