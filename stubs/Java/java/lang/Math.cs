// Stand-in for java.lang.Math (the Java class library, served by IKVM in the product).
namespace java.lang
{
    public sealed class Math
    {
        private Math() { }
        private static readonly global::System.Random _random = new global::System.Random();

        public const double PI = global::System.Math.PI;
        public const double E = global::System.Math.E;

        public static int min(int a, int b) => global::System.Math.Min(a, b);
        public static long min(long a, long b) => global::System.Math.Min(a, b);
        public static float min(float a, float b) => global::System.Math.Min(a, b);
        public static double min(double a, double b) => global::System.Math.Min(a, b);
        public static int max(int a, int b) => global::System.Math.Max(a, b);
        public static long max(long a, long b) => global::System.Math.Max(a, b);
        public static float max(float a, float b) => global::System.Math.Max(a, b);
        public static double max(double a, double b) => global::System.Math.Max(a, b);
        public static int abs(int a) => a < 0 ? -a : a;
        public static long abs(long a) => a < 0 ? -a : a;
        public static float abs(float a) => global::System.Math.Abs(a);
        public static double abs(double a) => global::System.Math.Abs(a);
        public static double sqrt(double a) => global::System.Math.Sqrt(a);
        public static double ceil(double a) => global::System.Math.Ceiling(a);
        public static double log(double a) => global::System.Math.Log(a);
        public static double exp(double a) => global::System.Math.Exp(a);
        public static double signum(double d) => global::System.Math.Sign(d);
        public static double rint(double a) => global::System.Math.Round(a, global::System.MidpointRounding.ToEven);

        /// <summary>Java rounds halves up: floor(a + 0.5), saturated to the int/long range.</summary>
        public static int round(float a) => float.IsNaN(a) ? 0 : (int)global::System.Math.Max(int.MinValue, global::System.Math.Min(int.MaxValue, global::System.Math.Floor(a + 0.5)));
        public static long round(double a) => double.IsNaN(a) ? 0 : (long)global::System.Math.Max(long.MinValue, global::System.Math.Min(long.MaxValue, global::System.Math.Floor(a + 0.5)));

        public static double random() { lock (_random) return _random.NextDouble(); }
    }
}
