/// <summary>
/// Contains all the global variables.
/// </summary>
internal static class _SmallBasicGlobals
{
    /// <summary>
    /// Base window title; checkwin appends the win flag to it after a space each time it runs.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive title;
    public static Microsoft.SmallBasic.Library.Primitive path;
    public static Microsoft.SmallBasic.Library.Primitive @true;
    /// <summary>
    /// Because this flag is empty, a game that is not won gives the title "crackers " with only a
    /// trailing space.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive @false;
    public static Microsoft.SmallBasic.Library.Primitive win;
    /// <summary>
    /// Passed to every Shapes.Animate call in mouseclick, so each slide, including each shuffle
    /// step, uses the same animation time.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive duration;
    /// <summary>
    /// Counts slides, including the 500 made while shuffling; checkwin only tests for a win once
    /// this is above zero.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive move;
    public static Microsoft.SmallBasic.Library.Primitive button;
    public static Microsoft.SmallBasic.Library.Primitive btnup;
    public static Microsoft.SmallBasic.Library.Primitive gfxwidth;
    public static Microsoft.SmallBasic.Library.Primitive gfxheight;
    /// <summary>
    /// The half sizes give the window centre (250, 250), which mousemove uses to measure the hover
    /// distance to the button.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive gfxwidth2;
    public static Microsoft.SmallBasic.Library.Primitive gfxheight2;
    /// <summary>
    /// 1-based row (a) and column (b) counters, shared by _Main, checkwin and getnull, so any of
    /// them overwrites the others' values.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive a;
    public static Microsoft.SmallBasic.Library.Primitive b;
    /// <summary>
    /// Two-level array [row][column] of tile shape names. After a slide, the vacated cell keeps a
    /// stale name, so only cells whose field entry is non-zero are meaningful.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive puzzle;
    /// <summary>
    /// Two-level array [row][column] of tile numbers. The home number of 0-based row r and column c
    /// is r*4+c+1, and 0 marks the single blank cell.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive field;
    /// <summary>
    /// Four line shapes that together outline one 125-pixel cell and move as a group.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive shape_frame;
    /// <summary>
    /// Loop counter used by _Main, mousemove, mouseclick and shuffle; shuffle resets it mid-way
    /// through other work.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive i;
    public static Microsoft.SmallBasic.Library.Primitive btnimage;
    public static Microsoft.SmallBasic.Library.Primitive btnwidth;
    public static Microsoft.SmallBasic.Library.Primitive btnheight;
    public static Microsoft.SmallBasic.Library.Primitive btn1;
    public static Microsoft.SmallBasic.Library.Primitive btn2;
    public static Microsoft.SmallBasic.Library.Primitive mx;
    /// <summary>
    /// Shuffle loop counter, kept separate from i, a and b because shuffle, getnull and checkwin
    /// overwrite those on every step.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive f;
    public static Microsoft.SmallBasic.Library.Primitive pic;
    public static Microsoft.SmallBasic.Library.Primitive my;
    public static Microsoft.SmallBasic.Library.Primitive distance;
    /// <summary>
    /// Column (x) and row (y) of the cell under the frame. mousemove or shuffle sets them, and
    /// mouseclick reads them instead of the click position.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive x;
    public static Microsoft.SmallBasic.Library.Primitive y;
    /// <summary>
    /// Column and row step from the blank to the tile that shuffle will slide; at most one of the
    /// two is non-zero.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive px;
    public static Microsoft.SmallBasic.Library.Primitive py;
    /// <summary>
    /// Column (xn) and row (yn) of the blank cell, written by getnull.
    /// </summary>
    public static Microsoft.SmallBasic.Library.Primitive xn;
    public static Microsoft.SmallBasic.Library.Primitive yn;
} // class _SmallBasicGlobals

