// Stand-in for javax.swing.Spring and SpringLayout: springs with min/preferred/max values and constraints that place components by their edges.
using global::System.Collections.Generic;

namespace javax.swing
{
    public abstract partial class Spring : java.lang.Object
    {
        public const int UNSET = int.MinValue;
        protected Spring() { }
        public abstract int getMinimumValue();
        public abstract int getPreferredValue();
        public abstract int getMaximumValue();
        public abstract int getValue();
        public abstract void setValue(int value);

        public static Spring constant(int pref) => constant(pref, pref, pref);
        public static Spring constant(int min, int pref, int max) => new StaticSpring(min, pref, max);
        public static Spring minus(Spring s) => new NegativeSpring(s);
        public static Spring sum(Spring s1, Spring s2) => new SumSpring(s1, s2);
        public static Spring max(Spring s1, Spring s2) => new MaxSpring(s1, s2);
        public static Spring scale(Spring s, float factor) => new ScaleSpring(s, factor);
        public static Spring width(java.awt.Component c) => new WidthSpring(c);
        public static Spring height(java.awt.Component c) => new HeightSpring(c);

        private sealed class StaticSpring : Spring
        {
            private readonly int min, pref, max;
            private int size = UNSET;
            public StaticSpring(int min, int pref, int max) { this.min = min; this.pref = pref; this.max = max; }
            public override int getMinimumValue() => min;
            public override int getPreferredValue() => pref;
            public override int getMaximumValue() => max;
            public override int getValue() => size == UNSET ? pref : size;
            public override void setValue(int value) => size = value;
            public override string toString() => "StaticSpring [" + min + ", " + pref + ", " + max + "]";
        }
        private sealed class NegativeSpring : Spring
        {
            private readonly Spring s;
            public NegativeSpring(Spring s) { this.s = s; }
            public override int getMinimumValue() => -s.getMaximumValue();
            public override int getPreferredValue() => -s.getPreferredValue();
            public override int getMaximumValue() => -s.getMinimumValue();
            public override int getValue() => -s.getValue();
            public override void setValue(int size) => s.setValue(size == UNSET ? UNSET : -size);
        }
        private sealed class ScaleSpring : Spring
        {
            private readonly Spring s;
            private readonly float factor;
            public ScaleSpring(Spring s, float factor) { this.s = s; this.factor = factor; }
            public override int getMinimumValue() => (int)global::System.Math.Round((factor < 0 ? s.getMaximumValue() : s.getMinimumValue()) * factor);
            public override int getPreferredValue() => (int)global::System.Math.Round(s.getPreferredValue() * factor);
            public override int getMaximumValue() => (int)global::System.Math.Round((factor < 0 ? s.getMinimumValue() : s.getMaximumValue()) * factor);
            public override int getValue() => (int)global::System.Math.Round(s.getValue() * factor);
            public override void setValue(int value) => s.setValue(value == UNSET ? UNSET : (int)global::System.Math.Round(value / factor));
        }
        private abstract class CompoundSpring : Spring
        {
            protected readonly Spring s1, s2;
            private int size = UNSET;
            protected CompoundSpring(Spring s1, Spring s2) { this.s1 = s1; this.s2 = s2; }
            protected abstract int op(int x, int y);
            public override int getMinimumValue() => op(s1.getMinimumValue(), s2.getMinimumValue());
            public override int getPreferredValue() => op(s1.getPreferredValue(), s2.getPreferredValue());
            public override int getMaximumValue() => op(s1.getMaximumValue(), s2.getMaximumValue());
            public override int getValue() => size == UNSET ? op(s1.getValue(), s2.getValue()) : size;
            public override void setValue(int size) { this.size = size; if (size == UNSET) { s1.setValue(UNSET); s2.setValue(UNSET); } else SetNonClear(size); }
            protected abstract void SetNonClear(int size);
        }
        private sealed class SumSpring : CompoundSpring
        {
            public SumSpring(Spring s1, Spring s2) : base(s1, s2) { }
            protected override int op(int x, int y) => (int)global::System.Math.Clamp((long)x + y, short.MinValue * 2L, short.MaxValue * 2L);
            /// <summary>
            /// Sizing a sum gives s1 its preferred value and s2 the rest. Swing's SumSpring instead
            /// spreads the size over both springs by strain.
            /// </summary>
            protected override void SetNonClear(int size) { int p1 = s1.getPreferredValue(); s1.setValue(p1); s2.setValue(size - p1); }
        }
        private sealed class MaxSpring : CompoundSpring
        {
            public MaxSpring(Spring s1, Spring s2) : base(s1, s2) { }
            protected override int op(int x, int y) => global::System.Math.Max(x, y);
            protected override void SetNonClear(int size) { s1.setValue(size); s2.setValue(size); }
        }
        private sealed class WidthSpring : Spring
        {
            private readonly java.awt.Component c;
            private int size = UNSET;
            public WidthSpring(java.awt.Component c) { this.c = c; }
            public override int getMinimumValue() => c.getMinimumSize().width;
            public override int getPreferredValue() => c.getPreferredSize().width;
            public override int getMaximumValue() => global::System.Math.Min(short.MaxValue, c.getMaximumSize().width);
            public override int getValue() => size == UNSET ? getPreferredValue() : size;
            public override void setValue(int value) => size = value;
        }
        private sealed class HeightSpring : Spring
        {
            private readonly java.awt.Component c;
            private int size = UNSET;
            public HeightSpring(java.awt.Component c) { this.c = c; }
            public override int getMinimumValue() => c.getMinimumSize().height;
            public override int getPreferredValue() => c.getPreferredSize().height;
            public override int getMaximumValue() => global::System.Math.Min(short.MaxValue, c.getMaximumSize().height);
            public override int getValue() => size == UNSET ? getPreferredValue() : size;
            public override void setValue(int value) => size = value;
        }
    }

