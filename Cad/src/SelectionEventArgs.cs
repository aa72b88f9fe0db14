/*
 * Carries a selection request to event handlers: whether a rectangle was dragged, its bounds and a
 * point. All three are fixed at construction and exposed read-only.
 */
using System;
using Geometry;

namespace Cad
{
    public class SelectionEventArgs : System.EventArgs
    {
        private bool                    _rectangleSelection;
        private Rectangle2D             _bounds;
        private Point2D                 _point;

        /// <summary>
        /// No argument is checked, so the bounds or the point may be null.
        /// </summary>
        public SelectionEventArgs(bool rs, Rectangle2D rect, Point2D p)
        {
            _rectangleSelection     = rs;
            _bounds                 = rect;
            _point                  = p;
        }
        public bool RectangleSelection
        {
            get { return _rectangleSelection; }
        }
        public Rectangle2D Bounds
        {
            get { return _bounds;}
        }
        public Point2D Point
        {
            get { return _point;}
        }
    }
}
