/*
 * Draws a 2D overlay on the 3D scene: adapter name, device-creation mode and frame rate in the
 * top-left corner, plus optional caller-supplied lines below them. Draw is meant to run once per
 * frame. Each call counts a frame, and once more than a second of wall-clock ticks has passed it
 * turns the count into frames per second and restarts the window. All text of one call goes
 * through a single sprite batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace MobileRobot
{
    /// <summary> Overlay text for 3d </summary>
    public class Info3d: Component
    {
        #region Fields

        private Device _device;
        private PresentParameters _presentParameters;

        private Microsoft.DirectX.Direct3D.Font _font;
        private Microsoft.DirectX.Direct3D.Font _fontLines;
        private Sprite _textSprite;

        /// <summary>
        /// Frames counted since _lastTime. Reset to 0 whenever a new rate is computed.
        /// </summary>
        private int _frame = 0;
        private long _lastTime;
        /// <summary>
        /// Stays 0 until the first full second has passed, so the first frames show "0.0 fps".
        /// </summary>
        private double _frameRate;

        private Color _color;

        private String _adapterInfo;
        private String _performanceInfo;

        /// <summary>
        /// Owned here, but callers fill it through Lines. It is read on every Draw and shown only
        /// while _linesShow is true.
        /// </summary>
        private List<String> _lines;
        private Color _linesColor;
        private bool _linesShow;
        #endregion

        #region Properties

        /// <summary> Text in the left - top corner </summary>
        public List<String> Lines
        {
            get { return _lines; }
        }

        /// <summary> Color of the left - top text </summary>
        public Color LinesColor
        {
            get { return _linesColor; }
            set { _linesColor = value; }
        }

        /// <summary> Indicates to show the text in the left - upper corner </summary>
        public bool LinesShow
        {
            get { return _linesShow; }
            set { _linesShow = value; }
        }
        #endregion

        #region Constructor

        public Info3d(Device device, PresentParameters presentParameters, int mode)
        {
            _device = device;
            _presentParameters = presentParameters;

            _textSprite = new Sprite(_device);

            System.Drawing.Font font = new System.Drawing.Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
            _font = new Microsoft.DirectX.Direct3D.Font(_device, font);
            font.Dispose();

            font = new System.Drawing.Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
            _fontLines = new Microsoft.DirectX.Direct3D.Font(_device, font);
            font.Dispose();

            _linesShow = false;
            _lines = new List<string>();

            _frame = 0;
            _lastTime = DateTime.Now.Ticks;

            // Alpha 150 of 255 keeps the status text partly see-through.
            _color = Color.FromArgb(150, Color.Yellow);
            _linesColor = Color.FromArgb(150, Color.Orange);

            // Always reads the first adapter's description.
            _adapterInfo = Manager.Adapters[0].Information.Description;

            // mode comes from the device-creation attempts (1, 2 or 3). Any other value leaves
            // _performanceInfo unset.
            if (mode == 1) _performanceInfo = "Hardware, HardwareVertexProcessing";
            if (mode == 2) _performanceInfo = "Hardware, SoftwareVertexProcessing";
            if (mode == 3) _performanceInfo = "Software, SoftwareVertexProcessing";
        }
        #endregion

        #region Draw

        public void Draw()
        {
            _frame++;

            long current = DateTime.Now.Ticks;
            long delta = current - _lastTime;

            if (delta > TimeSpan.TicksPerSecond)
            {
                // Ticks are 100 ns. For example, 45 frames over 15,000,000 ticks (1.5 s) gives 45
                // / 15e6 * 1e7 = 30 fps.
                _frameRate = ((double)_frame / delta) * TimeSpan.TicksPerSecond;

                _lastTime = current;
                _frame = 0;
            }

            // AlphaBlend makes the alpha in the text colors take effect. Begin and End bracket all
            // text drawn in this call.
            _textSprite.Begin(SpriteFlags.SortTexture | SpriteFlags.AlphaBlend);
            _font.DrawText(_textSprite, _adapterInfo, 5, 2, _color);
            _font.DrawText(_textSprite, _performanceInfo, 5, 14, _color);
            _font.DrawText(_textSprite, _frameRate.ToString("F1") + " fps", 5, 26, _color);

            if (_linesShow)
            {
                for (int i = 0; i < _lines.Count; i++)
                {
                    // Rows start at y = 50, below the status rows at 2, 14 and 26, and step 18
                    // pixels apart. Two lines land at 50 and 68.
                    _fontLines.DrawText(_textSprite, _lines[i], 5, i * 18 + 50, _linesColor);
                }
            }

            _textSprite.End();
        }
        #endregion
    }
}
