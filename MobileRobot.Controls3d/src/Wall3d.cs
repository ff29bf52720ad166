/*
 * Builds the vertex buffer for a wall that follows a polygon. It uses the polygon with long sides
 * split, an envelope polygon at distance _width from it, and the surfaces joining the two. Six
 * subsets are recorded in order, so submaps 0 to 5 style them: faces along the split polygon,
 * faces along the envelope, the band between them at _height, the same band at floor level facing
 * down, and the area inside the split polygon at floor level facing down and then up.
 */
using System;
using System.Collections.Generic;
using Direct3D= Microsoft.DirectX.Direct3D;
using MobileRobot.LinearAlgebra;
using Microsoft.DirectX;

namespace MobileRobot.Controls3d
{
    public class Wall3d:Control3d
    {
        public Wall3d(Direct3D.Device device):base(device)
        {}
        
        public override void InitVertexBuffer()
        {
            Polygon envPolygon = Polygon.SeparateLongSides(
                _polygon, _separateLongSides);
            Polygon wallPolygon = Polygon.CreateEnvelope(envPolygon, _width);

            List<Direct3D.CustomVertex.PositionNormalTextured> verticesList =
                new List<Direct3D.CustomVertex.PositionNormalTextured>();

            // Points are passed as B, A so these faces and their normals point the opposite way
            // from faces built A to B.
            foreach (Segment s in envPolygon.Sides)
                verticesList.AddRange(CreateFace(s.PointB, s.PointA));
            
            LockSubSet(verticesList.Count);

            foreach (Segment s in wallPolygon.Sides)
                verticesList.AddRange(CreateFace(s.PointA, s.PointB));

            LockSubSet(verticesList.Count);

            // Each envelope point carries a Parent on the split polygon. Where two neighboring
            // envelope points have different parents, the band piece is a quad split into two
            // triangles. Where they share a parent, a single triangle fills it.
            for (int i=0;i<wallPolygon.Count;i++)
            {
                Point p = wallPolygon[i];
                Point parent = p.Parent;
                Point p2 = wallPolygon[Utils.ArrayOffset(i, wallPolygon.Count, 1)];
                Point parent2 = p2.Parent;
                if (p.Parent != p2.Parent)
                {
                    verticesList.AddRange(CreateTriangle(p, parent, p2, true, _height));
                    verticesList.AddRange(CreateTriangle(parent2, p2, parent, true, _height));
                }
                else
                {
                    verticesList.AddRange(CreateTriangle(p, parent, p2, true, _height));
                }
            }

            LockSubSet(verticesList.Count);

            // The same band at floor level, with reversed winding so it shows from below.
            for (int i = 0; i < wallPolygon.Count; i++)
            {
                Point p = wallPolygon[i];
                Point parent = p.Parent;
                Point p2 = wallPolygon[Utils.ArrayOffset(i, wallPolygon.Count, 1)];
                Point parent2 = p2.Parent;
                if (p.Parent != p2.Parent)
                {
                    verticesList.AddRange(CreateTriangle(p, parent, p2, false, 0.0f));
                    verticesList.AddRange(CreateTriangle(parent2, p2, parent, false, 0.0f));
                }
                else
                {
                    verticesList.AddRange(CreateTriangle(p, parent, p2, false, 0.0f));
                }
            }

            LockSubSet(verticesList.Count);

            foreach (Segment s in envPolygon.Sides)
                verticesList.AddRange(CreateTriangle(s.PointB, s.PointA, envPolygon.Center,false,0.0f));
            LockSubSet(verticesList.Count);

            // The same fan facing up, also at height 0, so the floor shows from both sides.
            foreach (Segment s in envPolygon.Sides)
                verticesList.AddRange(CreateTriangle(s.PointB, s.PointA, envPolygon.Center,true,0.0f));
            LockSubSet(verticesList.Count);

            CreateVertexBuffer(verticesList);
        }
    }
}
