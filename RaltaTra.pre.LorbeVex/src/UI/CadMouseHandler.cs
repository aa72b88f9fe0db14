using System.Drawing;
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// Mouse handler of the CadView input path; CadView calls OnEnd on the old handler and OnBegin
    /// on the new one when MouseHandler changes.
    /// </summary>
    public abstract class CadMouseHandler
    {
        public virtual void OnBegin(CadView view)
        {
        }

        public virtual void OnEnd(CadView view)
        {
        }

        public virtual void OnClick(Point p, CadView view)
        {
        }

        public virtual void Draw(Graphics g, CadView view)
        {
        }

        public abstract Control HintPanel
        {
            get;
        }
    }
}
