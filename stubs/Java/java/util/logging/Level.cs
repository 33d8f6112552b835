// Stand-in for java.util.logging.Level (the Java class library, served by IKVM in the product).
using System;

namespace java.util.logging
{
    [Serializable]
    public class Level : java.lang.Object
    {
        public static readonly Level OFF = new Level("OFF", int.MaxValue);
        public static readonly Level SEVERE = new Level("SEVERE", 1000);
        public static readonly Level WARNING = new Level("WARNING", 900);
        public static readonly Level INFO = new Level("INFO", 800);
        public static readonly Level CONFIG = new Level("CONFIG", 700);
        public static readonly Level FINE = new Level("FINE", 500);
        public static readonly Level FINER = new Level("FINER", 400);
        public static readonly Level FINEST = new Level("FINEST", 300);
        public static readonly Level ALL = new Level("ALL", int.MinValue);

        private static readonly Level[] Known = { OFF, SEVERE, WARNING, INFO, CONFIG, FINE, FINER, FINEST, ALL };

        private readonly string _name;
        private readonly int _value;

        protected Level(string name, int value) { _name = name; _value = value; }

        public virtual string getName() => _name;
        public virtual string getLocalizedName() => _name;
        public int intValue() => _value;

        /// <summary>A level name or number; known levels come back as the shared instances.</summary>
        public static Level parse(string name)
        {
            foreach (var l in Known) if (l._name == name) return l;
            if (int.TryParse(name, out int v))
            {
                foreach (var l in Known) if (l._value == v) return l;
                return new Level(name, v);
            }
            throw new java.lang.IllegalArgumentException("Bad level \"" + name + "\"");
        }

        public override bool equals(object o) => o is Level l && l._value == _value;
        public override int hashCode() => _value;
        public override string toString() => _name;
    }
}
