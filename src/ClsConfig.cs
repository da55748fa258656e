/*
 * Loads key|#|value settings from a fixed text file into the shared ConfigList hashtable.
 * ConfigReadFile creates the folder if needed and returns false when the file is missing.
 * Otherwise it rebuilds the table and returns true only if at least one pair was read.
 */
using System;
using System.Linq;
using System.IO;

public class ClsConfig
{


    /// <summary>
    /// Keys are trimmed and upper-cased and values trimmed; this stays null until a read finds the
    /// file.
    /// </summary>
    public static System.Collections.Hashtable ConfigList;

    public static bool ConfigReadFile()
    {
        string[] sep = new string[1];
        sep[0] = "|#|";

        string DefaultCreatPath = "C:\\BelmeRix";

        string filename = "advrxconfig.txt";


        filename = DefaultCreatPath + "\\" + filename;

        if (!Directory.Exists(DefaultCreatPath))
        {
            Directory.CreateDirectory(DefaultCreatPath);
        }
       
        // Earlier ConfigList contents survive this early return.
        if (!File.Exists(filename))
        {
            return false;
        }


        FileStream fs = null;
        StreamReader sr;
        string line = "";
        if (ConfigList == null)
            ConfigList = new System.Collections.Hashtable();
        ConfigList.Clear();

        try
        {
            fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Read);
            using ( sr = new StreamReader(filename)) 
            {				
			    while ( sr.Peek() >= 0 ) 
			    {					
				    line = sr.ReadLine();
					
				    if(line.ToUpper().Trim().Contains("|#|")&& line.Trim()!="")
				    {
								
						    // "Port |#| 25" gives key "PORT" and value "25"; parts after the
						    // second are ignored, and a key repeated later in the file overwrites
						    // the earlier value.
						    string[] words = line.Split(sep,StringSplitOptions.None);
						
						    if(words.Length>=2)
						    {
						    if(words[0].Trim()!="" && words[1].Trim()!="")
						    {
							    ConfigList[words[0].ToUpper().Trim()] = words[1].Trim();
						    }
						    }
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

        if (ConfigList.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
