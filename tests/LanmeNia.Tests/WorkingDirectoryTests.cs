/*
 * Runs each test with a fresh temp directory as the working directory, set in the constructor and
 * restored in Dispose, so the settings file starts absent. The WorkingDirectory collection keeps
 * xUnit from running these tests in parallel with each other, because the current directory is
 * shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanmeNia;
using Xunit;

// These tests read C:\BelmeRix\advrxconfig.txt, relative to the working directory under Mono on Linux.
[Collection("WorkingDirectory")]
public class WorkingDirectoryTests : IDisposable
{
    private const string SettingsFile = "C:\\BelmeRix\\advrxconfig.txt";
    private readonly string previousDirectory = Environment.CurrentDirectory;

    public WorkingDirectoryTests()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.CurrentDirectory = dir;
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = previousDirectory;
    }

    private static string[] ShownSettings()
    {
        using (frmBelmeRixService form = new frmBelmeRixService())
        {
            // Showing the form raises Load, which fills the list box before it is read.
            form.Show();
            string[] shown = form.Controls.OfType<ListBox>().Single().Items.Cast<object>().Select(o => o.ToString()).ToArray();
            form.Close();
            return shown;
        }
    }

    [Fact]
    public void MainWindowListsTheSettingsItRead()
    {
        File.WriteAllText(SettingsFile, "SmtpServer|#|localhost\nno separator here\nSmtpPort|#|25\n");
        // Keys come back upper-cased and the line without a separator is skipped; the list is
        // sorted because the test does not depend on its order.
        Assert.Equal(new[] { "SMTPPORT = 25", "SMTPSERVER = localhost" }, ShownSettings().OrderBy(s => s));

        File.Delete(SettingsFile);
        Assert.Equal(new[] { "C:\\BelmeRix\\advrxconfig.txt was not found or holds no setting." }, ShownSettings());
    }

    [Fact]
    public void ConfigReadFileUpperCasesKeysTrimsValuesAndSkipsBadLines()
    {
        Assert.False(ClsConfig.ConfigReadFile());

        // Keys and values are trimmed and keys upper-cased. A blank value or empty key drops its
        // line, leaving two entries.
        File.WriteAllText(SettingsFile, " mailFrom |#|  a@b.c  \nplain line\nEmpty|#|   \n|#|novalue\nport|#|25\n");
        Assert.True(ClsConfig.ConfigReadFile());
        Assert.Equal(2, ClsConfig.ConfigList.Count);
        Assert.Equal("a@b.c", ClsConfig.ConfigList["MAILFROM"]);
        Assert.Equal("25", ClsConfig.ConfigList["PORT"]);

        // Keys differing only in case collapse to one entry, and the later line wins.
        File.WriteAllText(SettingsFile, "port|#|25\nPort|#|26\n");
        Assert.True(ClsConfig.ConfigReadFile());
        Assert.Equal("26", ClsConfig.ConfigList["PORT"]);

        File.WriteAllText(SettingsFile, "only text\n");
        Assert.False(ClsConfig.ConfigReadFile());
    }
}