/// <summary>
/// Contains the main _SmallBasic program.
/// </summary>
sealed class _SmallBasicProgram
{
    /// <summary>
    /// Builds the solved board and a hidden selection frame, shows a centred start button and
    /// attaches the mouse handlers. After this, the handlers do all the work.
    /// </summary>
    internal static void _Main()
    {
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
        // The window stays hidden while tiles and buttons are created, and is shown only after the
        // handlers are attached.
        Microsoft.SmallBasic.Library.GraphicsWindow.Hide();
        _SmallBasicGlobals.title = "crackers";
        // Image files are read from the program's own folder.
        _SmallBasicGlobals.path = Microsoft.SmallBasic.Library.Program.Directory + "/";
        _SmallBasicGlobals.@true = " - You are a WINNER";
        _SmallBasicGlobals.@false = "";
        _SmallBasicGlobals.win = _SmallBasicGlobals.@false;
        _SmallBasicGlobals.duration = 250;
        _SmallBasicGlobals.move = 0;
        // The game begins on the start screen with the button in its up state.
        _SmallBasicGlobals.button = _SmallBasicGlobals.@true;
        _SmallBasicGlobals.btnup = _SmallBasicGlobals.@true;
        _SmallBasicGlobals.gfxwidth = 500;
        _SmallBasicGlobals.gfxheight = 500;
        _SmallBasicGlobals.gfxwidth2 = _SmallBasicGlobals.gfxwidth / 2;
        _SmallBasicGlobals.gfxheight2 = _SmallBasicGlobals.gfxheight / 2;
        _SmallBasicGlobals.a = 1;
        // Rows a and columns b run from 1 to 4. This lays out 15 tiles and leaves the bottom-right
        // cell empty.
        while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.a <= 4))))
        {
            _SmallBasicGlobals.b = 1;
            while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.b <= 4))))
            {
                // True for every cell except row 4, column 4.
                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_Or((_SmallBasicGlobals.b != 4), (_SmallBasicGlobals.a != 4))))
                {
                    // Row 2, column 3 loads puzzle_2_3.png and stores its shape name at
                    // puzzle[1][2].
                    _SmallBasicGlobals.puzzle = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Shapes.AddImage(_SmallBasicGlobals.path + "puzzle_" + _SmallBasicGlobals.a + "_" + _SmallBasicGlobals.b + ".png"), Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.a - 1), _SmallBasicGlobals.b - 1), _SmallBasicGlobals.puzzle, _SmallBasicGlobals.a - 1);
                    // For row 2, column 3 this gives (2-1)*4+3 = 7; checkwin compares each cell
                    // against this same formula.
                    _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue((_SmallBasicGlobals.a - 1) * 4 + _SmallBasicGlobals.b, Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.a - 1), _SmallBasicGlobals.b - 1), _SmallBasicGlobals.field, _SmallBasicGlobals.a - 1);
                    // x comes from the column and y from the row, each times 125; four cells fill
                    // the 500-pixel window exactly.
                    Microsoft.SmallBasic.Library.Shapes.Move(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.a - 1), _SmallBasicGlobals.b - 1), (_SmallBasicGlobals.b - 1) * 125, (_SmallBasicGlobals.a - 1) * 125);
                }
                else
                {
                    // The blank gets 0 and no shape; getnull and mouseclick find it by this value.
                    _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(0, Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.a - 1), _SmallBasicGlobals.b - 1), _SmallBasicGlobals.field, _SmallBasicGlobals.a - 1);
                }

                _SmallBasicGlobals.b += 1;
            }

            _SmallBasicGlobals.a += 1;
        }

        // Top, bottom, right and left edges of a square at the origin. Each line keeps its offset
        // inside the square, so moving all four to one corner outlines that cell.
        _SmallBasicGlobals.shape_frame = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Shapes.AddLine(0, 0, 125, 0), _SmallBasicGlobals.shape_frame, 0);
        _SmallBasicGlobals.shape_frame = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Shapes.AddLine(0, 125, 125, 125), _SmallBasicGlobals.shape_frame, 1);
        _SmallBasicGlobals.shape_frame = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Shapes.AddLine(125, 0, 125, 125), _SmallBasicGlobals.shape_frame, 2);
        _SmallBasicGlobals.shape_frame = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Shapes.AddLine(0, 0, 0, 125), _SmallBasicGlobals.shape_frame, 3);
        _SmallBasicGlobals.i = 0;
        // The frame stays hidden until the game starts; mouseclick shows it after shuffling.
        while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.i <= 3))))
        {
            Microsoft.SmallBasic.Library.Shapes.HideShape(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.shape_frame, _SmallBasicGlobals.i));
            _SmallBasicGlobals.i += 1;
        }

        // The up image is loaded once to measure it; the same size is used to centre both button
        // shapes.
        _SmallBasicGlobals.btnimage = Microsoft.SmallBasic.Library.ImageList.LoadImage(_SmallBasicGlobals.path + "btnGo1.png");
        _SmallBasicGlobals.btnwidth = Microsoft.SmallBasic.Library.ImageList.GetWidthOfImage(_SmallBasicGlobals.btnimage);
        _SmallBasicGlobals.btnheight = Microsoft.SmallBasic.Library.ImageList.GetHeightOfImage(_SmallBasicGlobals.btnimage);
        _SmallBasicGlobals.btn1 = Microsoft.SmallBasic.Library.Shapes.AddImage(_SmallBasicGlobals.btnimage);
        // Both button shapes stay hidden until they are centred, and then only btn1 is shown.
        Microsoft.SmallBasic.Library.Shapes.HideShape(_SmallBasicGlobals.btn1);
        _SmallBasicGlobals.btn2 = Microsoft.SmallBasic.Library.Shapes.AddImage(_SmallBasicGlobals.path + "btnGo2.png");
        Microsoft.SmallBasic.Library.Shapes.HideShape(_SmallBasicGlobals.btn2);
        // A fixed size keeps the 125-pixel grid aligned with the window.
        Microsoft.SmallBasic.Library.GraphicsWindow.CanResize = "false";
        Microsoft.SmallBasic.Library.GraphicsWindow.Title = _SmallBasicGlobals.title;
        Microsoft.SmallBasic.Library.GraphicsWindow.Width = _SmallBasicGlobals.gfxwidth;
        Microsoft.SmallBasic.Library.GraphicsWindow.Height = _SmallBasicGlobals.gfxheight;
        // Half of the room the desktop leaves around the window centres it.
        Microsoft.SmallBasic.Library.GraphicsWindow.Left = (Microsoft.SmallBasic.Library.Desktop.Width - _SmallBasicGlobals.gfxwidth) / 2;
        Microsoft.SmallBasic.Library.GraphicsWindow.Top = (Microsoft.SmallBasic.Library.Desktop.Height - _SmallBasicGlobals.gfxheight) / 2;
        Microsoft.SmallBasic.Library.GraphicsWindow.BackgroundColor = "Black";
        // Moving the mouse drives both the button hover and the frame; releasing the button
        // (MouseUp) starts the game or slides a tile.
        Microsoft.SmallBasic.Library.GraphicsWindow.MouseMove += new Microsoft.SmallBasic.Library.SmallBasicCallback(mousemove);
        Microsoft.SmallBasic.Library.GraphicsWindow.MouseUp += new Microsoft.SmallBasic.Library.SmallBasicCallback(mouseclick);
        Microsoft.SmallBasic.Library.GraphicsWindow.Show();
        // Centred as 500/2 minus half the image size. btn2 uses the same offset, measured from
        // btn1's image.
        Microsoft.SmallBasic.Library.Shapes.Move(_SmallBasicGlobals.btn1, Microsoft.SmallBasic.Library.GraphicsWindow.Width / 2 - _SmallBasicGlobals.btnwidth / 2, Microsoft.SmallBasic.Library.GraphicsWindow.Height / 2 - _SmallBasicGlobals.btnheight / 2);
        Microsoft.SmallBasic.Library.Shapes.Move(_SmallBasicGlobals.btn2, Microsoft.SmallBasic.Library.GraphicsWindow.Width / 2 - _SmallBasicGlobals.btnwidth / 2, Microsoft.SmallBasic.Library.GraphicsWindow.Height / 2 - _SmallBasicGlobals.btnheight / 2);
        // Only the up image is visible at first, matching btnup = @true.
        Microsoft.SmallBasic.Library.Shapes.ShowShape(_SmallBasicGlobals.btn1);
        _SmallBasicGlobals.pic = _SmallBasicGlobals.@false;
        Microsoft.SmallBasic.Library.TextWindow.PauseIfVisible();
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
    }

    internal static void mousemove()
    {
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.button == _SmallBasicGlobals.@true)))
        {
            _SmallBasicGlobals.mx = Microsoft.SmallBasic.Library.GraphicsWindow.MouseX;
            _SmallBasicGlobals.my = Microsoft.SmallBasic.Library.GraphicsWindow.MouseY;
            // distance is measured from the window centre (250, 250) to the cursor. Inside a
            // 74-pixel radius the button counts as hovered. A distance of exactly 74 leaves the
            // state unchanged.
            _SmallBasicGlobals.distance = Microsoft.SmallBasic.Library.Math.SquareRoot((_SmallBasicGlobals.gfxwidth2 - _SmallBasicGlobals.mx) * (_SmallBasicGlobals.gfxwidth2 - _SmallBasicGlobals.mx) + (_SmallBasicGlobals.gfxheight2 - _SmallBasicGlobals.my) * (_SmallBasicGlobals.gfxheight2 - _SmallBasicGlobals.my));
            // Images are swapped only when the state changes. Entering the circle while up shows
            // btn2, and the next branch undoes this once the cursor is back outside.
            if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And((_SmallBasicGlobals.distance < 74), (_SmallBasicGlobals.btnup == _SmallBasicGlobals.@true))))
            {
                Microsoft.SmallBasic.Library.Shapes.ShowShape(_SmallBasicGlobals.btn2);
                Microsoft.SmallBasic.Library.Shapes.HideShape(_SmallBasicGlobals.btn1);
                _SmallBasicGlobals.btnup = _SmallBasicGlobals.@false;
            }
            else if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And((_SmallBasicGlobals.distance > 74), (_SmallBasicGlobals.btnup == _SmallBasicGlobals.@false))))
            {
                // The cursor left the circle while the hover image was showing, so the up image is
                // restored.
                Microsoft.SmallBasic.Library.Shapes.ShowShape(_SmallBasicGlobals.btn1);
                Microsoft.SmallBasic.Library.Shapes.HideShape(_SmallBasicGlobals.btn2);
                _SmallBasicGlobals.btnup = _SmallBasicGlobals.@true;
            }
        }
        else
        {
            // Pixel position divided by the 125-pixel cell size and floored gives the cell index,
            // e.g. MouseX 310 gives column 2.
            _SmallBasicGlobals.x = Microsoft.SmallBasic.Library.Math.Floor(Microsoft.SmallBasic.Library.GraphicsWindow.MouseX / 125);
            _SmallBasicGlobals.y = Microsoft.SmallBasic.Library.Math.Floor(Microsoft.SmallBasic.Library.GraphicsWindow.MouseY / 125);
            _SmallBasicGlobals.i = 0;
            while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.i <= 3))))
            {
                // All four lines move to the same cell corner, so the outline frames cell (x, y).
                Microsoft.SmallBasic.Library.Shapes.Move(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.shape_frame, _SmallBasicGlobals.i), _SmallBasicGlobals.x * 125, _SmallBasicGlobals.y * 125);
                _SmallBasicGlobals.i += 1;
            }
        }
    }

    /// <summary>
    /// Slides the tile at cell (x, y) into the blank if the blank is beside it, then updates the
    /// win title. On the start screen, a click with the hover image showing starts the shuffle.
    /// </summary>
    internal static void mouseclick()
    {
        // The board has a single 0, so at most one of the four neighbour tests can match. Clicking
        // the blank itself, or a tile not next to it, slides nothing.
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And(((_SmallBasicGlobals.x - 1) >= 0), (Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x - 1) == 0))))
        {
            // Every slide counts, so checkwin begins testing from the first real or shuffle move.
            _SmallBasicGlobals.move += 1;
            // The number is copied into the blank before the clicked cell is set to 0. Example:
            // row [5,6,0,8] with x=3 becomes [5,6,8,0] after the right-hand branch below.
            _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x), Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x - 1), _SmallBasicGlobals.field, _SmallBasicGlobals.y);
            _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(0, Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x), _SmallBasicGlobals.field, _SmallBasicGlobals.y);
            // The shape name is copied into the blank's cell, but puzzle[y][x] keeps the same
            // name, which is why the next line still finds the shape there.
            _SmallBasicGlobals.puzzle = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x), Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x - 1), _SmallBasicGlobals.puzzle, _SmallBasicGlobals.y);
            // Animates the tile one cell left, to column x-1.
            Microsoft.SmallBasic.Library.Shapes.Animate(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x), (_SmallBasicGlobals.x - 1) * 125, _SmallBasicGlobals.y * 125, _SmallBasicGlobals.duration);
        }
        else if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And(((_SmallBasicGlobals.x + 1) <= 3), (Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x + 1) == 0))))
        {
            // Mirror of the left case for a blank at column x+1.
            _SmallBasicGlobals.move += 1;
            _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x), Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x + 1), _SmallBasicGlobals.field, _SmallBasicGlobals.y);
            _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(0, Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x), _SmallBasicGlobals.field, _SmallBasicGlobals.y);
            _SmallBasicGlobals.puzzle = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x), Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x + 1), _SmallBasicGlobals.puzzle, _SmallBasicGlobals.y);
            // Animates the tile one cell right, to column x+1.
            Microsoft.SmallBasic.Library.Shapes.Animate(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x), (_SmallBasicGlobals.x + 1) * 125, _SmallBasicGlobals.y * 125, _SmallBasicGlobals.duration);
        }
        else if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And(((_SmallBasicGlobals.y - 1) >= 0), (Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y - 1), _SmallBasicGlobals.x) == 0))))
        {
            // Same swap for a blank in the row above, at y-1.
            _SmallBasicGlobals.move += 1;
            _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x), Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y - 1), _SmallBasicGlobals.x), _SmallBasicGlobals.field, _SmallBasicGlobals.y - 1);
            _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(0, Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x), _SmallBasicGlobals.field, _SmallBasicGlobals.y);
            _SmallBasicGlobals.puzzle = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x), Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y - 1), _SmallBasicGlobals.x), _SmallBasicGlobals.puzzle, _SmallBasicGlobals.y - 1);
            // Animates the tile one cell up, to row y-1.
            Microsoft.SmallBasic.Library.Shapes.Animate(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x), _SmallBasicGlobals.x * 125, (_SmallBasicGlobals.y - 1) * 125, _SmallBasicGlobals.duration);
        }
        else if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And(((_SmallBasicGlobals.y + 1) <= 3), (Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y + 1), _SmallBasicGlobals.x) == 0))))
        {
            // Same swap for a blank in the row below, at y+1.
            _SmallBasicGlobals.move += 1;
            _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x), Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y + 1), _SmallBasicGlobals.x), _SmallBasicGlobals.field, _SmallBasicGlobals.y + 1);
            _SmallBasicGlobals.field = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(0, Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.y), _SmallBasicGlobals.x), _SmallBasicGlobals.field, _SmallBasicGlobals.y);
            _SmallBasicGlobals.puzzle = Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.SetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x), Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y + 1), _SmallBasicGlobals.x), _SmallBasicGlobals.puzzle, _SmallBasicGlobals.y + 1);
            // Animates the tile one cell down, to row y+1.
            Microsoft.SmallBasic.Library.Shapes.Animate(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.puzzle, _SmallBasicGlobals.y), _SmallBasicGlobals.x), _SmallBasicGlobals.x * 125, (_SmallBasicGlobals.y + 1) * 125, _SmallBasicGlobals.duration);
        }

        // Runs on every call, including shuffle steps and clicks that slid nothing, so the title
        // is recomputed each time.
        checkwin();
        // Starts the game only when the click ends while the hover image is showing, that is,
        // within the 74-pixel circle.
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And((_SmallBasicGlobals.button == _SmallBasicGlobals.@true), (_SmallBasicGlobals.btnup == _SmallBasicGlobals.@false))))
        {
            // This must be set before shuffling, because each shuffle step calls mouseclick; with
            // button still @true, every nested call would begin another shuffle.
            _SmallBasicGlobals.button = _SmallBasicGlobals.@false;
            Microsoft.SmallBasic.Library.Shapes.HideShape(_SmallBasicGlobals.btn2);
            _SmallBasicGlobals.f = 1;
            // 500 random legal slides away from the solved board.
            while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.f <= 500))))
            {
                shuffle();
                _SmallBasicGlobals.f += 1;
            }

            _SmallBasicGlobals.i = 0;
            // The frame appears only after shuffling. It sits on the last shuffled tile's cell
            // until the mouse moves.
            while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.i <= 3))))
            {
                Microsoft.SmallBasic.Library.Shapes.ShowShape(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.shape_frame, _SmallBasicGlobals.i));
                _SmallBasicGlobals.i += 1;
            }
        }
    }

    internal static void checkwin()
    {
        // Before any slide, the solved starting board would otherwise count as a win. When move is
        // 0, the title is rewritten with win's current value.
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.move > 0)))
        {
            // The board is assumed won, and any misplaced tile clears the flag.
            _SmallBasicGlobals.win = _SmallBasicGlobals.@true;
            _SmallBasicGlobals.a = 1;
            while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.a <= 4))))
            {
                _SmallBasicGlobals.b = 1;
                while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.b <= 4))))
                {
                    // The bottom-right cell is skipped; if the other 15 cells hold their home
                    // numbers, the 0 must be the one left there.
                    if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_Or((_SmallBasicGlobals.b != 4), (_SmallBasicGlobals.a != 4))))
                    {
                        // Row 3, column 2 must hold (3-1)*4+2 = 10.
                        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.a - 1), _SmallBasicGlobals.b - 1) != ((_SmallBasicGlobals.a - 1) * 4 + _SmallBasicGlobals.b))))
                        {
                            _SmallBasicGlobals.win = _SmallBasicGlobals.@false;
                        }
                    }

                    _SmallBasicGlobals.b += 1;
                }

                _SmallBasicGlobals.a += 1;
            }
        }

        // Gives "crackers  - You are a WINNER" (two spaces) when won, otherwise "crackers ".
        Microsoft.SmallBasic.Library.GraphicsWindow.Title = _SmallBasicGlobals.title + " " + _SmallBasicGlobals.win;
    }

    /// <summary>
    /// Makes one random legal move: it finds the blank, chooses a neighbouring tile that stays on
    /// the board, puts the frame on it and lets mouseclick slide it.
    /// </summary>
    internal static void shuffle()
    {
        // Both steps are reset so that py's loop runs afresh and no earlier step carries over.
        _SmallBasicGlobals.px = 0;
        _SmallBasicGlobals.py = 0;
        getnull();
        // GetRandomNumber(n) returns 1 to n. With the blank in column 0, this gives {0, 1}, so the
        // step never leaves the left edge.
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.xn == 0)))
        {
            _SmallBasicGlobals.px = Microsoft.SmallBasic.Library.Math.GetRandomNumber(3 - 1) + 1 - 2;
        }
        else if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.xn == 3)))
        {
            // With the blank in column 3, this gives {-1, 0}.
            _SmallBasicGlobals.px = Microsoft.SmallBasic.Library.Math.GetRandomNumber(3 - 1) - 2;
        }
        else
        {
            // With the blank in column 1 or 2, this gives {-1, 0, 1}.
            _SmallBasicGlobals.px = Microsoft.SmallBasic.Library.Math.GetRandomNumber(3) - 2;
        }

        // A vertical step is drawn only when the horizontal step is 0, so the chosen tile is
        // always an orthogonal neighbour, never a diagonal one.
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.px == 0)))
        {
            // Redraws until the step is non-zero; each range holds a non-zero value, so the loop
            // ends. With yn = 0 it draws from {0, 1} until it gets 1.
            while (!Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.py != 0)))
            {
                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.yn == 0)))
                {
                    _SmallBasicGlobals.py = Microsoft.SmallBasic.Library.Math.GetRandomNumber(3 - 1) + 1 - 2;
                }
                else if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.yn == 3)))
                {
                    _SmallBasicGlobals.py = Microsoft.SmallBasic.Library.Math.GetRandomNumber(3 - 1) - 2;
                }
                else
                {
                    _SmallBasicGlobals.py = Microsoft.SmallBasic.Library.Math.GetRandomNumber(3) - 2;
                }
            }
        }

        // Example: blank at xn=2, yn=3 with px=0 and py=-1 gives x=2, y=2, the tile above the
        // blank; mouseclick then finds the 0 at y+1 and slides it down.
        _SmallBasicGlobals.x = _SmallBasicGlobals.xn + _SmallBasicGlobals.px;
        _SmallBasicGlobals.y = _SmallBasicGlobals.yn + _SmallBasicGlobals.py;
        _SmallBasicGlobals.i = 0;
        while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.i <= 3))))
        {
            // The frame follows the chosen tile, as it does in mousemove.
            Microsoft.SmallBasic.Library.Shapes.Move(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.shape_frame, _SmallBasicGlobals.i), _SmallBasicGlobals.x * 125, _SmallBasicGlobals.y * 125);
            _SmallBasicGlobals.i += 1;
        }

        // The slide, move count and win check all happen in mouseclick. Since button is already
        // @false, no new shuffle starts.
        mouseclick();
    }

    /// <summary>
    /// Scans all 16 cells for the 0 entry and records its column (from b) as xn and its row (from
    /// a) as yn. With a single blank, the result is unique.
    /// </summary>
    internal static void getnull()
    {
        _SmallBasicGlobals.a = 1;
        while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.a <= 4))))
        {
            _SmallBasicGlobals.b = 1;
            while ((Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((_SmallBasicGlobals.b <= 4))))
            {
                if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((Microsoft.SmallBasic.Library.Primitive.GetArrayValue(Microsoft.SmallBasic.Library.Primitive.GetArrayValue(_SmallBasicGlobals.field, _SmallBasicGlobals.a - 1), _SmallBasicGlobals.b - 1) == 0)))
                {
                    _SmallBasicGlobals.xn = _SmallBasicGlobals.b - 1;
                    _SmallBasicGlobals.yn = _SmallBasicGlobals.a - 1;
                }

                _SmallBasicGlobals.b += 1;
            }

            _SmallBasicGlobals.a += 1;
        }
    }
} // class _SmallBasicProgram
