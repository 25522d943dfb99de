// Replaces Microsoft Small Basic's runtime library for this program: the graphics window, on
// Windows Forms.
namespace Microsoft.SmallBasic.Library
{
    /// <summary>
    /// The one graphics window: a form, made on first use, that paints the shapes itself and
    /// takes the mouse itself.
    /// </summary>
    public static class GraphicsWindow
    {
        private static Window window;
        private static double mouseX, mouseY;

        /// <summary>
        /// Raised when the mouse moves over the window, after MouseX and MouseY are updated.
        /// </summary>
        public static event SmallBasicCallback MouseMove;

        /// <summary>
        /// Raised when a mouse button is released over the window, after MouseX and MouseY are
        /// updated.
        /// </summary>
        public static event SmallBasicCallback MouseUp;

        /// <summary>
        /// The current window. Once it is closed, the next use makes a fresh one with no shapes
        /// and no handlers, so a program started again in the same process starts clean.
        /// </summary>
        internal static Window Form
        {
            get
            {
                if (window == null || window.IsDisposed)
                {
                    window = new Window();
                    MouseMove = null;
                    MouseUp = null;
                }

                return window;
            }
        }

        public static void Hide() => Form.Hide();

        public static void Show() => Form.Show();

        public static Primitive CanResize
        {
            set
            {
                bool resizable = Primitive.ConvertToBoolean(value);
                Form.FormBorderStyle = resizable ? System.Windows.Forms.FormBorderStyle.Sizable : System.Windows.Forms.FormBorderStyle.FixedSingle;
                Form.MaximizeBox = resizable;
            }
        }

        public static Primitive Title
        {
            set { Form.Text = value.ToString(); }
        }

        /// <summary>
        /// The width of the client area, where the shapes are drawn.
        /// </summary>
        public static Primitive Width
        {
            get { return Form.ClientSize.Width; }
            set { Form.ClientSize = new System.Drawing.Size((int)value.Number, Form.ClientSize.Height); }
        }

        /// <summary>
        /// The height of the client area, where the shapes are drawn.
        /// </summary>
        public static Primitive Height
        {
            get { return Form.ClientSize.Height; }
            set { Form.ClientSize = new System.Drawing.Size(Form.ClientSize.Width, (int)value.Number); }
        }

        public static Primitive Left
        {
            set { Form.Left = (int)value.Number; }
        }

        public static Primitive Top
        {
            set { Form.Top = (int)value.Number; }
        }

        public static Primitive BackgroundColor
        {
            set { Form.BackColor = System.Drawing.Color.FromName(value.ToString()); }
        }

        public static Primitive MouseX
        {
            get { return mouseX; }
        }

        public static Primitive MouseY
        {
            get { return mouseY; }
        }

        /// <summary>
        /// Handles the window's messages for as long as it is open, so that its event handlers
        /// keep running after the program's body has ended.
        /// </summary>
        internal static void RunUntilClosed()
        {
            if (window != null && !window.IsDisposed && window.Visible)
            {
                System.Windows.Forms.Application.Run(window);
            }
        }

        /// <summary>
        /// The form behind the graphics window.
        /// </summary>
        internal sealed class Window : System.Windows.Forms.Form
        {
            /// <summary>
            /// The shapes in the order they were added; later ones are drawn on top.
            /// </summary>
            internal readonly System.Collections.Generic.List<Shape> Shapes = new System.Collections.Generic.List<Shape>();

            internal Window()
            {
                // Left and Top place the window themselves, before it is shown.
                StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                DoubleBuffered = true;
            }

            protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
            {
                base.OnPaint(e);
                bool sliding = false;
                foreach (Shape shape in Shapes)
                {
                    shape.Draw(e.Graphics);
                    sliding |= shape.Sliding;
                }

                // Painting again while a shape slides draws the slide frame by frame.
                if (sliding)
                {
                    Invalidate();
                }
            }

            protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
            {
                base.OnMouseMove(e);
                mouseX = e.X;
                mouseY = e.Y;
                GraphicsWindow.MouseMove?.Invoke();
            }

            protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
            {
                base.OnMouseUp(e);
                mouseX = e.X;
                mouseY = e.Y;
                GraphicsWindow.MouseUp?.Invoke();
            }
        }
    }
}
