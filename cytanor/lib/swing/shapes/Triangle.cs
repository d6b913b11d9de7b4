/*
 * Builds a three-point java.awt.Polygon shaped as an arrow pointing left, right, up or down inside
 * a width by height box, shifted by offsetX and offsetY. The constructors store the settings,
 * clear the polygon with reset and add the points with calculate. The setters only store values.
 * The shape changes only when reset and then calculate are called again, because calculate appends
 * its points to whatever the polygon already holds.
 */
using System;

namespace cytanor.lib.swing.shapes
{

    [Serializable]
    public class Triangle : java.awt.Polygon
    {

        /// <summary>
        /// These are the values triangleType takes; the default constructor uses TRIANGLE_UP with a
        /// 16x16 box.
        /// </summary>
        public const int TRIANGLE_LEFT = 1;

        public const int TRIANGLE_RIGHT = 2;

        public const int TRIANGLE_DOWN = 3;

        public const int TRIANGLE_UP = 4;

        private int triangleType;

        private int[] xCoords;

        private int[] yCoords;

        private int width;

        private int height;

        private int offsetX;

        private int offsetY;

        public Triangle(int type, int minwidth, int minheight)
        {
            this.xCoords = new int[3];
            this.yCoords = new int[3];
            this.triangleType = type;
            this.width = minwidth;
            this.height = minheight;
            this.offsetX = 0;
            this.offsetY = 0;
            this.reset();
            this.calculate();
        }

        public Triangle()
          : this(4, 16, 16)
        {
        }

        public Triangle(int type)
          : this(type, 16, 16)
        {
        }

        /// <summary>
        /// A single size gives a square box, minwidth by minwidth.
        /// </summary>
        public Triangle(int type, int minwidth)
          : this(type, minwidth, minwidth)
        {
        }

        public virtual void calculate()
        {
            // Points run from 0 to width-1 across and from 0 to h/2*2 down. The default 16x16 up
            // triangle gives (0,16), (15,16) and (7,0); with h = 15, bottom is 14.
            int maxX = this.getWidth() - 1;
            int h = this.getHeight();
            // top and bottom are centred on half the height.
            int top = h / 2 - h / 2;
            int bottom = h / 2 + h / 2;
            // A type outside 1 to 4 matches no case, so the arrays keep their last values (zeros
            // after the constructor) before the offsets are added.
            switch (this.triangleType)
            {
                case TRIANGLE_LEFT:
                    this.xCoords[0] = 0;
                    // The tip uses h / 2, the centre of top to bottom.
                    this.yCoords[0] = h / 2;
                    this.xCoords[1] = maxX;
                    this.yCoords[1] = top;
                    this.xCoords[2] = maxX;
                    this.yCoords[2] = bottom;
                    break;
                case TRIANGLE_RIGHT:
                    this.xCoords[0] = 0;
                    this.yCoords[0] = top;
                    this.xCoords[1] = 0;
                    this.yCoords[1] = bottom;
                    this.xCoords[2] = maxX;
                    this.yCoords[2] = h / 2;
                    break;
                case TRIANGLE_UP:
                    this.xCoords[0] = 0;
                    this.yCoords[0] = bottom;
                    this.xCoords[1] = maxX;
                    this.yCoords[1] = bottom;
                    this.xCoords[2] = maxX / 2;
                    this.yCoords[2] = top;
                    break;
                case TRIANGLE_DOWN:
                    this.xCoords[0] = 0;
                    this.yCoords[0] = top;
                    this.xCoords[1] = maxX;
                    this.yCoords[1] = top;
                    this.xCoords[2] = maxX / 2;
                    this.yCoords[2] = bottom;
                    break;
            }
            // The offsets are added into the stored coordinates, then each point is appended to
            // the polygon.
            for (int index = 0; index < this.xCoords.Length; ++index)
            {
                this.xCoords[index] += this.offsetX;
                this.yCoords[index] += this.offsetY;
                this.addPoint(this.xCoords[index], this.yCoords[index]);
            }
        }

        public virtual void setOffsetX(int newxoffset)
        {
            this.offsetX = newxoffset;
        }

        public virtual void setOffsetY(int newyoffset)
        {
            this.offsetY = newyoffset;
        }

        public virtual void setWidth(int newwidth)
        {
            this.width = newwidth;
        }

        public virtual void setHeight(int newheight)
        {
            this.height = newheight;
        }

        public virtual void setTriangleType(int newtriangletype)
        {
            // Setting the same type again returns early; neither path recomputes the points.
            if (this.triangleType == newtriangletype)
                return;
            this.triangleType = newtriangletype;
        }

        public virtual int getHeight() => this.height;

        public virtual int getWidth() => this.width;

        public virtual int getOffsetX() => this.offsetX;

        public virtual int getOffsetY() => this.offsetY;

        public virtual int getTriangleType() => this.triangleType;
    }
}
