// Replaces Microsoft Small Basic's runtime library for this program: shapes on the graphics
// window.
namespace Microsoft.SmallBasic.Library
{
    /// <summary>
    /// Adds shapes to the graphics window and moves, slides, hides and shows them by name.
    /// </summary>
    public static class Shapes
    {
        private static int count;

        /// <summary>
        /// Adds an image, by a name from ImageList.LoadImage or by a file's path, with its top-left
        /// corner at the window's origin.
        /// </summary>
        public static Primitive AddImage(Primitive imageName) => Add(new Shape("Image" + ++count, ImageList.Find(imageName), default(System.Drawing.PointF), default(System.Drawing.PointF)));

        /// <summary>
        /// Adds a line between two points, placed at its own origin: a later Move offsets both
        /// points.
        /// </summary>
        public static Primitive AddLine(Primitive x1, Primitive y1, Primitive x2, Primitive y2) => Add(new Shape("Line" + ++count, null, new System.Drawing.PointF((float)x1.Number, (float)y1.Number), new System.Drawing.PointF((float)x2.Number, (float)y2.Number)));

        private static Primitive Add(Shape shape)
        {
            GraphicsWindow.Form.Shapes.Add(shape);
            GraphicsWindow.Form.Invalidate();
            return shape.Name;
        }

        public static void Move(Primitive shapeName, Primitive x, Primitive y) => Animate(shapeName, x, y, 0);

        /// <summary>
        /// Slides the shape to the place over duration milliseconds and returns at once.
        /// </summary>
        public static void Animate(Primitive shapeName, Primitive x, Primitive y, Primitive duration)
        {
            Find(shapeName).SlideTo(x.Number, y.Number, duration.Number);
            GraphicsWindow.Form.Invalidate();
        }

        public static void HideShape(Primitive shapeName)
        {
            Find(shapeName).Visible = false;
            GraphicsWindow.Form.Invalidate();
        }

        public static void ShowShape(Primitive shapeName)
        {
            Find(shapeName).Visible = true;
            GraphicsWindow.Form.Invalidate();
        }

        private static Shape Find(Primitive shapeName) => GraphicsWindow.Form.Shapes.Find(shape => shape.Name == shapeName.ToString());
    }

    /// <summary>
    /// An image, or a line where it has none, with the place it stands at or slides to.
    /// </summary>
    internal sealed class Shape
    {
        internal readonly string Name;
        internal bool Visible = true;
        private readonly System.Drawing.Image image;
        private readonly System.Drawing.PointF from, to;
        private double startX, startY, endX, endY, duration;
        private int startTime;

        internal Shape(string name, System.Drawing.Image image, System.Drawing.PointF from, System.Drawing.PointF to)
        {
            Name = name;
            this.image = image;
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// How far a slide has got, from 0 to 1; a move at once is always done.
        /// </summary>
        private double Done => duration <= 0 ? 1 : System.Math.Min(1, (System.Environment.TickCount - startTime) / duration);

        internal bool Sliding => Done < 1;

        /// <summary>
        /// Where the shape stands now, part of the way along a slide that is still running.
        /// </summary>
        private System.Drawing.PointF Position
        {
            get
            {
                double done = Done;
                return new System.Drawing.PointF((float)(startX + (endX - startX) * done), (float)(startY + (endY - startY) * done));
            }
        }

        /// <summary>
        /// Starts a slide from wherever the shape stands now, so that a new slide takes over from
        /// one still running.
        /// </summary>
        internal void SlideTo(double x, double y, double milliseconds)
        {
            System.Drawing.PointF here = Position;
            startX = here.X;
            startY = here.Y;
            endX = x;
            endY = y;
            duration = milliseconds;
            startTime = System.Environment.TickCount;
        }

        internal void Draw(System.Drawing.Graphics graphics)
        {
            if (!Visible)
            {
                return;
            }

            System.Drawing.PointF here = Position;
            if (image != null)
            {
                // The image's own size is used, whatever resolution its file states.
                graphics.DrawImage(image, here.X, here.Y, image.Width, image.Height);
            }
            else
            {
                graphics.DrawLine(System.Drawing.Pens.White, from.X + here.X, from.Y + here.Y, to.X + here.X, to.Y + here.Y);
            }
        }
    }
}
