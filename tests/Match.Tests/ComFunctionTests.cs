/*
 * Checks that IsNumber needs a digit after a minus sign, and that createRepeatString puts the
 * separator only between copies.
 */
using Xunit;

namespace Match.Tests
{
    /// <summary>
    /// ComFunction的数字检查和重复字符串
    /// </summary>
    public class ComFunctionTests
    {
        [Fact]
        public void IsNumberNeedsADigitAfterTheSign()
        {
            Assert.True(ComFunction.IsNumber("-12"));
            Assert.False(ComFunction.IsNumber("-"));
        }

        [Fact]
        public void RepeatStringDropsTheWholeLastSeparator()
        {
            Assert.Equal("A, A", ComFunction.createRepeatString("A", 2, ", "));
        }
    }
}
