/*
 * Builds the vertex list for an extruded block: one face per polygon side, then one triangle per
 * side joining that side to the polygon centre at _height. LockSubSet gets the running vertex
 * count after each of the two groups, and the vertex buffer is created last.
 */
using System;
using System.Collections.Generic;

using MobileRobot.LinearAlgebra;

using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace MobileRobot.Controls3d
{
    /// <summary> Class to manage a block (robot or obstacle in 3d) </summary>
    public class Block3D : Control3d
    {
        #region Constructor

        public Block3D(Device device) : base(device) { }
        #endregion

        #region Buffer

        public override void InitVertexBuffer()
        {
            List<CustomVertex.PositionNormalTextured> list = new List<CustomVertex.PositionNormalTextured>();

            Polygon p = Polygon.SeparateLongSides(_polygon, _separateLongSides);

            foreach (Segment s in p.Sides) list.AddRange(CreateFace(s.PointA, s.PointB));

            LockSubSet(list.Count);

            // Endpoints are passed B then A, the reverse of the side faces, and p.Center is the
            // third corner of each triangle.
            foreach (Segment s in p.Sides) list.AddRange(CreateTriangle(s.PointB, s.PointA, p.Center, true, _height));

            LockSubSet(list.Count);

            CreateVertexBuffer(list);
        }
        #endregion
    }
}
