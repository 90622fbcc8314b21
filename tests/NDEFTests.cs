/*
 * Runs the program and the reader class against a temporary card file named by RFID_CARD, which
 * starts with only a UID line, and checks output, return codes and reader state.
 */
using System;
using System.IO;
using NDEFDeo;
using Xunit;

// One class, so that the tests, which set RFID_CARD for the whole process, run one at a time
public class NDEFTests
{
    static string Card()
    {
        string f = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        File.WriteAllText(f, "04A1B2C3\n");
        Environment.SetEnvironmentVariable("RFID_CARD", f);
        return f;
    }

    [Fact]
    public void WriteThenReadRecords()
    {
        Card();
        StringWriter Out = new StringWriter();
        Console.SetOut(Out);
        // Both runs write to the same captured output, so the card number line appears once per
        // run, before that run's result.
        Assert.Equal(0, Program.Main(new[] { "write", "3", "example.com", "1", "münchen.de" }));
        Assert.Equal(0, Program.Main(new[] { "read" }));
        string No = "Card NO: 04A1B2C3\n";
        Assert.Equal(No + "Written\n" + No + "3 example.com\n1 münchen.de\n", Out.ToString());
    }

    [Fact]
    public void NoCardThenNoReader()
    {
        YOWORFIDNDEF Reader = new YOWORFIDNDEF();
        string f = Card();
        Reader.GetRFIDReader();
        File.Delete(f);
        // The reader was found while the variable was set, but the card file is gone, so the card
        // lookup gives -3.
        Assert.Equal(-3, Reader.GetM1CardNo(0x52, new byte[10]));
        Environment.SetEnvironmentVariable("RFID_CARD", null);
        // With RFID_CARD cleared no reader is found, and ReaderOnPC reads false afterwards.
        Assert.Equal(-1, Reader.GetRFIDReader());
        Assert.False(Reader.ReaderOnPC);
    }
}
