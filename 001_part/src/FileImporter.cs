/*
 * Imports a file of codes into an IRecordStore. Write(string) first takes a date from the file
 * name, or from the file's last-write time, and then picks a parser by the lowercased extension;
 * for XML it picks again by an attribute on the first node. Each parser groups consecutive entries
 * under a prefix and calls Publish once per group, with ConnectionContext.Fileserver and the
 * stored _FileDate, so the date must be set before any parser runs. Each parser publishes its last
 * group after its loop, even when that group is empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;

/// <summary>
/// Implements IMessageWriter, but only the file-path Write overload imports anything; the other
/// Write overload and Flush both throw.
/// </summary>
public sealed class FileImporter : IMessageWriter
{
    /// <summary>
    /// Set by Write(string) before any parsing and passed to every Publish call; it holds
    /// default(DateTime) until the first Write.
    /// </summary>
    private DateTime _FileDate;

    private List<string> _PendingNames = new List<string>();
    private bool _Flagged;
    private IRecordStore _Parent;

    public FileImporter(IRecordStore parent)
    {
        _Parent = parent;
    }
    public List<string> GetPendingNames()
    {
        return _PendingNames;
    }
    public DateTime GetFileDate()
    {
        return _FileDate;
    }
    public bool IsFlagged()
    {
        return _Flagged;
    }
    public void Write(List<string> transactions)
    {
        // A list of names is rejected here; imports go through the file-path overload only.
        throw new Exception(StringResources.GetString(696949583));
    }
    public void Write(string filePath)
    {
        FileInfo info = new FileInfo(filePath);
        string fileName = info.Name;

        // With no underscore in the name there is only one part, so the last-write time is used. A
        // name in the form A_B.ext gives two parts, and A is checked for a date.
        string[] parts = fileName.Split(new char[] { '_' });
        if (parts.Length < 2)
        {
            _FileDate = info.LastWriteTime;
        }
        else
        {
            string dt = parts[0];
            string[] dateParts = dt.Split(new char[] { '-' });

            // Three hyphen-separated pieces are read as year, month and day in that order. Values
            // outside the calendar range make the DateTime constructor throw, and that exception
            // is passed on unwrapped.
            if (dateParts.Length == 3)
            {
                int year;
                int month;
                int day;
                if (int.TryParse(dateParts[0], out year) && 
                    int.TryParse(dateParts[1], out month) && 
                    int.TryParse(dateParts[2], out day))
                {
                    _FileDate = new DateTime(year, month, day);
                }
                else
                {
                    throw new Exception(StringResources.GetString(696949736));
                }
            }
            else
            {
                // Reached when the first part has any hyphen count other than two. The text after
                // the first underscore, cut at its first dot, must parse as a long; for
                // X_12345.ext that number is 12345. It is formatted with a resource format string
                // and parsed back as a date, and any failure is rethrown with the same message as
                // a bad year-month-day.
                try
                {
                    long ticks = long.Parse(parts[1].Split(new char[] { '.' })[0]);
                    _FileDate = DateTime.Parse(ticks.ToString(StringResources.GetString(696949753)));
                }
                catch (Exception)
                {
                    throw new Exception(StringResources.GetString(696949736));
                }
            }
        }

        // The date is worked out before the extension is checked, so a bad date name fails first,
        // and a rejected extension still leaves _FileDate updated. The extension includes its dot;
        // two values lead to the CSV parser and one to the XML parser.
        string extension = System.IO.Path.GetExtension(filePath).ToLower();
        if (extension == StringResources.GetString(696946170) || extension == StringResources.GetString(696946161))
        {
            // CSV
            FileCsv(filePath);
        }
        else if (extension == StringResources.GetString(696948944))
        {
            // XML
            FileXml(filePath);
        }
        else
        {
            throw new Exception(StringResources.GetString(696948957));
        }

    }

    private void FileXml(string filePath)
    {
        using (StreamReader reader = new StreamReader(filePath))
        {
            using (XmlTextReader xReader = new XmlTextReader(reader))
            {
                // No external resources are resolved while reading.
                xReader.XmlResolver = null;

                // Only the first node is read, and an attribute on it decides the layout; the
                // chosen method then reopens the file and reads it from the start.
                xReader.Read();

                if (xReader[StringResources.GetString(696949045)] == StringResources.GetString(696949054))
                {
                    FileNewXml(filePath);
                    return;
                }
                if (xReader[StringResources.GetString(696949045)] == StringResources.GetString(696949035))
                {
                    FileOldXml(filePath);
                    return;
                }
                // Any other value, including a missing attribute, which the indexer returns as
                // null, throws ArgumentException.
                throw new System.ArgumentException(StringResources.GetString(696949014));
            }
        }
    }

    private void FileOldXml(string filePath)
    {
        using (StreamReader reader = new StreamReader(filePath))
        {
            using (XmlTextReader xReader = new XmlTextReader(reader))
            {
                xReader.XmlResolver = null;
                string prefix = string.Empty;
                List<ImportEntry> transactions = new List<ImportEntry>(); 

                while (xReader.Read())
                {
                    // An element with this name opens a group only when it has attributes, and end
                    // tags never have any. Opening a group publishes the previous one unless no
                    // prefix has been seen yet.
                    if (xReader.Name.ToLower() == StringResources.GetString(696949089) && xReader.AttributeCount > 0)
                    {
                        if (prefix != string.Empty)
                        {
                            // Publish runs before Clear, since clearing first would pass it an
                            // empty list; the same list object serves every group.
                            _Parent.Publish(ConnectionContext.Fileserver, transactions, _FileDate, prefix, false);
                        }
                        prefix = xReader[StringResources.GetString(696949096)];
                        transactions.Clear();
                    }

                    if (xReader.Name.ToLower() == StringResources.GetString(696949074))
                    {
                        QuarantineActionType transtype = QuarantineActionType.Add;
                        if (xReader[StringResources.GetString(696949085)] == StringResources.GetString(696949060))
                        {
                            transtype = QuarantineActionType.Remove;
                        }

                        ImportEntry trans = new ImportEntry();
                        // The code is characters 3 to 9 of the same attribute that supplies a
                        // group's prefix, so the value needs at least 10 characters. ABC1234567
                        // gives 1234567, and a shorter value throws ArgumentOutOfRangeException.
                        trans.SetCode(xReader[StringResources.GetString(696949096)].Substring(3, 7));
                        trans.SetKind(transtype);
                        transactions.Add(trans);
                    }
                }

                // Publishes the last group. A file without group elements publishes an empty list
                // under an empty prefix.
                _Parent.Publish(ConnectionContext.Fileserver, transactions, _FileDate, prefix, false);
            }
        }
    }

    /// <summary>
    /// Groups the same way as the old layout, but keeps codes whole, always sets kind Add, and
    /// passes true to Publish.
    /// </summary>
    private void FileNewXml(string filePath)
    {
        // Entries build up until the next group element with attributes or the end of the file,
        // following the same grouping rule as FileOldXml.
        string prefix = string.Empty;
        List<ImportEntry> transactions = new List<ImportEntry>(); 

        using (StreamReader reader = new StreamReader(filePath))
        {
            using (XmlTextReader xReader = new XmlTextReader(reader))
            {
                xReader.XmlResolver = null;

                while (xReader.Read())
                {
                    if (xReader.Name.ToLower() == StringResources.GetString(696949089) && xReader.AttributeCount > 0)
                    {
                        // save
                        if (prefix != string.Empty)
                        {
                            _Parent.Publish(ConnectionContext.Fileserver, transactions, _FileDate, prefix, true);
                        }

                        prefix = xReader[StringResources.GetString(696949096)];

                        transactions.Clear();
                    }


                    if (xReader.Name.ToLower() == StringResources.GetString(696949074))
                    {
                        ImportEntry trans = new ImportEntry();
                        trans.SetCode(xReader[StringResources.GetString(696949096)]);
                        trans.SetKind(QuarantineActionType.Add);
                        transactions.Add(trans);
                    }
                }

                _Parent.Publish(ConnectionContext.Fileserver, transactions, _FileDate, prefix, true);
            }
        }
    }

    private void FileCsv(string filePath)
    {
        string headerLine = string.Empty;

        using (StreamReader reader = new StreamReader(filePath))
        {
            // An empty file has no first line and imports nothing.
            if (reader.Peek() < 0)
            {
                return;
            }
            // The first line, with every occurrence of a resource string removed, is used only to
            // choose the layout; the chosen parser reopens the file, so this line is also parsed
            // as a record.
            headerLine = reader.ReadLine().Replace(StringResources.GetString(696949068), string.Empty);
        }

        // Any regex match in the cleaned first line selects FileCsv5, and no match selects
        // FileCsv3.
        Regex regString = new Regex(StringResources.GetString(696949172), RegexOptions.None);
        if (regString.Matches(headerLine).Count > 0)
        {
            FileCsv5(filePath);
        }
        else
        {
            FileCsv3(filePath);
        }
    }

    private void FileCsv3(string filePath)
    {
        using (StreamReader reader = new StreamReader(filePath))
        {
            string prefix = string.Empty;
            string lastPrefix = string.Empty;
            string code = string.Empty;
            string currentLine = string.Empty;
            List<ImportEntry> transactions = new List<ImportEntry>();

            while (reader.Peek() > -1)
            {
                currentLine = reader.ReadLine();
                // Characters 0 to 2 form the prefix and everything from index 4 on is the code, so
                // index 3 is skipped: ABC,12345 gives prefix ABC and code 12345. A line shorter
                // than four characters throws ArgumentOutOfRangeException, and a line of exactly
                // four gives an empty code.
                prefix = currentLine.Substring(0, 3);
                code = currentLine.Substring(4);

                // Only consecutive lines share a group; a prefix that comes back after a different
                // one is published again as a separate group.
                if (prefix != lastPrefix)
                {
                    if (lastPrefix != string.Empty)
                    {
                        _Parent.Publish(ConnectionContext.Fileserver, transactions, _FileDate, lastPrefix, true);
                    }
                    transactions.Clear();
                }
                lastPrefix = prefix;
                ImportEntry trans = new ImportEntry();
                trans.SetCode(code);
                trans.SetKind(QuarantineActionType.Add);

                transactions.Add(trans);
            }
            // This layout publishes with true, while FileCsv5 passes false.
            _Parent.Publish(ConnectionContext.Fileserver, transactions, _FileDate, lastPrefix, true);
        }
    }

    private void FileCsv5(string filePath)
    {
        using (StreamReader reader = new StreamReader(filePath))
        {
            string[] currentLine = null;
            string lastPrefix = string.Empty;
            List<ImportEntry> transactions = new List<ImportEntry>();

            while (reader.Peek() > -1)
            {
                // Fields are split at every comma. The first field needs at least 10 characters,
                // giving the prefix at 0 to 2 and the code at 3 to 9, and each line needs at least
                // three fields, or indexing throws. ABC1234567,x,y gives prefix ABC and code
                // 1234567.
                currentLine = reader.ReadLine().Split(new char[] { ',' });
                if (lastPrefix != currentLine[0].Substring(0, 3))
                {
                    if (lastPrefix != string.Empty)
                    {
                        _Parent.Publish(ConnectionContext.Fileserver, transactions, _FileDate, lastPrefix, false);
                    }
                    lastPrefix = currentLine[0].Substring(0, 3);
                    transactions.Clear();
                }


                QuarantineActionType transType = QuarantineActionType.Add;
                // The third field sets kind Remove when it equals the resource string the old XML
                // layout uses.
                if (currentLine[2] == StringResources.GetString(696949060))
                {
                    transType = QuarantineActionType.Remove;
                }

                ImportEntry tmpTrans = new ImportEntry();
                tmpTrans.SetCode(currentLine[0].Substring(3, 7));
                tmpTrans.SetKind(transType);

                transactions.Add(tmpTrans);
            }
            _Parent.Publish(ConnectionContext.Fileserver, transactions, _FileDate, lastPrefix, false);
        }
    }

    /// <summary>
    /// Nothing is buffered, since each Write call publishes everything it reads before returning.
    /// </summary>
    public void Flush()
    {
        throw new NotSupportedException();
    }
}
