/*
 * Divides the level's ground plane into a square grid and keeps two lists per cell, one of enemies
 * and one of game resources. X positions map to columns and Z positions map to rows.
 * updateDimension changes the bounds without rebuilding the lists, and clearGrid and
 * clearGridResource empty every cell so callers can refill it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Avalon
{
    // a numDivision x numDivision grid over the level: row from Z, column from X
    public class QuadTree : GameComponent
    {
        public int numDivision;
        public float minX, maxX, minY, maxY;
        public List<Enemy>[,] grid;
        public List<GameResource>[,] gridResource;

        public QuadTree(int n, float minX, float maxX, float minY, float maxY, Game game)
            : base(game)
        {
            numDivision = n;
            grid = new List<Enemy>[n, n];
            gridResource = new List<GameResource>[n, n];
            for (int r = 0; r < n; r++)
            {
                for (int c = 0; c < n; c++)
                {
                    grid[r, c] = new List<Enemy>();
                    gridResource[r, c] = new List<GameResource>();
                }
            }
            // The constructor stores its bounds through the same method callers use later to
            // change them.
            updateDimension(minX, maxX, minY, maxY);
        }

        public void updateDimension(float minX, float maxX, float minY, float maxY)
        {
            this.minX = minX;
            this.maxX = maxX;
            this.minY = minY;
            this.maxY = maxY;
        }

        public int getGridRowFromPos(float z)
        {
            return getCell(z, minY, maxY);
        }

        public int getGridColFromPos(float x)
        {
            return getCell(x, minX, maxX);
        }

        // clamped to [0, numDivision-1]; NaN (zero-size range) gives 0
        private int getCell(float v, float lo, float hi)
        {
            // Worked example: with minX -9000, maxX 9000 and 10 divisions, x = 0 gives 9000 /
            // 18000 * 10 = 5, which is column 5; x = 9500 gives about 10.28, which is clamped to
            // 9.
            float f = (v - lo) / (hi - lo) * numDivision;
            // Written as !(f > 0) rather than f <= 0 so that NaN, which fails every comparison,
            // also goes to cell 0 along with negative positions.
            if (!(f > 0))
                return 0;
            if (f >= numDivision)
                return numDivision - 1;
            return (int)f;
        }

        public void clearGrid()
        {
            foreach (List<Enemy> cell in grid)
                cell.Clear();
        }

        public void clearGridResource()
        {
            foreach (List<GameResource> cell in gridResource)
                cell.Clear();
        }
    }
}
