/*
 * Keeps ten-digit codes in per-prefix binary files on disk and reports whether a code is
 * quarantined, released, archived, or past a thirty-day window. A code splits into a
 * three-character folder name and a seven-character record. Each folder can hold a Fileserver
 * list, an Archive list and, for the Fileserver, an override-date file. Each list is a sorted run
 * of 7-byte ASCII records with no separators. Writes load a list with FetchQuarantineFile, edit it
 * with AddAction or RemoveAction and rewrite the whole file with UpdateLog, while lookups
 * binary-search the file on disk by record index. ConfigureQuarantineFilePath sets the shared root
 * folder under which all paths are built, and messages from Publish collect in quarantineLogs
 * until ClearLogs empties them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using System.Data;

public sealed class DateStampedStore : IRecordStore
{
    #region Member Variables

    // member variable to store 'Quarantined' folder path
    private string quarantinePath = string.Empty;

    // member variable to store entries for quaratine operation
    private List<string> quarantineLogs = new List<string>();
    #endregion

    #region IRecordStore Members

    /// <summary>
    /// Combines the Fileserver lookup, the age of the prefix's override date and an Archive lookup
    /// into one status. A code absent from the Fileserver but present in the Archive list reports
    /// Archived, and one on neither list reports NotQuarantined. The private overload throws
    /// ImportException first when the code is not ten digits.
    /// </summary>
    public CheckStatus DetermineQuarantineStatus(string quarantineReferenceCode)
    {
        CheckStatus quarantineStatus = this.DetermineQuarantineStatus(quarantineReferenceCode, ConnectionContext.Fileserver);
        if (quarantineStatus != CheckStatus.NotQuarantined)
        {
            // The age belongs to the three-digit folder, not to the single code, so every code
            // under one prefix shares it. With no override file the age is Int32.MaxValue, which
            // always passes the 30-day tests below.
            int fileAgeInDays = this.DetermineFileAge(this.QuarantineShortName(quarantineReferenceCode), 
        ConnectionContext.Fileserver);
            if (quarantineStatus == CheckStatus.Quarantined)
            {
                // For example, an override date written 30 days ago gives an age of 30, so a code
                // still on the list reports Requarantined; at 29 days it stays Quarantined.
                if (fileAgeInDays >= 30)
                {
                    return CheckStatus.Requarantined;
                }
                else
                {
                    return CheckStatus.Quarantined;
                }

            }
            else if (quarantineStatus == CheckStatus.Released)
            {
                // Released here means the Fileserver list file exists but lacks the code; the
                // Archive list is checked before the age.
                if (this.DetermineQuarantineStatus(quarantineReferenceCode, 
        ConnectionContext.Archive) == CheckStatus.Archived)
                {
                    return CheckStatus.Archived;
                }

                // A released code under a prefix whose override date is 30 or more days old, or
                // missing, reports Deleted.
                if (fileAgeInDays >= 30)
                {
                    return CheckStatus.Deleted;
                }
                else
                {
                    return CheckStatus.Released;
                }
            }
        }
        else
        {
            // The Fileserver list file for this prefix does not exist, so only the Archive list
            // can change the answer.
            if (this.DetermineQuarantineStatus(quarantineReferenceCode, 
        ConnectionContext.Archive) == CheckStatus.Archived)
            {
                return CheckStatus.Archived;
            }
        }
        return CheckStatus.NotQuarantined;
    }

    /// <summary>
    /// Rewrites one prefix's list from a batch of entries. On the Fileserver, a batch dated before
    /// the stored override date is refused, and so is a prefix with no list file unless
    /// replaceExisting is set; each refusal adds a message to quarantineLogs and writes nothing.
    /// quarantineReferenceCode is used directly as the folder name, as the short name is elsewhere.
    /// Each entry code must be 7 ASCII characters, because the file has no separators.
    /// </summary>
    public void Publish(ConnectionContext location, List<ImportEntry> quarantineFiles, DateTime date, string quarantineReferenceCode, bool replaceExisting)
    {
        if (location == ConnectionContext.Fileserver)
        {
            // Only a strictly later stored date blocks the batch; an equal date goes through.
            if (this.FetchOverrideDate(quarantineReferenceCode, location) > date)
            {
                this.quarantineLogs.Add(String.Format(StringResources.GetString(696949219), 
        quarantineReferenceCode));
                return;
            }

            if (!this.IsQuarantined(quarantineReferenceCode, location) && !replaceExisting)
            {
                this.quarantineLogs.Add(String.Format(StringResources.GetString(696948347), 
        quarantineReferenceCode));
                return;
            }
        }

        // Sorts the caller's list in place by code, so the adds and removes below are applied in
        // code order.
        quarantineFiles.Sort((ImportEntry f1, ImportEntry f2) => f1.GetCode().CompareTo(f2.GetCode()));

        List<string> entries = new List<string>();
        if (!replaceExisting)
        {
            // In merge mode the existing records are loaded already sorted, so AddAction can
            // binary-search them; in replace mode the list starts empty and the old file is
            // overwritten.
            entries = this.FetchQuarantineFile(location, quarantineReferenceCode);
        }
        
        // merge quarantined file paths and sort
        foreach (ImportEntry quarantineFile in quarantineFiles)
        {
            if (!replaceExisting)
            {
                // Any kind other than Add is treated as a removal.
                if (quarantineFile.GetKind() == QuarantineActionType.Add)
                {
                    this.AddAction(quarantineFile.GetCode(), ref entries);
                }
                else
                {
                    this.RemoveAction(quarantineFile.GetCode(), ref entries);
                }
            }
            else
            {
                // Replace mode appends each code directly; the sort below puts the list in order
                // before it is written.
                entries.Add(quarantineFile.GetCode());
            }
        }

        // Both modes end sorted, which the on-disk binary search depends on.
        entries.Sort((string s1, string s2) => s1.CompareTo(s2));

        // update the quarantine file list
        this.UpdateLog(location, date, quarantineReferenceCode, entries);

        // The success message is added only after UpdateLog has written the file.
        this.quarantineLogs.Add(String.Format(StringResources.GetString(696948354), 
        quarantineReferenceCode));
    }

    /// <summary>
    /// Adds one ten-digit code to the list at a non-Fileserver location, under its three-digit
    /// folder. If the lookup at that location already reports Archived, nothing is written. A code
    /// that is not ten digits raises ImportException.
    /// </summary>
    public void Record(ConnectionContext location, string quarantineReferenceCode, DateTime date)
    {
        if (location == ConnectionContext.Fileserver)
        {
            // Record and Archive both refuse the Fileserver, so its list is changed only through
            // Publish.
            throw new Exception(StringResources.GetString(696948453));
        }

        if (this.IsPLU(quarantineReferenceCode))
        {
            if (this.DetermineQuarantineStatus(quarantineReferenceCode, location) == CheckStatus.Archived)
            {
                return;
            }

            string shortName = this.QuarantineShortName(quarantineReferenceCode);
            List<string> entries = this.FetchQuarantineFile(location, shortName);
            // For example, code 1234567890 adds record 4567890 to folder 123. The list is
            // rewritten with DateTime.Now, but UpdateLog writes a date only for the Fileserver, so
            // no override file is touched here.
            this.AddAction(this.QuarantinePluName(quarantineReferenceCode), ref entries);
            this.UpdateLog(location, DateTime.Now, shortName, entries);
            return;
        }

        throw new ImportException();
    }

    public void Archive(ConnectionContext location, string quarantineReferenceCode, DateTime date)
    {
        if (location == ConnectionContext.Fileserver)
        {
            throw new Exception(StringResources.GetString(696948527));
        }

        if (this.IsPLU(quarantineReferenceCode))
        {
            // Removal runs only when the lookup reports the code as Archived at that location;
            // otherwise the call returns without writing.
            if (this.DetermineQuarantineStatus(quarantineReferenceCode, location) != CheckStatus.Archived)
            {
                return;
            }

            string shortName = this.QuarantineShortName(quarantineReferenceCode);
            List<string> entries = this.FetchQuarantineFile(location, shortName);
            this.RemoveAction(this.QuarantinePluName(quarantineReferenceCode), ref entries);
            this.UpdateLog(location, DateTime.Now, shortName, entries);
            return;
        }

        throw new ImportException();
    }

    /// <summary>
    /// Removes one location's files from a prefix folder. On the Fileserver this is the
    /// override-date file and the list file; on the Archive it is only the Archive list file.
    /// quarantineReferenceCode is the folder name, as in Publish. Missing files are skipped, and
    /// the folder itself is deleted only when no files remain, so a folder still holding the other
    /// location's list stays.
    /// </summary>
    public void Delete(ConnectionContext location, string quarantineReferenceCode)
    {
        // fetch file location based on quarantine reference code
        string quarantinePath = Path.Combine(this.quarantinePath, quarantineReferenceCode);
        if (location == ConnectionContext.Fileserver)
        {
            if (File.Exists(Path.Combine(quarantinePath, 
        StringResources.GetString(696948571)))) 
            {
                File.Delete(Path.Combine(quarantinePath, 
        StringResources.GetString(696948571)));
            }

            if (File.Exists(Path.Combine(quarantinePath, 
        StringResources.GetString(696948556))))
            {
                File.Delete(Path.Combine(quarantinePath, 
        StringResources.GetString(696948556)));
            }
        }

        if (location == ConnectionContext.Archive && 
        File.Exists(Path.Combine(quarantinePath, 
        StringResources.GetString(696948666))))
        {
            File.Delete(Path.Combine(quarantinePath, 
        StringResources.GetString(696948666)));
        }

        // determine if the quarantine folder is still there and empty
        // if yes then delete quarantine folder
        if (Directory.Exists(quarantinePath) && Directory.GetFiles(quarantinePath).Length == 0)
        {
            Directory.Delete(quarantinePath);
        }
    }

    /// <summary>
    /// A code is valid only at exactly ten characters, all digits; a null code throws on Length.
    /// For example, 123-456-7890 fails on length, and 12345abcde fails at its first letter.
    /// </summary>
    public bool IsPLU(string quarantineReferenceCode)
    {
        if (quarantineReferenceCode.Length == 10) 
        {
            foreach (Char c in quarantineReferenceCode)
            {
                if (!Char.IsDigit(c))
                {
                    return false;
                }
            }

            return true;
        }
        return false;
    }

    public string[] QuarantineLogs()
    {
        // Returns a snapshot array, so messages added later do not appear in it.
        return this.quarantineLogs.ToArray();
    }

    public void ClearLogs()
    {
        this.quarantineLogs.Clear();
    }
 
    /// <summary>
    /// Maps each three-digit folder from 100 to 999 that has a list file for the location to a
    /// number. On the Fileserver the number is the age in days of the override date; at other
    /// locations it is Int32.MaxValue. Folder names with a leading zero, such as 012, are never
    /// visited.
    /// </summary>
    public Dictionary<string, int> Counts(ConnectionContext location)
    {
        Dictionary<string, int> quarantineSet = new Dictionary<string, int>();
        for (int i = 100; i < 1000; i++)
        {
            string path = Path.Combine(this.quarantinePath, i.ToString());

            switch (location)
            {
                case ConnectionContext.Archive:
                    path = Path.Combine(path, StringResources.GetString(696948666));
                    break;
                default:
                    // Any location other than Archive looks for the Fileserver list file name.
                    path = Path.Combine(path, StringResources.GetString(696948556));
                    break;
            }

            if (File.Exists(path))
            {
                if (location == ConnectionContext.Fileserver)
                {
                    // A Fileserver prefix with a list file but no override file also reports
                    // Int32.MaxValue, through DetermineFileAge.
                    quarantineSet.Add(i.ToString(), this.DetermineFileAge(i.ToString(), 
        ConnectionContext.Fileserver));
                }
                else
                {
                    quarantineSet.Add(i.ToString(), Int32.MaxValue);
                }


            }
        }
        return quarantineSet;
    }

    /// <summary>
    /// Returns the first three digits, for example 123 from 1234567890; this is the folder that
    /// holds the code's lists.
    /// </summary>
    public string QuarantineShortName(string quarantineReferenceCode)
    {
        if (IsPLU(quarantineReferenceCode))
        {
            return quarantineReferenceCode.Substring(0, 3);
        }

        throw new ImportException();
    }

    /// <summary>
    /// Reads the date stored in the same folder as the Fileserver list. Returns DateTime.MinValue
    /// for any other location or when the file is missing. Text that does not parse throws
    /// FormatException from Convert.ToDateTime. The text comes from UpdateLog's ToShortDateString,
    /// and both sides use the current culture's short date format.
    /// </summary>
    public DateTime FetchOverrideDate(string quarantineReferenceCode, 
        ConnectionContext location)
    {
        DateTime overrideDate = DateTime.MinValue;
        // Only the directory of the list path is used, so the list file itself need not exist.
        string filePath = Path.GetDirectoryName(this.FetchQuarantineLogLocation(location, quarantineReferenceCode));
        if (location == ConnectionContext.Fileserver)
        {
            string overrideFile = Path.Combine(filePath, StringResources.GetString(696948571));
            if (File.Exists(overrideFile))
            {
                using (StreamReader reader = new StreamReader(overrideFile))
                {
                    string overrideDateStr = reader.ReadToEnd();
                    overrideDate = Convert.ToDateTime(overrideDateStr);
                }
            }
        }

        return overrideDate;
    }

    /// <summary>
    /// Returns the whole days from the stored override date to today on the Fileserver, returns
    /// Int32.MaxValue when no date is stored, and throws for the Archive. quarantineReferenceCode
    /// is the three-digit folder name here.
    /// </summary>
    public int DetermineFileAge(string quarantineReferenceCode, ConnectionContext location)
    {
        if (location == ConnectionContext.Archive)
        {
            throw new Exception(StringResources.GetString(696948652));
        }

        // Reading the list first means a list whose length is not a multiple of 7 throws here,
        // before any age is computed.
        this.ListEntries(quarantineReferenceCode, location);

        if (location == ConnectionContext.Fileserver)
        {
            DateTime overrideDate = this.FetchOverrideDate(quarantineReferenceCode, location);

            if (overrideDate != DateTime.MinValue)
            {
                // The stored date has no time part, so the subtraction gives whole days: a date
                // stored 12 days before today gives 12, and a future date gives a negative age.
                return Convert.ToInt32((DateTime.Today.Subtract(overrideDate).TotalDays));
            }
            else
            {
                return Int32.MaxValue;
            }
        }

        return Int32.MaxValue;
    }

    /// <summary>
    /// Copies a table of numbers, adds a status column and a date column to each row, counts the
    /// outcomes in tracking, and optionally filters or sorts the result. Each row's ten-digit code
    /// is built from its number column, its prefix column and defaultPrefix; rows that still fail
    /// IsPLU are marked failed.
    /// </summary>
    public DataTable Filter(DataTable source, string defaultPrefix, string prefixCol, string numberCol, FilterOptions identifyBy, out QueryStats tracking) 
    {
        DataTable newTable = new DataTable();

        string quarantineStatusCol = StringResources.GetString(696948721);
        string quarantineAgeCol = StringResources.GetString(696948704);
        string quarantinedStatus = StringResources.GetString(696951904);
        string releasedStatus = StringResources.GetString(696951987);
        string notQuarantinedStatus = StringResources.GetString(696948699);
        string failedStatus = StringResources.GetString(696948686);
        // The counters are zeroed so the increments below start from 0. Archived rows count as
        // quarantined, and InvalidCount counts values that are not ten-digit codes.
        tracking.OtherCount = tracking.QuarantinedCount = tracking.InvalidCount = tracking.NotQuarantinedCount = tracking.ReleasedCount = 0;

        // copy the source columns to the new table
        foreach (DataColumn column in source.Columns)
        {
            // Columns are recreated by name only, so they take DataColumn's default type, string,
            // and no constraints are copied.
            newTable.Columns.Add(column.ColumnName); 
        }

        // create new columns - Quarantined and Age
        if (!source.Columns.Contains(quarantineStatusCol))
        {
            // Added only when missing; if the source already has either column, it keeps its
            // position and its copied values are replaced below.
            newTable.Columns.Add(quarantineStatusCol);
        }

        if (!source.Columns.Contains(quarantineAgeCol))
        {
            newTable.Columns.Add(quarantineAgeCol);
        }

        // identify quarantined status for each item
        string prefix = string.Empty;
        string number = string.Empty;
        // Codes are completed before the lookup. For example, number 456-7890 is stripped to
        // 4567890, the prefix 123 is prepended to give 1234567890, and the default prefix is
        // tried only if the result is still not ten digits.
        foreach (DataRow row in source.Rows)
        {
            // With an empty prefixCol, prefix is never assigned and stays empty for every row.
            if (prefixCol.Length > 0)
            {
                prefix = row[prefixCol].ToString();
            }
            number = row[numberCol].ToString();

            // With a blank prefix, a number that is not already ten digits gets only defaultPrefix
            // in front of it.
            if (prefix.Trim().Length <= 0)
            {
                number = PhoneUtil.StripNonDigits(number);
                if (!this.IsPLU(number))
                {
                    number = defaultPrefix + number;
                }
            }
            else
            {
                number = PhoneUtil.StripNonDigits(number);
                if (!this.IsPLU(number))
                {
                    number = prefix + number;
                    // Stripping again removes any non-digits that the prefix brought in.
                    number = PhoneUtil.StripNonDigits(number);
                    if (!this.IsPLU(number))
                    {
                        number = defaultPrefix + number;
                    }
                }
            }

            DataRow newRow = newTable.NewRow();
            // ItemArray fills the first columns by position, and these match the source columns
            // one to one; the two added columns are set in the switch.
            newRow.ItemArray = row.ItemArray;

            if (this.IsPLU(number))
            {
                // This calls the private two-argument lookup, which returns the raw Fileserver
                // list result without the 30-day rules of the public overload.
                CheckStatus status = this.DetermineQuarantineStatus(number, ConnectionContext.Fileserver);
                if (status == CheckStatus.Released ||
                    status == CheckStatus.NotQuarantined)
                {
                    // A code released from, or absent from, the Fileserver list but present in the
                    // Archive list is reported as Archived.
                    if (this.DetermineQuarantineStatus(number,
        ConnectionContext.Archive) ==
        CheckStatus.Archived)
                    {
                        status = CheckStatus.Archived;
                    }
                }

                // The date column holds a date, not a number of days: today for archived,
                // not-quarantined, other and invalid rows, and the prefix's override date for
                // quarantined and released rows.
                switch (status)
                {
                    case CheckStatus.Archived:
                        newRow[quarantineStatusCol] = quarantinedStatus;
                        newRow[quarantineAgeCol] = DateTime.Today.ToShortDateString();
                        tracking.QuarantinedCount ++;
                        break;
                    case CheckStatus.Quarantined:
                    case CheckStatus.Requarantined:
                        newRow[quarantineStatusCol] = quarantinedStatus;
                        // With no override file, this writes the short date of DateTime.MinValue.
                        newRow[quarantineAgeCol] = this.FetchOverrideDate(
        number.Substring(0, 3), 
        ConnectionContext.Fileserver).ToShortDateString();
                        tracking.QuarantinedCount ++;
                        break;
                    case CheckStatus.NotQuarantined:
                        newRow[quarantineStatusCol] = notQuarantinedStatus;
                        newRow[quarantineAgeCol] = DateTime.Today.ToShortDateString();
                        tracking.NotQuarantinedCount ++;
                        break;
                    case CheckStatus.Released:
                    case CheckStatus.Deleted:
                        newRow[quarantineStatusCol] = releasedStatus;
                        newRow[quarantineAgeCol] = this.FetchOverrideDate(
        number.Substring(0, 3), 
        ConnectionContext.Fileserver).ToShortDateString();
                        tracking.ReleasedCount ++;
                        break;
                    default:
                        // Any other status gets a text from resources and counts toward
                        // OtherCount.
                        newRow[quarantineStatusCol] = StringResources.GetString(696947755);
                        newRow[quarantineAgeCol] = DateTime.Today.ToShortDateString();
                        tracking.OtherCount ++;
                        break;
                }
            }
            else
            {
                newRow[quarantineStatusCol] = failedStatus;
                newRow[quarantineAgeCol] = DateTime.Today.ToShortDateString();
                tracking.InvalidCount ++;
            }

            newTable.Rows.Add(newRow);
        }

        // FilterQuarantined applies a row filter built from a resource format with the status
        // column name and the quarantined text. SortStatusThenAge sorts by the status column and
        // then the date column, compared as strings. Both options return a new table from ToTable.
        if (identifyBy == FilterOptions.FilterQuarantined)
        {
            DataView view = newTable.DefaultView;
            view.RowFilter = String.Format(StringResources.GetString(696947735), 
        quarantineStatusCol, quarantinedStatus);
            return view.ToTable();
        }
        else if (identifyBy == FilterOptions.SortStatusThenAge)
        {
            DataView view = newTable.DefaultView;
            view.Sort = String.Format(StringResources.GetString(696947722), 
        quarantineStatusCol, quarantineAgeCol);
            return view.ToTable();
        }

        // Any other option returns the unfiltered table, in source row order.
        return newTable;
    }

    /// <summary>
    /// Sets the root under which every folder and file path is built, and creates it if it is
    /// missing; call this before the other members.
    /// </summary>
    public void ConfigureQuarantineFilePath(string quarantineFilePath)
    {
        this.quarantinePath = quarantineFilePath;

        if (!Directory.Exists(quarantinePath))
        {
            Directory.CreateDirectory(quarantinePath);
        }
    }

    /// <summary>
    /// Returns the records of one prefix folder, sorted; a missing list file gives an empty array.
    /// </summary>
    public string[] ListEntries(string quarantineReferenceCode, ConnectionContext location)
    {
        return this.FetchQuarantineFile(location, quarantineReferenceCode).ToArray();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Loads a list file as one string per 7-byte record and returns them sorted; a missing file
    /// gives an empty list. For example, a 21-byte file yields three records from offsets 0, 7 and
    /// 14, while a 22-byte file throws after the third record.
    /// </summary>
    private List<string> FetchQuarantineFile(ConnectionContext location, string quarantineReferenceCode) 
    {
        // create a queue to store quarantine file entries
        List<string> file = new List<string>();

        string quarantinePath = this.FetchQuarantineLogLocation(location, quarantineReferenceCode);
        if (this.IsQuarantined(quarantineReferenceCode, location))
        {
            // fetch all files from the quaratine Filenames file
            byte[] data = File.ReadAllBytes(quarantinePath);
            // Reusing one buffer works because each record is decoded into a new string before the
            // buffer is overwritten.
            byte[] bytes = new byte[7];

            // loops through all bytes of the file and 
            // break the bytes into pieces - for each 7 byte length,
            // add to the queue
            int count = 0;
            foreach (byte b in data)
            {
                bytes[count] = b;
                count++;

                if (count == 7)
                {
                    file.Add(this.ConvertBytesToString(bytes));
                    count = 0;
                }
            }

            // should the byte not divide to 7 byte lengths, throw exception
            if (count != 0) 
            {
                throw new Exception(StringResources.GetString(696947836));
            }
        }

        // sort the queue alphabetically
        file.Sort((string s1, string s2) => s1.CompareTo(s2));
        return file;
    }

    /// <summary>
    /// Builds root, then folder, then the list file name for Archive or Fileserver; for any other
    /// location it returns only the folder path. quarantineReferenceCode is the folder name.
    /// </summary>
    private string FetchQuarantineLogLocation(ConnectionContext location, 
        string quarantineReferenceCode)
    {
        // fetch folder location
        string quarantinePath = Path.Combine(this.quarantinePath, quarantineReferenceCode);

        // based on the location, return the quarantine location for the quarantine Filenames file
        switch (location)
        {
            case ConnectionContext.Archive:
                quarantinePath = Path.Combine(quarantinePath, 
        StringResources.GetString(696948666));
                break;
            case ConnectionContext.Fileserver:
                quarantinePath = Path.Combine(quarantinePath, 
        StringResources.GetString(696948556));
                break;
        }

        return quarantinePath;
    }

    /// <summary>
    /// Counts records as the file length divided by 7, rounding down, so 21 bytes gives 3; a
    /// missing file gives 0.
    /// </summary>
    private long FetchEntryNumber(string quarantineReferenceCode, 
        ConnectionContext location)
    {
        string quarantinePath = this.FetchQuarantineLogLocation(location, 
        quarantineReferenceCode);

        if (this.IsQuarantined(quarantineReferenceCode, location))
        {
            // create a file info for quarantine Filenames file
            FileInfo fileInfo = new FileInfo(quarantinePath);
            return fileInfo.Length / 7L;
        }

        return 0;
    }

    /// <summary>
    /// Looks up one ten-digit code in one location's list. It returns NotQuarantined when the list
    /// file is missing and Released when the file exists but lacks the seven-digit record. When the
    /// record is found, it returns Quarantined on the Fileserver, Archived on the Archive and
    /// NotQuarantined anywhere else.
    /// </summary>
    private CheckStatus DetermineQuarantineStatus(string quarantineReferenceCode, 
        ConnectionContext location)
    {
        if (!this.IsPLU(quarantineReferenceCode))
        {
            throw new ImportException();
        }

        string shortName = this.QuarantineShortName(quarantineReferenceCode);
        string pluName = this.QuarantinePluName(quarantineReferenceCode);

        // build folder path and add the file name based on location
        string quarantinePath = this.FetchQuarantineLogLocation(location, shortName);

        if (!File.Exists(quarantinePath)) 
        {
            return CheckStatus.NotQuarantined;
        }

        // determine if PLU is contained in the quarantine fileset
        if (this.BinarySearchQuarantineFile(quarantinePath, pluName,
            this.FetchEntryNumber(shortName, location)))
        {
            switch (location)
            {
                case ConnectionContext.Fileserver:
                    return CheckStatus.Quarantined;
                case ConnectionContext.Archive:
                    return CheckStatus.Archived;
                default:
                    return CheckStatus.NotQuarantined;
            }
        }

        return CheckStatus.Released;
    }

    /// <summary>
    /// Binary-searches fixed 7-byte records by numeric value, reading one record per probe from
    /// disk instead of loading the whole file. All records are seven digits, so the string order
    /// written by UpdateLog matches numeric order. For example, with records 1111111, 4567890 and
    /// 9000000 and a search for 4567890, min 0 and max 2 give mid 1, which matches at once.
    /// </summary>
    private bool BinarySearchQuarantineFile(string quarantinePath, string pluName, 
        long quarantineLength)
    {
        bool found = false;

        // The file is opened read-only with FileShare.Read, so other readers can open it at the
        // same time; the same stream serves every probe and is closed at the end.
        FileStream fileStream = new FileStream(quarantinePath, FileMode.Open, FileAccess.Read, FileShare.Read, 8);
        long min = 0; // minimum = 0
        long max = quarantineLength - 1; // maximum = length of the quarantine - 1
        long mid = 0; // currentIndex = 0
        // Convert.ToInt64 parses the digits, so leading zeros compare correctly: 0004567 becomes
        // 4567.
        long lookingFor = Convert.ToInt64(pluName);

        // searching
        while (min <= max && !found) // while the current index is still within the bounds of the min and max
        {
            mid = (min + max) / 2; // middle index between min and max
            // Each comparison reads the middle record afresh, so a probe that is not below the
            // target reads the record twice.
            if (lookingFor < Convert.ToInt64(this.ReadFile(ref fileStream, mid))) // read the data in the middle
            {
                max = mid - 1; // change max index if the mid value is below the search 
            }
            else if (lookingFor > Convert.ToInt64(this.ReadFile(ref fileStream, mid))) // read the data in the middle
            {
                min = mid + 1; // change min index if the mid value is above the search 
            }
            else
            {
                found = true;
            }
        }

        // check first index for confimation search
        if (this.ReadFile(ref fileStream, 0L) == pluName)
        {
            found = true;
        }

        fileStream.Close();
        return found;
    }

    /// <summary>
    /// Seeks to the record index times 7 and reads 7 bytes, so index 2 reads offsets 14 to 20. A
    /// new BinaryReader wraps the shared stream on each call and is not disposed, so the stream
    /// stays open for the next probe.
    /// </summary>
    private string ReadFile(ref FileStream fileStream, long position)
    {
        BinaryReader binaryReader = new BinaryReader(fileStream);
        binaryReader.BaseStream.Position = position * 7L;
        byte[] bytes = new byte[7];
        binaryReader.Read(bytes, 0, 7);
        return this.ConvertBytesToString(bytes);
    }

    private void AddAction(string filename, ref List<string> entries)
    {
        // A duplicate is not added. The entry goes in at its sorted place, so the list stays
        // sorted for the binary search of the next entry.
        int index = entries.BinarySearch(filename);
        if (index >= 0) {
            return;
        }

        // For a missing value, BinarySearch returns the bitwise complement of the index of the
        // first larger element; for example, -3 becomes 2.
        entries.Insert(~index, filename);
    }

    private void RemoveAction(string filename, ref List<string> entries)
    {
        // Removes the first equal entry; an absent name leaves the list unchanged.
        entries.Remove(filename);
    }

    /// <summary>
    /// Replaces a list file with the sorted entries written back to back as ASCII, and creates the
    /// folder if needed. On the Fileserver it also overwrites the override-date file with the
    /// date's short date string, which FetchOverrideDate and the age checks read.
    /// </summary>
    private void UpdateLog(ConnectionContext location, DateTime date,
        string quarantineReferenceCode, List<string> entries)
    {
        string quarantinePath = this.FetchQuarantineLogLocation(location, quarantineReferenceCode);
        string directoryPath = Path.GetDirectoryName(quarantinePath);

        this.CreateDirectory(directoryPath);

        if (this.IsQuarantined(quarantineReferenceCode, location)) 
        {
            // delete file first
            File.Delete(quarantinePath);
        }

        entries.Sort((string s1, string s2) => s1.CompareTo(s2));

        // No separators are written, so each entry must be exactly 7 ASCII characters for
        // FetchQuarantineFile and the binary search to find the record boundaries.
        byte[] fileContents = this.ConvertStringsToBytes(entries);

        // write the byte to file
        File.WriteAllBytes(quarantinePath, fileContents);

        // write override file on override date
        if (location == ConnectionContext.Fileserver)
        {
            string overridePath = Path.Combine(directoryPath, StringResources.GetString(696948571));
            using (StreamWriter writer = new StreamWriter(overridePath, false))
            {
                writer.WriteLine(date.ToShortDateString());
            }
        }
    }

    private void CreateDirectory(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    /// <summary>
    /// Returns the last seven digits, for example 4567890 from 1234567890; this is the record
    /// stored in the list file.
    /// </summary>
    private string QuarantinePluName(string quarantineReferenceCode) 
    {
        if (this.IsPLU(quarantineReferenceCode))
        {
            return quarantineReferenceCode.Substring(3);
        }

        throw new ImportException();
    }

    private byte[] StringToBytes(string s)
    {
        // ASCIIEncoding writes one byte per character and turns any non-ASCII character into '?',
        // so the byte count always equals the character count.
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        return encoding.GetBytes(s);
    }

    private byte[] ConvertStringsToBytes(List<string> strings)
    {
        List<Byte> bytes = new List<Byte>();
        foreach (string item in strings)
        {
            bytes.AddRange(this.StringToBytes(item));
        }

        return bytes.ToArray();
    }

    private string ConvertBytesToString(byte[] bytes)
    {
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        return encoding.GetString(bytes);
    }

    /// <summary>
    /// A location's list counts as present whenever its file exists, whatever it contains;
    /// quarantineReferenceCode is the folder name.
    /// </summary>
    private bool IsQuarantined(string quarantineReferenceCode, ConnectionContext location)
    {
       string path = this.FetchQuarantineLogLocation(location, quarantineReferenceCode);
       return File.Exists(path);
    }
    #endregion
}
