/*
 * Checks ColorHelper.HexToColor. "#FF8000" gives r 1, g 128/255 to four places, b 0 and alpha 1.
 * An eight-digit form gives black, and non-hex digits throw FormatException.
 */
using System;
using Helpers;
using Xunit;

namespace Game.Tests
{
    public class ColorHelperTests
    {
        [Fact]
        public void HexToColorReadsHashRrggbb()
        {
            var color = ColorHelper.HexToColor("#FF8000");
            Assert.Equal(1f, color.r);
            Assert.Equal(128f / 255, color.g, 4);
            Assert.Equal(0f, color.b);
            Assert.Equal(1f, color.a);
        }

        [Fact]
        public void HexToColorGivesBlackForAnotherFormAndThrowsOnNonHex()
        {
            var color = ColorHelper.HexToColor("#FF800080");
            Assert.Equal(0f, color.r + color.g + color.b);
            Assert.Throws<FormatException>(() => ColorHelper.HexToColor("#GG0000"));
        }
    }
}
