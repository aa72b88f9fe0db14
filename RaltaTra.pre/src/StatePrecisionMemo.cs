/*
 * Pairs a name with a true/false flag in two public fields, with no validation.
 */
using System.Windows.Forms;



namespace RaltaTra.pre

{
    public class StatePrecisionMemo

    {

        public string Name;

        public bool Effective;

    }

}
