/*
 * Pairs an integer Key with string Value text; ToString returns Value, so item lists display the
 * text.
 */
using System.Windows.Forms;

namespace RaltaTra.pre
{
    internal class CmbObject
    {
        public int Key { get; set; }

        public CmbObject(int Key, string Value)
        {
            this.Key = Key;
            this.Value = Value;
        }

        public string Value { get; set; }

        public override string ToString()
        {
            return this.Value;
        }
    }
}
