/*
 * Holds a numbered, named entry with two independent boolean flags: Effective and Setting.
 */
using System.Windows.Forms;


namespace RaltaTra.pre
{
    public class CheckElem
    {
        public int No { get; set; }

        public string Name { get; set; }

        public bool Effective { get; set; }

        public bool Setting { get; set; }
    }
}
