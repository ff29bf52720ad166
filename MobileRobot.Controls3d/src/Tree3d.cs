/*
 * Draws a polyline as a flat line strip. Each point becomes a vertex at half of _height, with the
 * 2D X mapped to 3D X and 2D Y mapped to Z. Assigning PolyLine rebuilds the vertex buffer at once.
 * Draw does nothing until a non-empty polyline has produced a buffer.
 */
using System;
using System.Collections.Generic;
using MobileRobot.LinearAlgebra;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace MobileRobot.Controls3d
{
    /// <summary> Class to manage a 3d tree </summary>
    public class Tree3d : Control3d
    {
        #region Fields

        private Point[] _polyLine;
        #endregion

        #region Properties

        /// <summary> Polygon to check </summary>
        public Point[] PolyLine
        {
            get { return _polyLine; }
            set
            {
                _polyLine = value;
                // Rebuilding on assignment keeps the buffer in step with the points.
                InitVertexBuffer();
            }
        }
        #endregion

        #region Constructor

        public Tree3d(Device device) : base(device) { }
        #endregion

        #region Buffer

        public override void InitVertexBuffer()
        {
            // The old buffer and subsets are dropped before the empty check, so a null or empty
            // polyline also removes what was drawn before.
            if (_vertexBuffer != null) _vertexBuffer.Dispose();
            _vertexBuffer = null;
            _subSets.Clear();

            if ((_polyLine == null) || (_polyLine.Length == 0)) return;

            List<CustomVertex.PositionNormalTextured> v = new List<CustomVertex.PositionNormalTextured>();

            for (int i = 0; i < _polyLine.Length; i++)
            {
                Point p = _polyLine[i];
                // The normal points up (0,1,0) for lighting. Texture coordinates are zeros.
                CustomVertex.PositionNormalTextured vertex = new CustomVertex.PositionNormalTextured(
                    p.FloatX, _height / 2f, p.FloatY, 0, 1, 0, 0, 0);
                v.Add(vertex);
            }

            LockSubSet(v.Count);

            CreateVertexBuffer(v);
        }
        #endregion

        #region Rendering

        public override void Draw()
        {
            if (!_visible) return;
            if (_polyLine == null) return;
            if (_vertexBuffer == null) return;

            _device.VertexFormat = _vertexFormats;
            _device.SetStreamSource(0, _vertexBuffer, 0);

            foreach (SubSet s in _subSets)
            {
                _device.Material = s.Material;
                _device.SetTexture(0, null);
                // A strip of N points has N - 1 segments. Each subset redraws the whole line with
                // its own material and no texture.
                _device.DrawPrimitives(PrimitiveType.LineStrip, 0, _numPoints - 1);
            }
        }
        #endregion
    }
}
