/*
 * Parses a big-endian binary map buffer into grid sizes, a walkability grid stored row by row and,
 * optionally, a list of triangle cells that each carry three neighbour links. read moves through
 * the buffer with a main cursor. The links sit in a block after all triangle vertices, so a second
 * cursor jumps there and advances alongside the first. After parsing, rest pushes the sizes into
 * MapConfig and the cells go to InitTriangleData. Both cursors are reset at the end. Walk queries
 * index gridData by row, then by column.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using System.Collections;

namespace AssemblyCSharp
{
    /// <summary>
    /// 地图节点
    /// </summary>
    public class MapData
    {

        /// <summary>
        /// Byte widths passed to readData; its switch handles only 4, 2 and 1.
        /// </summary>
        private const int LENGTH_INT = 4;
        private const int LENGTH_SHORT = 2;
        private const int LENGTH_BYTE = 1;
        private const int POSITION_START = 0;

        /// <summary>
        /// 地图编号
        /// </summary>
        public int mapId;

        public int cellWidth;

        public int cellHeight;

        /// <summary>
        /// 格子节点列数
        /// </summary>
        public int gridXNum;

        /// <summary>
        /// 格子节点行数
        /// </summary>
        public int gridYNum;

        public int gridWidth;

        public int gridHeight;

        public int connectedPointY;

        /// <summary>
        /// 2维地图数据
        /// </summary>
        public List<int[]> gridData = new List<int[]>();

        private InitTriangleData initTriangleData;

        private byte[] tReadByte;

        /// <summary>
        /// Main sequential cursor; position2 is used only for the triangle link block.
        /// </summary>
        private int position = POSITION_START;
        private int position2 = POSITION_START;



        /// <summary>
        /// 地图节点
        /// </summary>		
        public MapData()
        {
            this.initTriangleData = new InitTriangleData();
        }

        /// <summary>
        /// 读取字节
        /// </summary>
        /// <param name="br"></param>
        public void read(byte[] br, bool isreset = true)
        {

            // Header: seven 16-bit big-endian fields in this order, read as signed shorts.
            cellWidth = readData(br, LENGTH_SHORT);
            cellHeight = readData(br, LENGTH_SHORT);
            gridXNum = readData(br, LENGTH_SHORT);
            gridYNum = readData(br, LENGTH_SHORT);
            gridWidth = readData(br, LENGTH_SHORT);
            gridHeight = readData(br, LENGTH_SHORT);
            connectedPointY = readData(br, LENGTH_SHORT);
            // Skips 40 bytes without reading them, so the grid starts at byte 54 (7 × 2 + 40).
            position += 40;

            // One byte per cell, row by row: a 100×80 grid takes 8000 bytes and becomes 80 arrays
            // of 100 ints.
            for (int row = 0; row < gridYNum; row++)
            {
                int[] cells = new int[gridXNum];
                for (int col = 0; col < gridXNum; col++)
                {
                    cells[col] = readData(br, LENGTH_BYTE);
                }
                gridData.Add(cells);
            }
            // With isreset false, only the header and the grid are read, and MapConfig is not
            // updated.
            if (isreset)
            {
                ArrayList cellV = new ArrayList();
                Cell cell;
                // The triangle count is a 32-bit int; each triangle then has three vertices of two
                // ints each.
                int count = readData(br, LENGTH_INT);
                // The link block starts after all the vertex data plus one further 4-byte word.
                // With 10 triangles the vertices take 240 bytes from here and the links start at
                // +244.
                position2 = position + (count * 6 + 1) * 4;
                for (int i = 0; i < count; i++)
                {
                    // The arguments are evaluated left to right, so the vertices are read in file
                    // order from the main cursor.
                    cell = new Cell(getVec(br), getVec(br), getVec(br));
                    cell.index = i;
                    // Links are read from the second cursor, three ints per triangle, so triangle
                    // n uses the nth 12-byte group of the block.
                    cell.links[0] = readData(br, LENGTH_INT, false);
                    cell.links[1] = readData(br, LENGTH_INT, false);
                    cell.links[2] = readData(br, LENGTH_INT, false);
                    cellV.Add(cell);
                }

                //更新地图属性
                rest();

                this.initTriangleData.setData(cellV);
            }
            // Both cursors return to zero, so the next read starts at the beginning of whatever
            // buffer it receives.
            position = POSITION_START;
            position2 = POSITION_START;
            tReadByte = null;
        }
        private Vector2 getVec(byte[] br)
        {
            Vector2 vec = new Vector2();
            vec.x = readData(br, LENGTH_INT);
            vec.y = readData(br, LENGTH_INT);
            return vec;
        }

        /// <summary>
        /// 字节数据
        /// </summary>
        /// <param name="byteArr"></param>
        /// <param name="length"></param>
        /// <param name="isPre"></param>
        /// <returns></returns>
        private int readData(byte[] byteArr, int length, bool isPre = true)
        {
            int returnValue = 0;
            // Array.Copy throws if the cursor plus the length runs past the end of byteArr, so a
            // truncated buffer fails partway through the read.
            tReadByte = new byte[length];
            if (isPre)
            {
                Array.Copy(byteArr, position, tReadByte, 0, length);
                position += length;
            } else
            {
                Array.Copy(byteArr, position2, tReadByte, 0, length);
                position2 += length;
            }
            // The data is big-endian, so on little-endian hosts the bytes are reversed first:
            // bytes 01 2C give 300.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(tReadByte);
            }

            switch (length)
            {
                case 4:
                    returnValue = BitConverter.ToInt32(tReadByte, 0);
                    break;
                case 2:
                    // ToInt16 is signed, so 16-bit values above 32767 come back negative.
                    returnValue = BitConverter.ToInt16(tReadByte, 0);
                    break;
                case 1:
                    // A single byte is read unsigned, 0 to 255.
                    returnValue = tReadByte[0];
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// 重设地图
        /// </summary>
        public void rest()
        {
            MapConfig.updateMapData(this);
        }

        /// <summary>
        /// 通过格子行列获取该地图点属性
        /// </summary>
        public int getFlag(int px, int py)
        {
            int flag;
            try
            {
                // An out-of-range row or column throws and becomes -1. isWalk then reports the
                // cell as not walkable, since -1 is below 5.
                flag = gridData[py][px];
            }
            catch (Exception)
            {
                flag = -1;
            }
            return flag;
        }

        /// <summary>
        /// 是否为可以行走的地图节点
        /// </summary>
        public bool isWalk(int px, int py)
        {
            return MapNodeType.isWalk(getFlag(px, py));
        }

        /// <summary>
        /// 是否为可以行走的地图节点
        /// </summary>
        public bool isWalk(Vector2 pos)
        {
            // Converts a pixel position to a cell by integer division with MapConfig's cell sizes:
            // (95, 40) with 30×30 cells is column 3, row 1.
            return isWalk((int)pos.x/MapConfig.cellWidth, (int)pos.y/MapConfig.cellHeight);
        }


    }
}