    public partial class SpringLayout : java.lang.Object, java.awt.LayoutManager2
    {
        public const string NORTH = "North", SOUTH = "South", EAST = "East", WEST = "West", HORIZONTAL_CENTER = "HorizontalCenter",
            VERTICAL_CENTER = "VerticalCenter", BASELINE = "Baseline", WIDTH = "Width", HEIGHT = "Height";
        private readonly Dictionary<java.awt.Component, Constraints> componentConstraints = new Dictionary<java.awt.Component, Constraints>();

        public SpringLayout() { }
        public virtual void addLayoutComponent(string name, java.awt.Component c) { }
        public virtual void removeLayoutComponent(java.awt.Component c) => componentConstraints.Remove(c);
        public virtual void addLayoutComponent(java.awt.Component component, object constraints) { if (constraints is Constraints c) componentConstraints[component] = c; }
        public virtual java.awt.Dimension minimumLayoutSize(java.awt.Container parent) => Size(parent, 0);
        public virtual java.awt.Dimension preferredLayoutSize(java.awt.Container parent) => Size(parent, 1);
        public virtual java.awt.Dimension maximumLayoutSize(java.awt.Container parent) => Size(parent, 2);
        private java.awt.Dimension Size(java.awt.Container parent, int type)
        {
            Constraints pc = getConstraints(parent);
            Spring w = pc.getWidth(), h = pc.getHeight();
            java.awt.Insets i = parent.getInsets();
            int wv = type == 0 ? w.getMinimumValue() : type == 1 ? w.getPreferredValue() : w.getMaximumValue();
            int hv = type == 0 ? h.getMinimumValue() : type == 1 ? h.getPreferredValue() : h.getMaximumValue();
            return new java.awt.Dimension(wv + i.left + i.right, hv + i.top + i.bottom);
        }
        public virtual float getLayoutAlignmentX(java.awt.Container p) => 0.5f;
        public virtual float getLayoutAlignmentY(java.awt.Container p) => 0.5f;
        public virtual void invalidateLayout(java.awt.Container p) { }
        public virtual void putConstraint(string e1, java.awt.Component c1, int pad, string e2, java.awt.Component c2) => putConstraint(e1, c1, Spring.constant(pad), e2, c2);
        public virtual void putConstraint(string e1, java.awt.Component c1, Spring s, string e2, java.awt.Component c2) =>
            getConstraints(c1).setConstraint(e1, Spring.sum(s, getConstraint(e2, c2)));
        public virtual Constraints getConstraints(java.awt.Component c)
        {
            if (!componentConstraints.TryGetValue(c, out Constraints result))
            {
                result = new Constraints(c);
                componentConstraints[c] = result;
            }
            return result;
        }
        public virtual Spring getConstraint(string edgeName, java.awt.Component c) => getConstraints(c).getConstraint(edgeName);
        /// <summary>
        /// Swing clears every spring and sets the parent's x, y, width and height springs from the
        /// container's size before placing children. This stub reads the springs as they stand, so
        /// nothing here ties them to the parent's size.
        /// </summary>
        public virtual void layoutContainer(java.awt.Container parent)
        {
            java.awt.Insets insets = parent.getInsets();
            for (int i = 0; i < parent.getComponentCount(); i++)
            {
                java.awt.Component c = parent.getComponent(i);
                Constraints cc = getConstraints(c);
                int x = cc.getX().getValue(), y = cc.getY().getValue(), w = cc.getWidth().getValue(), h = cc.getHeight().getValue();
                c.setBounds(insets.left + x, insets.top + y, w, h);
            }
        }

