/// <summary>
/// Plays the game through its own window. All tests share _SmallBasicGlobals, so they stay in one
/// class, which xunit never runs in parallel with itself.
/// </summary>
public sealed class GameTests : System.IDisposable
{
    private readonly System.Threading.Thread program;
    private readonly System.Windows.Forms.Form window;

    /// <summary>
    /// Starts the program as Main does, on an STA thread of its own, and waits until its window
    /// handles messages.
    /// </summary>
    public GameTests()
    {
        program = new System.Threading.Thread(_SmallBasicProgram._Main);
        program.SetApartmentState(System.Threading.ApartmentState.STA);
        program.Start();
        while (System.Windows.Forms.Application.OpenForms.Count == 0)
        {
            System.Threading.Thread.Sleep(10);
        }

        window = System.Windows.Forms.Application.OpenForms[0];
        // The call returns only once the window's thread has reached its message loop.
        window.Invoke(new System.Action(() => System.Windows.Forms.Application.AddMessageFilter(displayMouse)));
    }

    public void Dispose()
    {
        window.Invoke(new System.Action(() =>
        {
            System.Windows.Forms.Application.RemoveMessageFilter(displayMouse);
            window.Close();
        }));
        program.Join();
    }

    private static readonly DisplayMouseFilter displayMouse = new DisplayMouseFilter();

    /// <summary>
    /// Drops the mouse messages that the display sends, such as the move it reports when the
    /// window opens under the pointer, which would otherwise land between a test's own calls.
    /// </summary>
    private sealed class DisplayMouseFilter : System.Windows.Forms.IMessageFilter
    {
        // WM_MOUSEFIRST to WM_MOUSELAST.
        public bool PreFilterMessage(ref System.Windows.Forms.Message message) => message.Msg >= 0x200 && message.Msg <= 0x20E;
    }

    /// <summary>
    /// Calls the form's own OnMouseMove or OnMouseUp on the window's thread.
    /// </summary>
    private void Mouse(string handler, int x, int y)
    {
        var arguments = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, x, y, 0);
        var method = typeof(System.Windows.Forms.Control).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        window.Invoke(new System.Action(() => method.Invoke(window, new object[] { arguments })));
    }

    /// <summary>
    /// Moves the mouse to a place in the window and releases the button there.
    /// </summary>
    private void Click(int x, int y)
    {
        Mouse("OnMouseMove", x, y);
        Mouse("OnMouseUp", x, y);
    }

    private string Caption => (string)window.Invoke(new System.Func<string>(() => window.Text));

    /// <summary>
    /// The tile numbers row by row, 0 for the gap.
    /// </summary>
    private static string Board()
    {
        var cells = new System.Collections.Generic.List<string>();
        for (int row = 0; row < 4; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                cells.Add(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, row), column).ToString());
            }
        }

        return string.Join(" ", cells);
    }

    private const string Ordered = "1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 0";

    [Xunit.Fact]
    public void OpensWithTheTilesInOrder()
    {
        Xunit.Assert.Equal("crackers", Caption);
        Xunit.Assert.Equal(new System.Drawing.Size(500, 500), window.ClientSize);
        Xunit.Assert.Equal(Ordered, Board());
        Xunit.Assert.Equal("0", _SmallBasicGlobals.move.ToString());
    }

    [Xunit.Fact]
    public void StartButtonShufflesTheBoardOnlyWhenPressed()
    {
        // Cell (0, 0) is not beside the gap, so a click on the start screen slides nothing.
        _SmallBasicGlobals.x = 0;
        _SmallBasicGlobals.y = 0;
        Mouse("OnMouseMove", 250, 250);
        Xunit.Assert.Equal(_SmallBasicGlobals.@false.ToString(), _SmallBasicGlobals.btnup.ToString());
        Mouse("OnMouseMove", 20, 20);
        Xunit.Assert.Equal(_SmallBasicGlobals.@true.ToString(), _SmallBasicGlobals.btnup.ToString());
        Mouse("OnMouseUp", 20, 20);
        Xunit.Assert.Equal(_SmallBasicGlobals.@true.ToString(), _SmallBasicGlobals.button.ToString());
        Xunit.Assert.Equal("0", _SmallBasicGlobals.move.ToString());

        Click(250, 250);
        Xunit.Assert.Equal(_SmallBasicGlobals.@false.ToString(), _SmallBasicGlobals.button.ToString());
        Xunit.Assert.Equal("500", _SmallBasicGlobals.move.ToString());
        var tiles = Board().Split(' ');
        System.Array.Sort(tiles, (left, right) => int.Parse(left).CompareTo(int.Parse(right)));
        Xunit.Assert.Equal("0 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15", string.Join(" ", tiles));
    }

    [Xunit.Fact]
    public void ClickSlidesOnlyATileBesideTheGap()
    {
        _SmallBasicGlobals.button = _SmallBasicGlobals.@false;
        Mouse("OnMouseMove", 300, 130);
        Xunit.Assert.Equal("2", _SmallBasicGlobals.x.ToString());
        Xunit.Assert.Equal("1", _SmallBasicGlobals.y.ToString());

        Click(300, 400);
        Xunit.Assert.Equal("1 2 3 4 5 6 7 8 9 10 11 12 13 14 0 15", Board());
        Xunit.Assert.Equal("1", _SmallBasicGlobals.move.ToString());

        Click(20, 20);
        Xunit.Assert.Equal("1 2 3 4 5 6 7 8 9 10 11 12 13 14 0 15", Board());
        Xunit.Assert.Equal("1", _SmallBasicGlobals.move.ToString());
    }

    [Xunit.Fact]
    public void TitleTellsAWinOnceTheTilesAreInOrderAgain()
    {
        _SmallBasicGlobals.button = _SmallBasicGlobals.@false;
        Click(300, 400);
        Xunit.Assert.Equal("crackers ", Caption);
        Click(400, 400);
        Xunit.Assert.Equal(Ordered, Board());
        Xunit.Assert.Equal("crackers  - You are a WINNER", Caption);
    }
}
