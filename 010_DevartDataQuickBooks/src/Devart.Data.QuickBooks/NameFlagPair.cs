/*
 * Immutable value pairing a text label with an on/off flag, both set only by the constructor.
 */
namespace Devart.Data.QuickBooks
{
    using Devart.Connectivity;

    internal struct NameFlagPair
    {
        public readonly string Label;
        public readonly bool Enabled;
        internal NameFlagPair(string label, bool enabled)
        {
            this.Label = label;
            this.Enabled = enabled;
        }
    }
}
