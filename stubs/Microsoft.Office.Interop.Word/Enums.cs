// A plain stand-in for Word's COM interop (Microsoft.Office.Interop.Word): the enumerations src/ uses.
namespace Microsoft.Office.Interop.Word
{
    public enum WdStatistic
    {
        wdStatisticCharacters,
        wdStatisticPages,
        wdStatisticParagraphs
    }

    public enum WdLineSpacing
    {
        wdLineSpaceExactly
    }
}
