/*
 * Defines two read-only event argument types. One announces a chosen CadTool with an optional path
 * and two indices, which default to null, 0 and 0. The other reports a mode change as the previous
 * and current integer values.
 */
using System;

namespace Cad
{
    public class ToolSelectedEventArgs : System.EventArgs
    {
        private CadTool _glyphMaker;
        private string _path;
        private int _parentIndex;
        private int _index;

        public ToolSelectedEventArgs(CadTool g, string path = null, int p = 0,int i = 0)
        {
            _glyphMaker         = g;
            _path               = path;
            _parentIndex        = p;
            _index              = i;
        }
        public CadTool CadTool
        {
            get { return _glyphMaker; }
        }
        public string Path
        {
            get { return _path; }
        }
        public int ParentIndex
        {
            get { return _parentIndex; }
        }
        public int Index
        {
            get { return _index; }
        }
    }
    public class ModeChangedEventArgs : System.EventArgs
    {
        int _modeBefore;
        int _modeCurrent;

        /// <summary>
        /// mode1 is stored as the previous mode and mode2 as the current one.
        /// </summary>
        public ModeChangedEventArgs(int mode1, int mode2)
        {
            _modeBefore     = mode1;
            _modeCurrent    = mode2;
        }
        public int ModeBefore
        {
            get { return _modeBefore;  }
        }
        public int ModeNow
        {
            get { return _modeCurrent; }
        }
    }
}
