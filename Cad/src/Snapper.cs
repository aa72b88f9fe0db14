/*
 * Holds a named snap position with a capture range that starts at 5 and can be changed later; the
 * position and name are fixed at construction.
 */
using System;
using Geometry;

namespace Cad
{
    public class Snapper
    {
        private Point2D             _position;
        private string              _name;
        private int                 _range;

        public Snapper(Point2D position, string name)
        {
            _position   = position;
            _name       = name;
            _range      = 5;
        }
        public Point2D Position
        {
            get { return _position; }
        }
        public string Name
        {
            get { return _name; }
        }
        public int Range
        {
            get { return _range; }
            set { _range = value; }
        }
    }
}
