using Xunit;

namespace GatewaysEditor.Tests
{
    public class TextTests
    {
        [Fact]
        public void EvenLineBreakingAndJoiningKeepTheLines()
        {
            // the game font is loaded as the editor starts
            Assert.NotNull(Editor.Game);
            // One unit wider than "aaa bbb", so two words fit on a line and a third does not.
            float width = ContentStore.gamefont.MeasureString("aaa bbb").X + 1;
            Assert.Equal("aaa bbb\naaa bbb", TextMan.LineBreak("aaa bbb aaa bbb", width, true));
            // the spaces at a break are not kept at either line's end
            Assert.Equal("aaa\nbbb", TextMan.LineBreak("aaa  bbb", width, true));
            // a word wider than the line stays whole
            string word = new string('w', 40);
            Assert.Equal(word, TextMan.LineBreak(word, width, true));
            // No break is put before an overlong word that follows a short one.
            Assert.Equal("aaa " + word, TextMan.LineBreak("aaa " + word, width, true));

            // lines split apart join back with their breaks
            Assert.Equal("one two\nthree", TextMan.ArrayToNewLines(TextMan.NewLinesToArray("one two\nthree")));
        }
    }
}
