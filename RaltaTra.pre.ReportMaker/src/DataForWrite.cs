/*
 * Plain data holders for drawing: positioned text lines, text laid out in a rectangle with a
 * StringFormat, and tables combining line positions with both text kinds. All three derive from
 * WriteGroup, which adds only the IsOuttoEnd flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RaltaTra.pre.ReportMaker
{
    public class WriteLineText : WriteGroup
    {
        public string        text              { get; set; }
        public bool          IsContentsText    { get; set; }
        public Tuple<string, float>font            { get; set; }
        public StringPoint stringPoint        { get; set; }
        public PointF        pos               { get; set; }

        /// <summary>
        /// Leaves every property at its default, so text, font, stringPoint and the other reference
        /// members stay null until the caller sets them.
        /// </summary>
        public WriteLineText() { }
    }
    public class WriteBoxArrangementText : WriteGroup
    {
        public string       text    { get; set; }
        public Tuple<string, float>font    { get; set; }
        public RectangleF rect    { get; set; }
        public StringFormat format  { get; set; }

        public WriteBoxArrangementText(){ }
    }
    public class WriteTable
        : WriteGroup
    {
        public int                                StartColNo         { get; set; }
        public List<float>                        ColLinePos         { get; set; }
        public List<float>                        RowLinePos         { get; set; }
        public List<Tuple<bool,int,int,int>>      Lines              { get; set; }
        public List<WriteLineText>                text               { get; set; }
        public List<WriteBoxArrangementText>      ba_text            { get; set; }

        /// <summary>
        /// Creates every list empty so callers can add to them at once; IsOuttoEnd = false repeats
        /// what the base constructor already sets.
        /// </summary>
        public WriteTable()
        {
            IsOuttoEnd     = false;
            StartColNo    = 0;

            ColLinePos  = new List<float>();
            RowLinePos  = new List<float>();
            Lines       = new List<Tuple<bool, int, int, int>>();
            text        = new List<WriteLineText>();
            ba_text     = new List<WriteBoxArrangementText>();
        }
    }
    public class WriteGroup
    {
        /// <summary>
        /// A public field, not a property, inherited by every write type here.
        /// </summary>
        public bool    IsOuttoEnd;

        public WriteGroup()
        {
            IsOuttoEnd = false;
        }
    }
}
