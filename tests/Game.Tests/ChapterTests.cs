/*
 * Checks how Chapter reads and writes XML. A chapter parsed from a Chapter element and written
 * back with Save parses again to the same name, action and level names, in the same order. Level
 * elements without a Name attribute are left out of Levels.
 */
using System.Linq;
using System.Text;
using System.Xml;
using Xunit;

public class ChapterTests
{
    /// <summary>
    /// Finds the root element named Chapter and has a new Chapter parse it.
    /// </summary>
    static Chapter Parse(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        Chapter chapter = new Chapter();
        chapter.Parse(document.SelectSingleNode("Chapter"));
        return chapter;
    }

    [Fact]
    public void ASavedChapterIsReadBack()
    {
        Chapter chapter = Parse("<Chapter Name=\"Harbour\" Action=\"Show:Map\"><Level Name=\"Pier\"/><Level Name=\"Dock\"/></Chapter>");
        StringBuilder text = new StringBuilder();
        using (XmlWriter writer = XmlWriter.Create(text))
            chapter.Save(writer);

        Chapter read = Parse(text.ToString());

        Assert.Equal("Harbour", read.Name);
        Assert.Equal("Show:Map", read.ActionString);
        Assert.Equal(new[] { "Pier", "Dock" }, read.Levels.Select(l => l.Name));
    }

    [Fact]
    public void ALevelWithoutItsNameIsDropped()
    {
        Chapter chapter = Parse("<Chapter Name=\"Harbour\" Action=\"\"><Level Name=\"Pier\"/><Level/><Level Name=\"Dock\"/></Chapter>");

        Assert.Equal(new[] { "Pier", "Dock" }, chapter.Levels.Select(l => l.Name));
    }
}
