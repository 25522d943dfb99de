// Replaces Microsoft Small Basic's runtime library for this program: the Small Basic value.
namespace Microsoft.SmallBasic.Library
{
    // Small Basic's == gives a Primitive rather than a bool, so Equals is left as it is.
#pragma warning disable 660, 661
    /// <summary>
    /// A Small Basic value: text that counts as a number where it reads as one, or an array of
    /// values keyed by text.
    /// </summary>
    public struct Primitive
    {
        private readonly string text;
        private readonly System.Collections.Generic.Dictionary<string, Primitive> items;

        private Primitive(string text, System.Collections.Generic.Dictionary<string, Primitive> items)
        {
            this.text = text;
            this.items = items;
        }

        public static implicit operator Primitive(string value) => new Primitive(value, null);

        public static implicit operator Primitive(int value) => (double)value;

        /// <summary>
        /// Keeps a number's plainest text, since array keys are compared by text: 250 / 125 must
        /// give the same key as 2.
        /// </summary>
        public static implicit operator Primitive(double value) => new Primitive(value.ToString(System.Globalization.CultureInfo.InvariantCulture), null);

        /// <summary>
        /// The value as a number, 0 where its text does not read as one.
        /// </summary>
        internal double Number
        {
            get
            {
                double number;
                return IsNumber(out number) ? number : 0;
            }
        }

        private bool IsNumber(out double number) => double.TryParse(ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);

        public override string ToString() => text ?? "";

        /// <summary>
        /// Adds two numbers and joins anything else as text, which is how file paths are built.
        /// </summary>
        public static Primitive operator +(Primitive left, Primitive right)
        {
            double a, b;
            return left.IsNumber(out a) && right.IsNumber(out b) ? a + b : (Primitive)(left.ToString() + right.ToString());
        }

        public static Primitive operator -(Primitive left, Primitive right) => left.Number - right.Number;

        public static Primitive operator *(Primitive left, Primitive right) => left.Number * right.Number;

        public static Primitive operator /(Primitive left, Primitive right) => left.Number / right.Number;

        public static Primitive operator ==(Primitive left, Primitive right) => FromBoolean(Same(left, right));

        public static Primitive operator !=(Primitive left, Primitive right) => FromBoolean(!Same(left, right));

        public static Primitive operator <(Primitive left, Primitive right) => FromBoolean(left.Number < right.Number);

        public static Primitive operator >(Primitive left, Primitive right) => FromBoolean(left.Number > right.Number);

        public static Primitive operator <=(Primitive left, Primitive right) => FromBoolean(left.Number <= right.Number);

        public static Primitive operator >=(Primitive left, Primitive right) => FromBoolean(left.Number >= right.Number);

        /// <summary>
        /// Compares numbers as numbers and anything else as text, so an empty value, such as a
        /// cell outside an array, is not equal to 0.
        /// </summary>
        private static bool Same(Primitive left, Primitive right)
        {
            double a, b;
            return left.IsNumber(out a) && right.IsNumber(out b) ? a == b : left.ToString() == right.ToString();
        }

        private static Primitive FromBoolean(bool value) => value ? "True" : "False";

        /// <summary>
        /// The compiled program calls this by name for Small Basic's And; both sides are already
        /// evaluated.
        /// </summary>
        public static Primitive op_And(Primitive left, Primitive right) => FromBoolean(ConvertToBoolean(left) && ConvertToBoolean(right));

        /// <summary>
        /// The compiled program calls this by name for Small Basic's Or.
        /// </summary>
        public static Primitive op_Or(Primitive left, Primitive right) => FromBoolean(ConvertToBoolean(left) || ConvertToBoolean(right));

        public static bool ConvertToBoolean(Primitive value) => string.Equals(value.ToString(), "true", System.StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The value stored under index, empty where there is none or array holds no array.
        /// </summary>
        public static Primitive GetArrayValue(Primitive array, Primitive index)
        {
            Primitive value;
            return array.items != null && array.items.TryGetValue(index.ToString(), out value) ? value : "";
        }

        /// <summary>
        /// Returns array with index set to value. A copy is changed, so that the array passed in
        /// stays as it was, as any other Small Basic value does.
        /// </summary>
        public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index)
        {
            var items = array.items == null ? new System.Collections.Generic.Dictionary<string, Primitive>() : new System.Collections.Generic.Dictionary<string, Primitive>(array.items);
            items[index.ToString()] = value;
            return new Primitive(null, items);
        }
    }
#pragma warning restore 660, 661

    /// <summary>
    /// A handler for a graphics window event, with no arguments and no result.
    /// </summary>
    public delegate void SmallBasicCallback();
}
