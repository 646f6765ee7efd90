// Stand-in for the Unity engine: Color (only the members the game scripts call).
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red { get { return new Color(1F, 0F, 0F, 1F); } }
        public static Color green { get { return new Color(0F, 1F, 0F, 1F); } }
        public static Color white { get { return new Color(1F, 1F, 1F, 1F); } }
        public static Color black { get { return new Color(0F, 0F, 0F, 1F); } }
        public static Color yellow { get { return new Color(1F, 235F / 255F, 4F / 255F, 1F); } }
        public static Color gray { get { return new Color(.5F, .5F, .5F, 1F); } }
        public static Color grey { get { return new Color(.5F, .5F, .5F, 1F); } }

        public override bool Equals(object other)
        {
            if (!(other is Color)) return false;
            Color rhs = (Color)other;
            return r.Equals(rhs.r) && g.Equals(rhs.g) && b.Equals(rhs.b) && a.Equals(rhs.a);
        }

        public override int GetHashCode() { return System.HashCode.Combine(r, g, b, a); }

        public override string ToString()
        {
            return "RGBA(" + Mathf.Format(r, 3) + ", " + Mathf.Format(g, 3) + ", " + Mathf.Format(b, 3) + ", " + Mathf.Format(a, 3) + ")";
        }
    }
}
