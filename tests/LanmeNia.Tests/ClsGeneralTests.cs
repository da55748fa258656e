/*
 * Exercises the ClsGeneral helpers through their returned values: date and number checks, amount
 * decoding against a lookup table, data-row reads, SQL text building, reversible encodings, file
 * logging, text layout, mail sending and ID generation. Each fact builds its own inputs, so none
 * depends on another's state. The mail facts start a receiver on the loopback address, send
 * through it and then inspect what arrived. One fact uses netDumbster; the other uses a small
 * hand-written sink for a message with an attachment.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using netDumbster.smtp;
using Xunit;

public class ClsGeneralTests
{
    [Fact]
    public void DatesAreCheckedMonthDayYearOnTheConfiguredSeparator()
    {
        // Only month/day/year passes IsValidDate here, so day-first 31/12/2020 fails, while
        // IsDateValid accepts the year-first form.
        Assert.True(ClsGeneral.IsValidDate("12/31/2020"));
        Assert.False(ClsGeneral.IsValidDate("31/12/2020"));
        Assert.True(ClsGeneral.IsDateValid("2020-12-31"));
        Assert.False(ClsGeneral.IsDateValid("not a date"));
    }

    [Fact]
    public void NumbersAreCheckedAndFormattedToTwoDecimals()
    {
        Assert.True(ClsGeneral.IsNumeric("-12.50"));
        Assert.False(ClsGeneral.IsNumeric("12a"));
        // IsNonZeroNumeric is expected to accept only values above zero, so zero, a negative value
        // and the empty string all fail.
        Assert.True(ClsGeneral.IsNonZeroNumeric("0.01"));
        Assert.False(ClsGeneral.IsNonZeroNumeric("0"));
        Assert.False(ClsGeneral.IsNonZeroNumeric("-3"));
        Assert.False(ClsGeneral.IsNonZeroNumeric(""));
        // FormatDecimal trims and rounds to two places: 3.14159 gives 3.14, and 2.5 is padded to
        // 2.50.
        Assert.Equal("3.14", ClsGeneral.FormatDecimal(" 3.14159 "));
        Assert.Equal("2.50", ClsGeneral.FormatDecimal("2.5"));
    }

    [Fact]
    public void FormatamountDecodesTheSignedLastDigitWithTwoImpliedDecimals()
    {
        // The table maps the last character of an encoded amount to a digit, and rows of type
        // Amount_Format_Negative also mark the amount as negative.
        DataTable master = new DataTable();
        master.Columns.Add("Type");
        master.Columns.Add("TransmitCode");
        master.Columns.Add("Code");
        master.Rows.Add("Amount_Format", "{", "0");
        master.Rows.Add("Amount_Format", "E", "5");
        master.Rows.Add("Amount_Format_Negative", "N", "5");

        // Worked case: in 1234E, E maps to 5, giving 12345, which is 123.45 with two implied
        // decimals. True adds "$ " after the label, while false leaves only the space. N makes the
        // value negative, a lone { maps to 0 with no decimals, and empty input gives empty text.
        Assert.Equal("Paid $ 123.45", ClsGeneral.Formatamount("1234E", "Paid", master, true));
        Assert.Equal("Due  -123.45", ClsGeneral.Formatamount("1234N", "Due", master, false));
        Assert.Equal("Paid $ 0", ClsGeneral.Formatamount("{", "Paid", master, true));
        Assert.Equal("", ClsGeneral.Formatamount("", "Paid", master, true));
    }

    [Fact]
    public void DataFieldsAreTrimmedAndEmptyForNullBlankOrNoRows()
    {
        DataTable users = new DataTable();
        users.Columns.Add("UserID", typeof(int));
        users.Columns.Add("UserName");
        users.Rows.Add(1, "  ann  ");
        users.Rows.Add(2, DBNull.Value);

        // A DBNull cell, a filter with no match and a cleared table all give the empty string
        // instead of throwing.
        Assert.Equal("ann", ClsGeneral.GetDataField(users, "UserName", 0));
        Assert.Equal("", ClsGeneral.GetDataField(users, "UserName", 1));
        Assert.Equal("ann", ClsGeneral.SearchDataField(users, "UserName", "UserID = 1"));
        Assert.Equal("", ClsGeneral.SearchDataField(users, "UserName", "UserID = 2"));
        Assert.Equal("", ClsGeneral.SearchDataField(users, "UserName", "UserID = 3"));

        users.Clear();
        Assert.Equal("", ClsGeneral.GetDataField(users, "UserName", 0));
        Assert.Equal("", ClsGeneral.SearchDataField(users, "UserName", "UserID = 1"));
    }

    [Fact]
    public void SqlTextIsBuiltFromFieldValueIsNumericTriples()
    {
        // Each field is passed as a name, a value and a string flag for numeric. Non-numeric
        // values are quoted with their single quotes doubled, so O'Brien becomes 'O''Brien', and
        // numeric values go in bare.
        Assert.Equal("Insert into mUser (UserName,Age) values('O''Brien',30)",
            ClsGeneral.ReturnInsertQuery("mUser", "UserName", "O'Brien", "false", "Age", "30", "True"));
        Assert.Equal("Update mUser with (rowlock) Set UserName = 'O''Brien',Age = 30 Where (UserID = 5)",
            ClsGeneral.ReturnUpdateQuery("mUser", "(UserID = 5)", "UserName", "O'Brien", "false", "Age", "30", "true"));
        // In DropDownList mode the field whose value is 0 is left out, and the remaining fields
        // are joined with AND behind the alias. In ListBox mode a numeric list goes in with IN,
        // and a blank value drops its field.
        Assert.Equal("mU.City = 'O''Fallon' AND mU.Age = 30 ",
            ClsGeneral.GetQuery("DropDownList", "mU.", "AND", "StateID", "0", "true", "City", "O'Fallon", "false", "Age", "30", "true"));
        Assert.Equal("mU.StateID IN (1,2) ",
            ClsGeneral.GetQuery("ListBox", "mU.", "OR", "StateID", "(1,2)", "true", "CityID", " ", "true"));
    }

    [Fact]
    public void UserQueriesAreChosenByNameWithANumericUserId()
    {
        // Each known name maps to a fixed WHERE clause with the user ID spliced in. A non-numeric
        // ID such as 1 or 1=1 is expected to come out as 0, and an unknown name yields an empty
        // string.
        Assert.Equal(" Where mU.UserName <> 'admin' and mUS.FlagActive = 1  And mU.UserID IN (select distinct frmUserId from tUsertransactions with (nolock) where transtypeID = 9 and ToUserID = 42 and frmUserID not in (0,42)) ",
            ClsGeneral.GetUserQuery("Who Saw Me", "42"));
        Assert.EndsWith("where transtypeID = 8 and frmUserID = 0 )", ClsGeneral.GetUserQuery("msgsent", "1 or 1=1"));
        Assert.Equal("", ClsGeneral.GetUserQuery("nobody", "42"));
    }

    [Fact]
    public void EncryptionsRoundTrip()
    {
        // Encrypt is expected to return comma-separated integers and to round-trip non-ASCII text,
        // while input with no comma decrypts to empty.
        string cipher = ClsGeneral.Encrypt("pässword 1");
        Assert.Matches("^[0-9]+(,[0-9]+)+$", cipher);
        Assert.Equal("pässword 1", ClsGeneral.Decrypt(cipher));
        Assert.Equal("", ClsGeneral.Decrypt("no commas"));

        string encoded = ClsGeneral.EncodePassword("secret");
        Assert.NotEqual("secret", encoded);
        Assert.Equal("secret", ClsGeneral.DecodePassword(encoded));
        // A single space is returned unchanged.
        Assert.Equal(" ", ClsGeneral.EncodePassword(" "));

        // Worked case: each letter moves five places forward, so a becomes f, b becomes g and c
        // becomes h; decryption moves them back, and null decrypts to empty.
        Assert.Equal("fgh", ClsGeneral.Encrypt_NotUsed("abc"));
        Assert.Equal("abc", ClsGeneral.Decrypt_NotUsed("fgh"));
        Assert.Equal("", ClsGeneral.Decrypt_NotUsed(null));
    }

    [Fact]
    public void FilesAreAppendedAndRead()
    {
        // A new directory name on each run; WriteFile is expected to create the directory itself.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        ClsGeneral.WriteFile(dir, "log.txt", "first");
        ClsGeneral.WriteFile(dir, "log.txt", "second");
        string log = ClsGeneral.ReadFile(dir + "\\" + "log.txt");
        Assert.True(Directory.Exists(dir));
        // Each call appends one block: the text, " | ", more text, then a dashed line and a blank
        // line. Two calls therefore leave two blocks, in call order.
        Assert.Matches("^first \\| .+\r?\n-+\r\n\r?\nsecond \\| .+\r?\n-+\r\n\r?\n$", log);

        string file = Path.Combine(dir, "fields.txt");
        File.WriteAllText(file, "Name: ann\nServer: Mail.Example\nServer: other\n");
        // The key is matched regardless of case, and only the first matching line counts. The rest
        // of that line comes back upper-cased with its leading space, and a missing key or missing
        // file gives empty text.
        Assert.Equal(" MAIL.EXAMPLE", ClsGeneral.ReadFile(file, "server:"));
        Assert.Equal("", ClsGeneral.ReadFile(file, "port:"));
        Assert.Equal("", ClsGeneral.ReadFile(Path.Combine(dir, "missing.txt"), "server:"));
    }

    [Fact]
    public void TextIsWrappedJoinedAndPadded()
    {
        // With true, <br> becomes a CRLF break; with false, the existing CRLF is replaced by the
        // separator, so the text joins into one line.
        Assert.Equal("aaaa bbbb \r\ncccc", ClsGeneral.InsertNewLine(10, "aaaa bbbb<br>cccc", " ", true));
        Assert.Equal("aaaa bbbb cccc", ClsGeneral.InsertNewLine(10, "aaaa bbbb\r\ncccc", " ", false));
        // Pads on the left to the given width, and an input longer than the width comes back
        // uncut.
        Assert.Equal("00042", ClsGeneral.AddStringToLeft("42", 5, "0"));
        Assert.Equal("123456", ClsGeneral.AddStringToLeft("123456", 5, "0"));
    }

    [Fact]
    public void MailReachesEveryRecipientAndLeavesOutMissingAttachments()
    {
        using (SimpleSmtpServer server = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build())
        {
            string port = server.Configuration.Port.ToString();
            // Recipients are split on semicolons. The last argument names a file that does not
            // exist, and the send is still expected to succeed without it.
            Assert.True(ClsGeneral.SendMyMail("a@example.com;b@example.com", "me@example.com", "Report", "bcc@example.com", "cc@example.com",
                "<b>Hi</b>", true, "pwd", "127.0.0.1", port, "false", "/no/such/file.txt"));

            SmtpMessage mail = server.ReceivedEmail.Single();
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, mail.ToAddresses.Select(a => a.Address));
            Assert.Equal("cc@example.com", mail.CcAddresses.Single().Address);
            Assert.Equal("bcc@example.com", mail.BccAddresses.Single().Address);
            // The Bcc address gets the message but must not appear as a header.
            Assert.Null(mail.Headers["Bcc"]);
            Assert.Contains("Content-Type: text/html", mail.Data);
            Assert.Equal("<b>Hi</b>", mail.MessageParts.Single().BodyData.Trim());

            // With "true" in that argument slot, the send is expected to throw against this
            // server.
            Assert.ThrowsAny<Exception>(() => ClsGeneral.SendMyMail("a@example.com", "me@example.com", "Report", "", "", "Hi", false, "pwd", "127.0.0.1", port, "true"));
        }
    }

    [Fact]
    public void MailCarriesExistingAttachments()
    {
        string attachment = Path.GetTempFileName();
        File.WriteAllText(attachment, "report");
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint below.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            // The sink runs on another thread because AcceptTcpClient blocks until SendMyMail
            // connects. Result then waits until the sink has seen QUIT.
            Task<string> received = Task.Run(() => ReceiveOneMessage(listener));
            Assert.True(ClsGeneral.SendMyMail("a@example.com", "me@example.com", "Report", "", "", "Hi", false, "pwd", "127.0.0.1",
                ((IPEndPoint)listener.LocalEndpoint).Port.ToString(), "false", attachment));

            // The attachment's file name may appear with or without quotes, and its content must
            // appear as base64.
            Assert.Matches("filename=\"?" + Path.GetFileName(attachment), received.Result);
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("report")), received.Result);
        }
        finally
        {
            // Stopping the listener in finally frees the port even when an assertion fails.
            listener.Stop();
        }
    }

    // netDumbster 3.1.1 drops the connection under Mono on any message with an attachment (it reads
    // AttachmentBase.ContentId, which Mono leaves null), so attachments go to this plain SMTP sink.
    private static string ReceiveOneMessage(TcpListener listener)
    {
        using (TcpClient client = listener.AcceptTcpClient())
        using (StreamReader reader = new StreamReader(client.GetStream()))
        using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
        {
            StringBuilder data = new StringBuilder();
            writer.WriteLine("220 ready");
            // Every command gets 250 except DATA, which gets 354 and then collects lines up to the
            // lone dot. The 250 written after that inner loop answers the end of the message.
            for (string line = reader.ReadLine(); line != null && line != "QUIT"; line = reader.ReadLine())
            {
                if (line == "DATA")
                {
                    writer.WriteLine("354 send");
                    for (line = reader.ReadLine(); line != null && line != "."; line = reader.ReadLine())
                    {
                        data.AppendLine(line);
                    }
                }
                writer.WriteLine("250 OK");
            }
            writer.WriteLine("221 bye");
            // Only the DATA lines are returned, headers and body together.
            return data.ToString();
        }
    }

    [Fact]
    public void UniqueIdsDiffer()
    {
        Assert.NotEqual(ClsGeneral.GenerateUniqueIntegerID(), ClsGeneral.GenerateUniqueIntegerID());
        Assert.NotEqual(ClsGeneral.GenerateUniqueStringId(), ClsGeneral.GenerateUniqueStringId());
    }
}