        public partial class Constraints : java.lang.Object
        {
            private Spring x, y, width, height, east, south;
            public Constraints() { }
            public Constraints(Spring x, Spring y) { setX(x); setY(y); }
            public Constraints(Spring x, Spring y, Spring width, Spring height) { setX(x); setY(y); setWidth(width); setHeight(height); }
            public Constraints(java.awt.Component c) { x = Spring.constant(0); y = Spring.constant(0); width = Spring.width(c); height = Spring.height(c); }
            public virtual void setX(Spring x) => this.x = x;
            public virtual Spring getX() => x ?? (east != null && width != null ? Spring.sum(east, Spring.minus(width)) : Spring.constant(0));
            public virtual void setY(Spring y) => this.y = y;
            public virtual Spring getY() => y ?? (south != null && height != null ? Spring.sum(south, Spring.minus(height)) : Spring.constant(0));
            public virtual void setWidth(Spring width) => this.width = width;
            public virtual Spring getWidth() => width ?? (east != null ? Spring.sum(east, Spring.minus(getX())) : Spring.constant(0));
            public virtual void setHeight(Spring height) => this.height = height;
            public virtual Spring getHeight() => height ?? (south != null ? Spring.sum(south, Spring.minus(getY())) : Spring.constant(0));
            /// <summary>
            /// HORIZONTAL_CENTER, VERTICAL_CENTER and BASELINE are ignored here. Swing accepts the
            /// center and baseline edges as constraints to set.
            /// </summary>
            public virtual void setConstraint(string edgeName, Spring s)
            {
                switch (edgeName)
                {
                    case WEST: setX(s); break;
                    case NORTH: setY(s); break;
                    case EAST: east = s; if (x != null && width != null) width = null; break;
                    case SOUTH: south = s; if (y != null && height != null) height = null; break;
                    case WIDTH: setWidth(s); break;
                    case HEIGHT: setHeight(s); break;
                }
            }
            /// <summary>
            /// BASELINE gives null in this stub. Swing gives a spring for the component's baseline.
            /// </summary>
            public virtual Spring getConstraint(string edgeName) => edgeName switch
            {
                WEST => getX(),
                NORTH => getY(),
                EAST => east ?? Spring.sum(getX(), getWidth()),
                SOUTH => south ?? Spring.sum(getY(), getHeight()),
                WIDTH => getWidth(),
                HEIGHT => getHeight(),
                HORIZONTAL_CENTER => Spring.sum(getX(), Spring.scale(getWidth(), 0.5f)),
                VERTICAL_CENTER => Spring.sum(getY(), Spring.scale(getHeight(), 0.5f)),
                _ => null
            };
        }
    }
}
