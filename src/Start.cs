/// <summary>
/// Starts the program.
/// </summary>
static class _SmallBasicStart
{
    /// <summary>
    /// Windows Forms needs a single-threaded apartment for the graphics window.
    /// </summary>
    [System.STAThread]
    static void Main()
    {
        _SmallBasicProgram._Main();
    }
}
