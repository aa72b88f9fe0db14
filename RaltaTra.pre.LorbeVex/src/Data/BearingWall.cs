/*
 * Abstract base for the bearing walls on a segment. It keeps the two reduction-grade selections,
 * the tarekabe and short-wall flags, and the validity rule built from the short-wall flags.
 * Subclasses supply the name, authorization, price, matching, and all the strength, rigidity and
 * ratio calculations. Both positioned constructors take the foundation grade from DocumentManager;
 * the parameterless one leaves it at 0. Drawing and printing do nothing at this level.
 */
using System;
using System.Drawing;
using Geometry;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 耐力壁（面材・筋かい）の基底クラス。
    /// Strength and rigidity come from the spec of the subclass; a short wall counts as nothing
    /// (Invalid) unless it is exempted by InvalidateShortWall, as the walls over an opening are.
    /// </summary>
    [Serializable]
    public abstract class BearingWall : SegmentData
    {
        private int _deteriorationGrade;     // 劣化低減係数選択値
        private int _foundationGrade;        // 基礎仕様等低減係数選択値
        private bool _isTarekabe;            // たれ壁・腰壁
        private bool _isShortWall;           // 連続長さが600mm未満
        /// <summary>
        /// Starts true, so a wall that is flagged short is invalid until this is set to false for
        /// it.
        /// </summary>
        private bool _invalidateShortWall = true;

        public BearingWall()
        {
        }

        public BearingWall(int story, PointF2D p1, PointF2D p2) : base(story, p1, p2)
        {
            // The document-wide grade is copied as an int when the wall is created. Later changes
            // to DocumentManager.FoundationGrade do not reach walls that already exist.
            _foundationGrade = DocumentManager.FoundationGrade;
        }

        public BearingWall(PointF2D p1, PointF2D p2) : base(p1, p2)
        {
            _foundationGrade = DocumentManager.FoundationGrade;
        }

        public abstract int Layer { get; set; }
        public abstract string WallName { get; }
        public abstract string Authorization { get; }
        public abstract int UnitPrice { get; }

        public abstract bool Match(BearingWall another);

        public abstract double ModifiedStrength(bool InvalidateExistingOnly = false);
        public abstract double ModifiedRigidity(bool InvalidateExistingOnly = false);
        public abstract double ModifiedRatio(bool InvalidateExistingOnly = false);
        public abstract double EffectiveRatio(bool InvalidateExistingOnly = false);
        public abstract double Strength(bool InvalidateExistingOnly = false);
        public abstract double Rigidity(bool InvalidateExistingOnly = false);
        public abstract double Ratio(bool InvalidateExistingOnly = false);

        public int DeteriorationGrade
        {
            get { return _deteriorationGrade; }
            set { _deteriorationGrade = value; }
        }

        public int FoundationGrade
        {
            get { return _foundationGrade; }
            set { _foundationGrade = value; }
        }

        public bool IsTarekabe
        {
            get { return _isTarekabe; }
            set { _isTarekabe = value; }
        }

        public bool IsShortWall
        {
            get { return _isShortWall; }
            set { _isShortWall = value; }
        }

        public bool InvalidateShortWall
        {
            get { return _invalidateShortWall; }
            set { _invalidateShortWall = value; }
        }

        /// <summary>
        /// 無効な壁：短い壁で、短い壁の無効化が外されていないもの
        /// </summary>
        public bool Invalid
        {
            // Short with the default setting gives invalid. Short with InvalidateShortWall false
            // gives valid. A wall that is not short is always valid.
            get { return _isShortWall && _invalidateShortWall; }
        }

        /// <summary>
        /// Both drawing overrides here are empty, so a subclass that draws must override them.
        /// </summary>
        public override void Print(Graphics g, double scale, int ox, int oy)
        {
        }

        public override void Draw(Graphics g, double scale, int ox, int oy, int key)
        {
        }
    }
}
