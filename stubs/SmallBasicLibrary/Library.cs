// Replaces Microsoft Small Basic's runtime library for this program: images, the desktop, maths,
// the program's folder, the text window and the start and end of a program.
namespace Microsoft.SmallBasic.Library
{
    /// <summary>
    /// Images loaded from files, kept by name.
    /// </summary>
    public static class ImageList
    {
        private static readonly System.Collections.Generic.Dictionary<string, System.Drawing.Image> images = new System.Collections.Generic.Dictionary<string, System.Drawing.Image>();

        /// <summary>
        /// Loads the image file and returns a name for it.
        /// </summary>
        public static Primitive LoadImage(Primitive imageFile)
        {
            string name = "ImageList" + (images.Count + 1);
            images[name] = System.Drawing.Image.FromFile(imageFile.ToString());
            return name;
        }

        public static Primitive GetWidthOfImage(Primitive imageName) => Find(imageName).Width;

        public static Primitive GetHeightOfImage(Primitive imageName) => Find(imageName).Height;

        /// <summary>
        /// The image by a name from LoadImage, or else loaded from the file of that path.
        /// </summary>
        internal static System.Drawing.Image Find(Primitive imageName)
        {
            System.Drawing.Image image;
            return images.TryGetValue(imageName.ToString(), out image) ? image : System.Drawing.Image.FromFile(imageName.ToString());
        }
    }

    /// <summary>
    /// The desktop the window opens on.
    /// </summary>
    public static class Desktop
    {
        public static Primitive Width => System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

        public static Primitive Height => System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
    }

    /// <summary>
    /// The maths the program calls.
    /// </summary>
    public static class Math
    {
        private static readonly System.Random random = new System.Random();

        public static Primitive SquareRoot(Primitive number) => System.Math.Sqrt(number.Number);

        public static Primitive Floor(Primitive number) => System.Math.Floor(number.Number);

        /// <summary>
        /// A whole number from 1 to maxNumber.
        /// </summary>
        public static Primitive GetRandomNumber(Primitive maxNumber) => random.Next(1, (int)maxNumber.Number + 1);
    }

    /// <summary>
    /// The running program.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The folder that holds the running program, without a separator at its end.
        /// </summary>
        public static Primitive Directory => System.AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
    }

    /// <summary>
    /// The text window, which this program never uses.
    /// </summary>
    public static class TextWindow
    {
        /// <summary>
        /// This library never opens a text window, so there is nothing to wait for.
        /// </summary>
        public static void PauseIfVisible()
        {
        }
    }
}

namespace Microsoft.SmallBasic.Library.Internal
{
    /// <summary>
    /// The start and end of a program's body.
    /// </summary>
    public static class SmallBasicApplication
    {
        public static void BeginProgram() => System.Windows.Forms.Application.EnableVisualStyles();

        /// <summary>
        /// Returns once the graphics window is closed, or at once where it was never shown.
        /// </summary>
        public static void EndProgram() => GraphicsWindow.RunUntilClosed();
    }
}
