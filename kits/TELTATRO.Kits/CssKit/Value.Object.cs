using System;

namespace TELTATRO.CssKit
{
    public partial class Value
    {
        /// <summary>
        /// The value a property holds (its text parsed; a keyword or nothing for other text).
        /// </summary>
        public Value(object value)
        {
            var parsed = Parse(Convert.ToString(value));
            NumberValue = parsed?.NumberValue ?? 0;
            Unit = parsed?.Unit ?? Unit.NoUnit;
            Token = parsed?.Token;
        }
    }
}
