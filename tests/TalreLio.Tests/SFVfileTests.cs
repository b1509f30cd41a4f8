/*
 * Tests checksum file parsing, found and integrity percentages, verification against real files,
 * and the form's two linked lists. Each test gets a fresh random temp folder holding a.txt, and
 * the folder is deleted afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using TalreLio;
using TalreLio.Classes;
using Xunit;

public class SFVfileTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public SFVfileTests()
    {
        Directory.CreateDirectory(Path.Combine(folder, "sub"));
        File.WriteAllText(Path.Combine(folder, "a.txt"), "hello\n");
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    private string Write(string name, params string[] lines)
    {
        var path = Path.Combine(folder, name);
        File.WriteAllLines(path, lines);
        return path;
    }

    [Fact]
    public void SfvSkipsCommentsAndShortLinesAndCountsFoundFiles()
    {
        // The comment line and "x 1" are dropped, but "m 12345678" is kept, so one of the three
        // entries exists on disk and the result rounds down to 33%.
        var sfv = new SFVfile(Write("a.sfv", "; comment", "x 1", "a.txt 363A3020", "missing.txt 12345678", "m 12345678"), "");
        Assert.Equal(new[] { "a.txt", "missing.txt", "m" }, sfv.SubFiles.Select(s => s.FileName));
        Assert.Equal("33%", sfv.PercentFound);
        var empty = new SFVfile(Write("c.sfv", "; only a comment"), "");
        // A file with no entries gives 0% rather than failing on a zero count.
        Assert.Equal("0%", empty.PercentFound);
        Assert.Equal(0, empty.PercentIntegrity);
    }

    [Fact]
    public void UpperCaseMd5ExtensionReadsMd5Lines()
    {
        // MD5 lines put the hash first, then two spaces, then the name.
        var sfv = new SFVfile(Write("x.MD5", "b1946ac92492d2347c6235b4d2611184  a.txt"), "");
        Assert.True(sfv.IsMd5);
        Assert.Equal("a.txt", sfv.SubFiles[0].FileName);
        Assert.Equal("b1946ac92492d2347c6235b4d2611184", sfv.SubFiles[0].Hash);
        Assert.True(sfv.SubFiles[0].Exists);
    }

    [Fact]
    public void MainFormListsChecksumFilesOfSubfoldersAndShowsEntriesOfSelected()
    {
        Write(Path.Combine("sub", "b.sfv"), "b.txt 12345678");
        var form = new MainForm(new[] { folder });
        form.Show();
        // Controls keeps the order of the constructor's AddRange, so index 0 is the entry list and
        // index 1 is the checksum file list.
        var lists = form.Controls.OfType<ObjectListView>().ToList();
        Assert.Equal(Path.DirectorySeparatorChar + "sub\\b.sfv", lists[1].Items.Cast<ListViewItem>().Single().Text);
        // Selecting a row fires SelectedIndexChanged, which fills the entry list at once.
        lists[1].Items[0].Selected = true;
        Assert.Equal("b.txt", lists[0].Items.Cast<ListViewItem>().Single().Text);
    }

    [Theory]
    [InlineData("a.sfv", "a.txt 363A3020", "b.txt 363A3020", "363A3020")]
    [InlineData("a.md5", "b1946ac92492d2347c6235b4d2611184  a.txt", "b1946ac92492d2347c6235b4d2611184  b.txt", "B1946AC92492D2347C6235B4D2611184")]
    public void VerifyGivesIntegrityOfIntactAndAlteredFiles(string name, string intact, string altered, string hash)
    {
        // b.txt differs from a.txt, yet both entries expect the same hash, so exactly one of the
        // two matches and the result is 50%.
        File.WriteAllText(Path.Combine(folder, "b.txt"), "altered\n");
        var sfv = new SFVfile(Write(name, intact, altered), "");
        sfv.Verify(() => { });
        Assert.Equal(50, sfv.PercentIntegrity);
        Assert.Equal(hash, sfv.SubFiles[0].FileHash);
        Assert.Equal(100, sfv.SubFiles[1].Progress);
    }

    [Fact]
    public void VerifyHashesEmptyFilesAndSkipsMissingOnes()
    {
        File.WriteAllText(Path.Combine(folder, "e.txt"), "");
        var sfv = new SFVfile(Write("e.sfv", "e.txt 00000000", "missing.txt 00000000"), "");
        sfv.Verify(() => { });
        Assert.Equal(1, sfv.Verified);
        // The empty file still gets a hash and counts as verified, while the missing file keeps an
        // empty FileHash and is skipped.
        Assert.Equal(new[] { "00000000", "" }, sfv.SubFiles.Select(s => s.FileHash));
    }
}
