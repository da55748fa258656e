/*
 * Static helpers used across the program: date and number checks, DataTable field lookups, amount
 * formatting driven by code tables, text builders for SQL statements and filters, three reversible
 * encoding pairs, file logging and reading, mail sending and random ID generation. The methods are
 * independent, with two exceptions: Encrypt and Decrypt share the static key and iv, and Decrypt
 * expects Encrypt's comma-separated byte text. EncodePassword and DecodePassword must derive their
 * key and IV identically. Several methods let parsing or indexing exceptions reach the caller,
 * while the Is... checks and WriteFile turn failures into false or silence.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Net.Mail;

public class ClsGeneral
{
    /// <summary>
    /// Shared by Encrypt and Decrypt: TripleDES takes a 16- or 24-byte key and an 8-byte IV, so
    /// these ASCII strings must keep those lengths, and changing either one makes earlier
    /// ciphertext unreadable.
    /// </summary>
    private static byte[] key = Encoding.ASCII.GetBytes("REPLACE_WITH_24_BYTE_KEY");
    private static byte[] iv = Encoding.ASCII.GetBytes("PLACE_IV");
    public static string LanmeNiaLog = "LanmeNia";

    /// <summary>
    /// Wraps IsValidateDate so any unexpected exception becomes false.
    /// </summary>
    public static bool IsDateValid(string MyDate)
    {

        try
        {
            return IsValidateDate(MyDate);
        }
        catch
        {
            return false;
        }
    }
    public static bool IsValidateDate(string MyDate)
    {
        DateTime dt = DateTime.MinValue;
        // TryParse follows the current culture, so a day-first string can fail under a month-first
        // culture; null simply gives false.
        if (DateTime.TryParse(MyDate, out dt))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the trimmed text of one cell, or empty text for a null or empty table, DBNull or
    /// whitespace; an out-of-range rowindex or unknown Field still throws.
    /// </summary>
    public  static string GetDataField(DataTable Dt, string Field, Int32 rowindex)
    {
        if (Dt != null && Dt.Rows.Count > 0)
        {
            if (Dt.Rows[rowindex][Field] == System.DBNull.Value)
            {
                return string.Empty;
            }
            else
            {
                if (!Dt.Rows[rowindex][Field].ToString().Trim().Equals(string.Empty))
                {
                    return Dt.Rows[rowindex][Field].ToString().Trim();
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        else
        {
            return string.Empty;
        }
    }

    public static string  SearchDataField(DataTable Dt, string Field, string critieria)
    {
        if (Dt != null && Dt.Rows.Count > 0)
	    {
            // Uses DataTable filter syntax, e.g. "UserID = 5"; only the first matching row is
            // read, and no match gives empty text.
            DataRow[] rows = Dt.Select(critieria);
             if (rows.Length > 0)
		        {
                        if (rows[0][Field] == System.DBNull.Value)
		                {
                             return string.Empty;
		                }
                        else
                        {
                         if (!rows[0][Field].ToString().Trim().Equals(string.Empty))
                         {
                             return rows[0][Field].ToString().Trim();
                         }
                         else
                         {
                             return string.Empty;
                         }
                        }
		       }
            else
            {
                return string.Empty;
            }
	    }
        else
	    {
         return string.Empty;
	    }
        
    }

    /// <summary>
    /// Turns a coded amount into display text. The last character is a sign code looked up in
    /// DtMaster rows of Type Amount_Format (positive) or Amount_Format_Negative, and the matching
    /// row's Code replaces it as the final digit. The last two digits become the decimal part, and
    /// the result is prefix, a space, the optional "$", a space and the decimal.
    /// </summary>
    public static string Formatamount(string str, string prefix, DataTable DtMaster, bool  ShowDollerSign)
    {
        string Dollersign = "";
        if (ShowDollerSign)
        {
            Dollersign = "$";
        }
        string sign = "";

        DataRow[] PosFlags = DtMaster.Select("Type ='Amount_Format'");
        DataRow[] NegFlags = DtMaster.Select("Type ='Amount_Format_Negative'");

        string flag = "";
        string posi = "";
        if (str.Length >= 2)
        {
            // Codes are matched against TransmitCode ignoring case and surrounding spaces;
            // positive rows are tried first, and an unmatched character is kept as it is.
            flag = str.Substring(str.Length - 1, 1);
            foreach (DataRow row in PosFlags)
            {
                if (row["TransmitCode"].ToString().Trim().ToUpper() == flag.Trim().ToUpper())
                {
                    flag = row["Code"].ToString();
                    sign = "+";
                    break;
                }
            }

            if (sign == "")
            {
                foreach (DataRow row in NegFlags)
                {
                    if (row["TransmitCode"].ToString().Trim().ToUpper() == flag.Trim().ToUpper())
                    {
                        sign = "-";
                        flag = row["Code"].ToString();
                        break;
                    }
                }
            }

            // Only a negative sign is carried into the number text.
            if (sign == "+")
            {
                sign = "";
            }

            // With a positive row of TransmitCode "E" and Code "5", "1234E" gives "123" + ".4" +
            // "5" = 123.45, so the text ends in "$ 123.45" when the sign is shown.
            posi = "." + str.Substring(str.Length - 2, 1);
            return prefix + " " + Dollersign + " " + Convert.ToDecimal(sign + str.Substring(0, str.Length - 2) + posi + flag);
        }
        else if (str.Length == 1)
        {
            // A single character is only a sign code: a mapped "E" becomes 5, with no decimal
            // shift.
            flag = str.Substring(str.Length - 1, 1);
            foreach (DataRow row in PosFlags)
            {
                if (row["TransmitCode"].ToString().Trim().ToUpper() == flag.Trim().ToUpper())
                {
                    flag = row["Code"].ToString();
                    sign = "+";
                    break;
                }
            }

            if (sign == "")
            {
                foreach (DataRow row in NegFlags)
                {
                    if (row["TransmitCode"].ToString().Trim().ToUpper() == flag.Trim().ToUpper())
                    {
                        sign = "-";
                        flag = row["Code"].ToString();
                        break;
                    }
                }
            }

            if (sign == "+")
            {
                sign = "";
            }

            return prefix + " " + Dollersign + " " + Convert.ToDecimal(sign + flag);
        }
        else
        {
            // An empty amount yields empty text rather than the prefix.
            if (str == "")
            {
                return "";
            }
            else
            {
                return prefix + Convert.ToDecimal(str);
            }
        }


    }

    /// <summary>
    /// Returns a WHERE clause over aliases mU and mUS for a named user list, or empty text for an
    /// unknown name. The name is trimmed, stripped of spaces and upper-cased, so "Who Saw Me"
    /// matches. Every clause drops the admin user and requires mUS.FlagActive = 1.
    /// </summary>
    public static string GetUserQuery(string QueryName, string ForUserID)
    {
        long userId;
        // Anything that is not a whole number becomes "0", so only a parsed long, never the raw
        // argument, is placed into the SQL text below.
        ForUserID = long.TryParse(ForUserID, out userId) ? userId.ToString() : "0";

        if (QueryName.Trim().Replace(" ", "").ToUpper() == "WHOSAWME")
        {
            // Selects senders of transtypeID 9 rows addressed to the user, excluding sender 0 and
            // the user; WHOMISAW is the reverse direction.
            return " Where mU.UserName <> 'admin' and mUS.FlagActive = 1  And mU.UserID IN (select distinct frmUserId from tUsertransactions with (nolock) where transtypeID = 9 and ToUserID = " + ForUserID + " and frmUserID not in (0," + ForUserID + ")) ";
        }
        else if (QueryName.Trim().Replace(" ", "").ToUpper() == "WHOMISAW")
        {
            return " Where mU.UserName <> 'admin' and mUS.FlagActive = 1  And mU.UserID IN ( select distinct ToUserId from tUsertransactions with (nolock) where transtypeID = 9 and frmUserID = " + ForUserID + " and ToUserID not in (" + ForUserID + ")) ";
        }
        else if (QueryName.Trim().Replace(" ", "").ToUpper() == "INTSENT")
        {
            // transtypeID 7 and 8 follow the same sent/received pattern without the extra
            // exclusions.
            return " Where mU.UserName <> 'admin' and mUS.FlagActive = 1  And mU.UserID IN ( select distinct ToUserId from tUsertransactions WITH(NOLOCK) where transtypeID = 7 and frmUserID = " + ForUserID + " )";
        }
        else if (QueryName.Trim().Replace(" ", "").ToUpper() == "INTRCVD")
        {
            return " Where mU.UserName <> 'admin' and mUS.FlagActive = 1  And mU.UserID IN ( select distinct frmUserID from tUsertransactions WITH(NOLOCK) where transtypeID = 7 and ToUserID = " + ForUserID + " )";
        }
        else if (QueryName.Trim().Replace(" ", "").ToUpper() == "MSGSENT")
        {
            return " Where mU.UserName <> 'admin' and mUS.FlagActive = 1  And mU.UserID IN ( select distinct ToUserId from tUsertransactions WITH(NOLOCK) where transtypeID = 8 and frmUserID = " + ForUserID + " )";
        }
        else if (QueryName.Trim().Replace(" ", "").ToUpper() == "MSGRCVD")
        {
            return " Where mU.UserName <> 'admin' and mUS.FlagActive = 1  And mU.UserID IN ( select distinct frmUserID from tUsertransactions WITH(NOLOCK) where transtypeID = 8 and ToUserID = " + ForUserID + " )";
        }
        else if (QueryName.Trim().Replace(" ", "").ToUpper() == "ONLINEUSERS")
        {
            return " Where mU.UserName <> 'admin' and mUS.FlagActive = 1  And mU.UserID IN ( select distinct UserID from monlineusers with(nolock) )";
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Shifts each character down five code points, undoing Encrypt_NotUsed: "fgh" becomes "abc";
    /// null gives empty text.
    /// </summary>
    public static string Decrypt_NotUsed(string dpwd)
    {
        string Ret = string.Empty;
        if (dpwd == null)
        {
            return string.Empty;
        }

        while (dpwd.Length > 0)
        {
            Ret = Ret + Convert.ToChar(Convert.ToInt32(Convert.ToChar(dpwd.Substring(0, 1))) - 5);
            dpwd = dpwd.Substring(1, dpwd.Length - 1);
        }
        return Ret;

    }

    /// <summary>
    /// Reverses Encrypt: parses the comma-separated decimal byte list, decrypts with the shared
    /// TripleDES key and iv, and decodes UTF-8. Text with no comma returns empty, and a part that
    /// is not a number from 0 to 255 makes Convert.ToByte throw.
    /// </summary>
    public static string Decrypt(string input)
    {

        String[] input_bytes = input.Split(',');

        if (input_bytes.Length <= 1)
        {
            return string.Empty;
        }
        byte[] cipherBytes = new byte[input_bytes.Length];
        Int64 index = 0;
        foreach (string number in input_bytes)
        {
            if (!number.Equals(string.Empty))
            {
                cipherBytes[index] = Convert.ToByte(number);
                index++;
            }

        }



        input = null;
        input_bytes = null;
        UTF8Encoding utf8encoder = new UTF8Encoding();
        TripleDESCryptoServiceProvider tdescsp = new TripleDESCryptoServiceProvider();
        ICryptoTransform icrypt = tdescsp.CreateDecryptor(key, iv);
        MemoryStream memstream = new MemoryStream();
        CryptoStream cryptostream = new CryptoStream(memstream, icrypt, CryptoStreamMode.Write);
        cryptostream.Write(cipherBytes, 0, cipherBytes.Length);
        // Completes the final block and strips its padding; bytes that do not decrypt to valid
        // padding throw a CryptographicException here.
        cryptostream.FlushFinalBlock();
        memstream.Position = 0;


        byte[] bytepassword = new byte[memstream.Length];

        memstream.Read(bytepassword, 0, Convert.ToInt32(memstream.Length));

        cryptostream.Close();

        return utf8encoder.GetString(bytepassword);

    }



    /// <summary>
    /// Encodes the text as UTF-8, encrypts it with the shared key and iv, and writes each cipher
    /// byte as a comma-separated decimal number: bytes {12, 200, 7} become "12,200,7". Because the
    /// IV is fixed, equal inputs give equal outputs.
    /// </summary>
    public static string Encrypt(string plainText)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] input = encoding.GetBytes(plainText);
        TripleDESCryptoServiceProvider descsp = new TripleDESCryptoServiceProvider();
        ICryptoTransform crypto = descsp.CreateEncryptor(key, iv);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, crypto, CryptoStreamMode.Write);
        cs.Write(input, 0, input.Length);
        cs.FlushFinalBlock();

        ms.Position = 0;
        byte[] result = new byte[ms.Length];
        ms.Read(result, 0, Convert.ToInt32(ms.Length));
        cs.Close();
        string pwd = "";
        foreach (byte b in result)
        {
            pwd += "," + b.ToString();
        }
        // Every byte added a leading comma, so dropping the first character removes the one before
        // the first byte.
        return pwd.Trim().Substring(1, pwd.Length - 1);

    }

    /// <summary>
    /// Appends the text with the current time and a dashed separator to a file, creating the folder
    /// first; every error is swallowed, so a failed write never reaches the caller.
    /// </summary>
    public static void WriteFile(string DirectoryPath, string FileName, string QueryText)
    {
        try
        {
            if (!Directory.Exists(DirectoryPath))
            {
                Directory.CreateDirectory(DirectoryPath);
            }

            FileStream fs;
            StreamWriter Sw;
            // OpenOrCreate keeps existing content, and the seek below moves writing to the end so
            // old lines are kept.
            fs = new FileStream(DirectoryPath + "\\" + FileName, FileMode.OpenOrCreate, FileAccess.Write);
            Sw = new StreamWriter(fs);
            //AppendOnExistingFile
            fs.Seek(0, SeekOrigin.End);

            Sw.WriteLine(QueryText + " | " + DateTime.Now);
            Sw.WriteLine("----------------------------\r\n");
            Sw.Flush();
            fs.Close();

        }
        catch
        {
        }
        finally
        {
        }

    }

    /// <summary>
    /// Returns the whole file as one string; unlike the two-argument overload, a missing file
    /// throws rather than giving empty text.
    /// </summary>
    public static string ReadFile(string  FileName)
    {
         return File.ReadAllText(FileName);
    }

    /// <summary>
    /// With IsInsert, first turns "&lt;br&gt;" and CRLF into spaces. Then, for each multiple of
    /// digits, it inserts a CRLF after the last CharName in that prefix of the growing text.
    /// Without IsInsert, only CRLF is flattened. digits must be above zero, otherwise the division
    /// throws.
    /// </summary>
    public  static string InsertNewLine(int digits, string InputText, string CharName, bool IsInsert)
    {
        Int32 times = 0;
        try
        {
            if (IsInsert)
            {
                InputText = InputText.Replace("<br>", " ");
                InputText = InputText.Replace("\r\n", " ");
                times = InputText.Length / digits;
                for (Int32 i = 1; i <= times; i++)
                {
                    if (InputText.Length > (digits * i))
                    {
                        // With digits 10 and CharName " ", "aaaa bbbb cccc dddd" breaks after the
                        // space at index 9, giving "aaaa bbbb \r\ncccc dddd"; if CharName is
                        // absent, LastIndexOf gives -1 and the break goes at the start.
                        InputText = InputText.Insert(InputText.Substring(0, digits * i).LastIndexOf(CharName) + 1, "\r\n");
                    }
                }
            }
            else
            {
                InputText = InputText.Replace("\r\n", " ");
            }

            return InputText;
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
        finally
        {
            times = 0;
        }
    }

    /// <summary>
    /// Accepts anything decimal.Parse takes in the current culture, such as "1,234.5" under en-US;
    /// null, exponents and non-numbers give false.
    /// </summary>
    public static bool IsNumeric(string Text)
    {

        try
        {
            decimal.Parse(Text);
            return true;

        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// True only for values above zero: "0", "-3", empty text and non-numbers all give false.
    /// </summary>
    public static bool IsNonZeroNumeric(string Text)
    {

        try
        {
            if (String.IsNullOrEmpty(Text))
                return false;

            decimal.Parse(Text);

            if (Convert.ToDouble(Text) <= 0)
                return false;

            return true;

        }
        catch
        {
            return false;
        }
    }


     /// <summary>
     /// Encrypts UTF-16 text with Rijndael under a 32-byte key and a 16-byte IV, drawn in that
     /// order from PasswordDeriveBytes over a fixed phrase. DecodePassword must repeat the same
     /// derivation. Blank input comes back unchanged, and equal inputs give equal Base64 output.
     /// </summary>
     public static string EncodePassword(string TextToBeEncrypted)
     {   
        
     if(TextToBeEncrypted.Trim()=="")
     {
         return TextToBeEncrypted;
     }
     RijndaelManaged  oRijndaelManaged = new RijndaelManaged ();
     string SaltKey="SALT_KEY_PLACEHOLDER"; 

     byte[] plainText  = System.Text.Encoding.Unicode.GetBytes(TextToBeEncrypted );
     // The salt is the phrase length written as text, so a 12-character phrase gives the bytes of
     // "12".
     byte[] saltBytes  = System.Text.Encoding.ASCII.GetBytes(SaltKey.Length.ToString());
     PasswordDeriveBytes secretKey   = new PasswordDeriveBytes(SaltKey, saltBytes);

      // Create a encryptor from the existing secretKey bytes.
      ICryptoTransform encryptor = oRijndaelManaged.CreateEncryptor(secretKey.GetBytes(32),
      secretKey.GetBytes(16));

      MemoryStream memoryStream = new MemoryStream();

      // Create a CryptoStream using the memory stream and the encryptor.
      CryptoStream cryptoStream = new CryptoStream(memoryStream,encryptor, CryptoStreamMode.Write);

      // Write the byte array containing the plain text to the crypto stream.
      cryptoStream.Write(plainText, 0, plainText.Length);

      // Complete the encryption process.
      cryptoStream.FlushFinalBlock();

      // Convert the encrypted data from a memory stream into a byte array.
      byte[] cipherBytes = memoryStream.ToArray();

      // Close both streams.
      memoryStream.Close();
      cryptoStream.Close();

      // Convert the encrypted byte array to a base64 encoded string.
      string cipherText = Convert.ToBase64String(cipherBytes);

      // Return the encrypted data as a string.
    return cipherText;
     }


     /// <summary>
     /// Inverse of EncodePassword: Base64-decodes, decrypts with the same derived key and IV, and
     /// reads UTF-16 text. Blank input comes back unchanged, and text that is not Base64 makes
     /// FromBase64String throw.
     /// </summary>
     public static string DecodePassword(string TextToBeDecrypted)
     {
         if (TextToBeDecrypted.Trim() == "")
         {
             return TextToBeDecrypted;
         }
     
     RijndaelManaged  oRijndaelManaged = new RijndaelManaged();
     string SaltKey="SALT_KEY_PLACEHOLDER"; 
       // Convert the encryptedText to a byte array.
       byte[] cipherBytes = Convert.FromBase64String(TextToBeDecrypted);

      byte[] saltValueBytes = System.Text.Encoding.ASCII.GetBytes(SaltKey.Length.ToString());
      PasswordDeriveBytes secretKey = new PasswordDeriveBytes(SaltKey, saltValueBytes);

      // Create a decryptor from the existing secretKey and initVector.
      ICryptoTransform decryptor = oRijndaelManaged.CreateDecryptor(secretKey.GetBytes(32), secretKey.GetBytes(16));

      // Create a memory stream that will eventually have the original data.
      MemoryStream memoryStream = new MemoryStream(cipherBytes);
     

      // Create a CryptoStream.(always use Read mode for decryption).
      CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
 
     // Since at this point we don't know what the size of decrypted data
    // will be, allocate the buffer long enough to hold ciphertext;
     byte[] plainTextBytes = new byte[cipherBytes.Length];
    
     // Start decrypting.
    int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
 
    // Close both streams.
    memoryStream.Close();
    cryptoStream.Close();


    // Only decryptedByteCount bytes hold plaintext; the rest of the buffer, sized to the
    // ciphertext, is ignored.
    return System.Text.Encoding.Unicode.GetString(plainTextBytes, 0, decryptedByteCount);
     }

    /// <summary>
    /// Checks a month-day-year date split on the one-character DateSeperater app setting; extra
    /// parts are ignored. Fewer than three parts, a missing setting or an impossible day all give
    /// false.
    /// </summary>
    public static bool IsValidDate(string Date)
    {
        try
        {
            string[] splitdate = Date.Split(Convert.ToChar(System.Configuration.ConfigurationSettings.AppSettings["DateSeperater"]));
            new DateTime(Convert.ToInt32(splitdate[2]), Convert.ToInt32(splitdate[0]), Convert.ToInt32(splitdate[1]));
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Shifts each character up five code points, the inverse of Decrypt_NotUsed: "abc" becomes
    /// "fgh".
    /// </summary>
    public  static string Encrypt_NotUsed(string dPwd)
    {
        string Ret = string.Empty;

        while (dPwd.Length > 0)
        {
            Ret = Ret + Convert.ToChar(Convert.ToInt32(Convert.ToChar(dPwd.Substring(0, 1))) + 5);
            dPwd = dPwd.Substring(1, dPwd.Length - 1);
        }


        return Ret;
    }

    /// <summary>
    /// Arguments come in triples of field, value and flag. A flag of "TRUE" in any case writes the
    /// value bare; any other flag quotes it with inner quotes doubled and null as ''. ("T", "Name",
    /// "O'Neil", "false", "Age", "30", "true") gives "Insert into T (Name,Age)
    /// values('O''Neil',30)". At least one full triple is needed, or an index or Remove call
    /// throws.
    /// </summary>
    public static string ReturnInsertQuery(string sTablename_IN, params string[] sField_Value_IsNum)
    {
        string sFieldName = "";
        string sValue="";

        for (int i = 0; i <= sField_Value_IsNum.Length - 1; i = i + 3)
        {
            sFieldName = sFieldName + sField_Value_IsNum[i] + ",";

            if (sField_Value_IsNum[i + 2].ToUpper().Equals("TRUE"))
            {
                sValue = sValue + sField_Value_IsNum[i + 1] + ",";
            }
            else
            {
                sValue = sValue + "'" + (sField_Value_IsNum[i + 1] ?? "").Replace("'", "''") + "'" + ",";
            }  
        }

        sFieldName = sFieldName.Remove(sFieldName.LastIndexOf(","), 1);
        sValue = sValue.Remove(sValue.LastIndexOf(","), 1);

        return "Insert into " + sTablename_IN + " (" + sFieldName + ") values(" + sValue + ")";
    }
    /// <summary>
    /// Same triple rules as ReturnInsertQuery, producing "Update T with (rowlock) Set Age = 30,Name
    /// = 'x' Where " followed by sConditionWithBrackets_IN exactly as given.
    /// </summary>
    public static string ReturnUpdateQuery(string sTablename_IN, string sConditionWithBrackets_IN, params string[] sField_Value_IsNum)
    {
        string sFieldValueComb = "";

        
        for (int i = 0; i <= sField_Value_IsNum.Length-1; i = i + 3)
        {
            if (sField_Value_IsNum[i + 2].ToUpper().Equals("TRUE"))
            {
                sFieldValueComb = sFieldValueComb + sField_Value_IsNum[i] + " = " + sField_Value_IsNum[i + 1] + ",";
            }
            else
            {
                sFieldValueComb = sFieldValueComb + sField_Value_IsNum[i] + " = '" + (sField_Value_IsNum[i + 1] ?? "").Replace("'", "''") + "'" + ",";
            }  
        }
        sFieldValueComb = sFieldValueComb.Remove(sFieldValueComb.LastIndexOf(","), 1);
        return "Update " + sTablename_IN +" with (rowlock) Set " + sFieldValueComb + " Where " + sConditionWithBrackets_IN;
    }
    /// <summary>
    /// Sends one high-priority mail through the given SMTP server, logging in with the From address
    /// and EmailFromPwd. Recipient lists are ';'-separated, attachments whose files do not exist
    /// are skipped, and EnableSsl treats "true" or "1" in any case as on. It returns true once Send
    /// completes; any failure is rethrown after the finally block disposes the attachments and the
    /// client.
    /// </summary>
    public static bool SendMyMail(string TO, string From, string Subject, string BCCTO, string CCTO, string Body, bool IsHTMLFormat, string EmailFromPwd, string SmtpServer, string SmtpPort, string EnableSsl,params string[] AttachmentPath)
    {
        MailMessage MyMessage = null;
        SmtpClient MySmtp = null;

        MailAddress MyFrom = null;
        string[] EmailIds = null;
        Attachment mailAttach = null;
        System.Net.NetworkCredential SMTPCredentials;

        try
        {
            MyMessage = new MailMessage();
            MyFrom = new MailAddress(From);
            SMTPCredentials = new System.Net.NetworkCredential(From, EmailFromPwd);
            
            MyMessage.From = MyFrom;

            MyMessage.Subject = Subject;
            MyMessage.Body = Body;

                if (TO.Length > 0)
                {
                    // Each ';'-separated part must be an address, so a trailing ';' leaves an
                    // empty entry that Add rejects with an exception.
                    EmailIds = TO.Trim().Split(';');
                    foreach (string TOEMail in EmailIds)
                    {
                        MyMessage.To.Add(TOEMail);
                    }
                    Array.Clear(EmailIds, 0, EmailIds.Length);
                }

                if (CCTO.Equals(String.Empty) == false)
                {
                    if (CCTO.Length > 0)
                    {
                        EmailIds = CCTO.Trim().Split(';');
                    }
                    foreach (string CCEmail in EmailIds)
                    {
                        MyMessage.CC.Add(CCEmail);
                    }
                    Array.Clear(EmailIds, 0, EmailIds.Length);
                }
                if (BCCTO.Equals(String.Empty) == false)
                {
                    if (BCCTO.Length > 0)
                    {
                        EmailIds = BCCTO.Trim().Split(';');
                    }
                    foreach (string BCCEmail in EmailIds)
                    {
                        MyMessage.Bcc.Add(new MailAddress(BCCEmail));
                    }
                    Array.Clear(EmailIds, 0, EmailIds.Length);
                }

            #region "Additional AttachmentPath"

            if (AttachmentPath.Length > 0)
            {
                for (int i = 0; i <= AttachmentPath.Length - 1; i++)
                {
                    if (File.Exists(AttachmentPath[i]))
                    {
                        mailAttach = new Attachment(AttachmentPath[i]);
                        MyMessage.Attachments.Add(mailAttach);
                    }
                }
            }
            #endregion

            MyMessage.Priority = MailPriority.High;
            MyMessage.IsBodyHtml = IsHTMLFormat;

            MySmtp = new SmtpClient();
            MySmtp.DeliveryMethod = SmtpDeliveryMethod.Network;
            MySmtp.UseDefaultCredentials = false;
            if (EnableSsl.ToLower() == "true" || EnableSsl.ToLower() == "1")
            {
                MySmtp.EnableSsl = true;
            }
            else
            {
                MySmtp.EnableSsl = false;
            }
            MySmtp.Credentials = SMTPCredentials;
            MySmtp.Host = SmtpServer;
            // SmtpPort must be whole-number text; otherwise Convert.ToInt32 throws before anything
            // is sent.
            MySmtp.Port = Convert.ToInt32(SmtpPort);
            MySmtp.Send(MyMessage);

            return true;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            if (MyMessage != null)
                MyMessage.Attachments.Dispose();
            if (MySmtp != null)
                MySmtp.Dispose();
            MyMessage = null;
            MySmtp = null;

            MyFrom = null;
            EmailIds = null;
            mailAttach = null;
            SMTPCredentials = null;
        }
    }

    /// <summary>
    /// Builds a condition fragment from field, value and flag triples, skipping values "0", "'0'"
    /// or blank. DROPDOWNLIST gives "field = value", quoted unless the flag is "TRUE". LISTBOX
    /// gives "field IN value", so the value must already be a bracketed list such as "(1,2)". Other
    /// control names give empty text.
    /// </summary>
    public static string GetQuery(string ControlName, string TablePrefix, string QuerySeperator, params string[] sField_Value_IsNum)
    {

        string sAndQry = "";

        try
        {
            if (ControlName.ToUpper().Trim().Equals("DROPDOWNLIST"))
            {
                for (int i = 0; i <= sField_Value_IsNum.Length - 1; i = i + 3)
                {
                    if (!sField_Value_IsNum[i + 1].Equals("0") && !sField_Value_IsNum[i + 1].Equals("'0'") && !sField_Value_IsNum[i + 1].Trim().Equals(string.Empty))
                    {
                        if (sField_Value_IsNum[i + 2].ToUpper().Equals("TRUE"))
                        {
                            sAndQry = sAndQry + TablePrefix + sField_Value_IsNum[i] + " = " + sField_Value_IsNum[i + 1] + " " + QuerySeperator + " ";
                        }
                        else
                        {
                            sAndQry = sAndQry + TablePrefix + sField_Value_IsNum[i] + " = '" + sField_Value_IsNum[i + 1].Replace("'", "''") + "' " + QuerySeperator + " ";
                        }
                    }
                }
            }
            else if (ControlName.ToUpper().Trim().Equals("LISTBOX"))
            {
                for (int i = 0; i <= sField_Value_IsNum.Length - 1; i = i + 3)
                {
                    if (!sField_Value_IsNum[i + 1].Equals("0") && !sField_Value_IsNum[i + 1].Equals("'0'") && !sField_Value_IsNum[i + 1].Trim().Equals(string.Empty))
                    {
                        sAndQry = sAndQry + TablePrefix + sField_Value_IsNum[i] + " IN " + sField_Value_IsNum[i + 1] + " " + QuerySeperator + " ";
                    }
                }
            }
            // Removes the last separator and the space after it: prefix "u.", separator "AND" and
            // triples ("Age","30","true","City","Rome","false") give "u.Age = 30 AND u.City =
            // 'Rome' ", keeping one trailing space.
            if (sAndQry.Contains(QuerySeperator))
            {
                sAndQry = sAndQry.Remove(sAndQry.LastIndexOf(QuerySeperator), QuerySeperator.Length + 1);
            }
            return sAndQry;
        }
        catch (Exception ex)
        {
            throw ex;
        }

    }

     /// <summary>
     /// Rounds to two decimals as current-culture text: " 3.456 " gives "3.46"; non-numbers throw.
     /// </summary>
     public static string FormatDecimal(string value)
    {   
       
        return  string.Format("{0:0.00}", Convert.ToDouble(value.Trim()));
    }

     /// <summary>
     /// Reads the first 8 of the GUID's 16 bytes as a long, so the value can be negative and
     /// uniqueness is only probable.
     /// </summary>
     public static long GenerateUniqueIntegerID()
     {     
         byte[] buffer = Guid.NewGuid().ToByteArray();
         return BitConverter.ToInt64(buffer, 0);
     }

     public static string GenerateUniqueStringId()
     {
         long i = 1;
         Guid g = Guid.NewGuid();
         foreach (byte b in g.ToByteArray())
         {
             // The product of every byte plus one wraps on overflow, since arithmetic is unchecked
             // by default. Subtracting the current ticks and formatting as lowercase hex gives the
             // id, with negative values printed as two's complement.
             i *= b + 1;
         }
         return string.Format("{0:x}", i - DateTime.Now.Ticks);
     }

     

      /// <summary>
      /// Prepends strtoadd once for each missing character: ("7", 3, "0") gives "007". A longer
      /// strtoadd overshoots len, and input already at len or longer is returned unchanged.
      /// </summary>
      public static string AddStringToLeft(string input,int len,string strtoadd)
      {

            if (input.Length < len)
            {
                for (int i = input.Length; i < len; i++)
                {
                    input = strtoadd + input;
                }

            }
            return input;
      }

      /// <summary>
      /// Returns the first line containing field, ignoring case, upper-cased and trimmed with every
      /// occurrence of field removed: field "port=" and line "Port=25" give "25". A missing file or
      /// no match gives empty text, and the finally block closes the stream even on the early
      /// return.
      /// </summary>
      public static string ReadFile(string filename, string field)
      {
          FileStream fs = null;
          StreamReader sr;
          string line = "";
          try
          {
              if (!File.Exists(filename))
              {
                  return "";
              }

              fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Read);
              using (sr = new StreamReader(filename))
              {
                  while (sr.Peek() >= 0)
                  {
                      line = sr.ReadLine();
                      if (line.ToUpper().Trim().Contains(field.ToUpper().Trim()))
                      {
                          return line.ToUpper().Trim().Replace(field.ToUpper().Trim(),"");
                      }
                  }
              }
              fs.Close();


          }
          finally
          {
              if (fs != null)
                  fs.Close();
              fs = null;
              sr = null;
          }
          return "";
      }

}
